using UnityEngine;

/// <summary>
/// Event hook that passes the hand number to GameCtrl.ShowUnitHand.
/// </summary>
public class EventShowHand : MonoBehaviour {

    public void ShowHand(int hand) {
        Singleton<GameCtrl>.Instance.ShowUnitHand(hand);
    }
}
