using UnityEngine;

/// <summary>
/// Event hook that enables or disables mCollider, logging an error instead when it is unassigned.
/// </summary>
public class EventSetCollider : MonoBehaviour {

    public Collider mCollider;

    public void SetCollider(bool enable) {
        if (null != mCollider) {
            mCollider.enabled = enable;
        }
        else {
            Debug.LogError("mCollider is null");
        }
    }

}
