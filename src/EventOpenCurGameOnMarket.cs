using UnityEngine;

/// <summary>
/// Event hook that forwards to Main.OpenCurGameOnMarket.
/// </summary>
public class EventOpenCurGameOnMarket : MonoBehaviour {

    public void OpenCurGameOnMarket() {
        Singleton<Main>.Instance.OpenCurGameOnMarket();
    }
}
