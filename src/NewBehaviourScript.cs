using UnityEngine;

/// <summary>
/// Event hook that sets obj active or inactive and does nothing when obj is unassigned.
/// </summary>
public class NewBehaviourScript : MonoBehaviour {

    public GameObject obj;

    public void SetActive(bool isActive) {
        if (null != obj) {
            obj.SetActive(isActive);
        }
    }
}
