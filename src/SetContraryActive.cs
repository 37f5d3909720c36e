using UnityEngine;

/// <summary>
/// Event hook that flips targetObj's own active flag and does nothing when it is unassigned.
/// </summary>
public class SetContraryActive : MonoBehaviour {

    public GameObject targetObj;

    public void ContraryActive() {
        if (null != targetObj) {
            targetObj.SetActive(!targetObj.activeSelf);
        }
    }
}
