using UnityEngine;

/// <summary>
/// Event hook that shifts targetTSF's local position by addV3, so repeated calls add up.
/// </summary>
public class EventMoveAdd : MonoBehaviour {

    public Transform targetTSF;

    public Vector3 addV3;

    public void MoveAdd() {
        targetTSF.localPosition += addV3;
    }
}
