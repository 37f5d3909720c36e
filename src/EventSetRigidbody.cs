using UnityEngine;

/// <summary>
/// Event hook that switches rigidbody2D between kinematic and dynamic, logging an error when it is
/// unassigned.
/// </summary>
internal class EventSetRigidbody : MonoBehaviour {

    public Rigidbody2D rigidbody2D;

    public void SetIsKinematic(bool enable) {
        if (null != rigidbody2D) {
            rigidbody2D.isKinematic = enable;
        }
        else {
            Debug.LogError("rigidbody2D is null");
        }
    }

}
