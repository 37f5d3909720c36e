using UnityEngine;

/// <summary>
/// Puts a given transform under parentTsf, or the current unit when none is given. The
/// parameterless overload passes null to take the unit path.
/// </summary>
public class EventSetParent : MonoBehaviour {

    public Transform parentTsf;

    public void SetParent(Transform targetTsf) {
        if (targetTsf != null) {
            targetTsf.SetParent(parentTsf);
        }
        else {
            Singleton<GameCtrl>.Instance.curUnit.transform.SetParent(parentTsf);
        }
    }

    public void SetParent() {
        SetParent(null);
    }

}
