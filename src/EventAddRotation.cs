using UnityEngine;
using DG.Tweening;

public class EventAddRotation : MonoBehaviour {

    public Transform targetTsf;

    public float durTime = 1f;

    public void AddRotation(int angle) {
        // angle is in degrees and is added to the local rotation read at call time. A call made
        // during a running tween therefore starts from the partly turned angle.
        targetTsf.DOLocalRotate(targetTsf.localEulerAngles + new Vector3(0, 0, angle), durTime);
    }
}
