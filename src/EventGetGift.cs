using UnityEngine;

/// <summary>
/// Event hook that sets GameCtrl's GetGift to true; nothing in this class clears it.
/// </summary>
public class EventGetGift : MonoBehaviour {

    public void SetGetGift() {
        Singleton<GameCtrl>.Instance.GetGift = true;
    }
}
