using UnityEngine;

/// <summary>
/// Moves a given transform, or the current unit when given null, to the next point in TSF, cycling
/// through the array on each call.
/// </summary>
public class EventSetPosition : MonoBehaviour {

    public Transform[] TSF;
    private int index = 0;

    public void SetPosition(Transform tsf) {
        var len = TSF.Length;
        // The index wraps before use. With three points, calls go to indices 0, 1, 2, 0 and so on.
        if (index >= len) {
            index = 0;
        }

        if (tsf == null) {
            Singleton<GameCtrl>.Instance.curUnit.transform.position = TSF[index].position;
        }
        else {
            tsf.position = TSF[index].position;
        }
      
        index++;
    }

    public void SetPosition() {
        SetPosition(null);
    }
}
