using UnityEngine;
using DG.Tweening;

/// <summary>
/// Tweens targetObj's local position to moveToObj's local position plus offset over duringTime.
/// With moveToUnit set, GameCtrl's current unit becomes the destination. Stop pauses the latest
/// tween.
/// </summary>
public class EventMoveToGameObject : MonoBehaviour {

    public GameObject targetObj;

    public GameObject moveToObj;

    public Vector3 offset;

    public bool moveToUnit;

    public float duringTime;

    private Tweener tw;

    public void Play() {
        if (moveToUnit) {
            // This overwrites moveToObj, so later calls keep going to this unit even after
            // moveToUnit is cleared.
            moveToObj = Singleton<GameCtrl>.Instance.curUnit.gameObject;
        }

        tw = targetObj.transform.DOLocalMove(moveToObj.transform.localPosition + offset, duringTime);
    }

    public void Stop() {
        if (tw != null) {
            tw.Pause();
        }
    }
}
