using UnityEngine;
using DG.Tweening;
 
public class EventSuccessAnimation : MonoBehaviour {
    
    private Vector3 targetPos;

    private Transform unitTsf;

    private Vector3 jump = new Vector3(0, 1, 0);

    private float jiumpTime = 0.2f;

    private float downTime = 1f;

    private float rotTime = 0.3f;

    void Init() {
        targetPos = Singleton<GameCtrl>.Instance.curGameLevel.GetTargetPos();

        // Uses the unit's root transform.
        unitTsf = Singleton<GameCtrl>.Instance.curUnit.transform;
    }

    /// <summary>
    /// Jumps to 1 unit above the target in 0.2 s, adds one full turn over 0.3 s, then settles
    /// exactly on the target in 1 s. No result is reported.
    /// </summary>
    public void Jump() {
        Init();

        Sequence tw = unitTsf.DOJump(targetPos + jump, 1, 1, jiumpTime);

        tw.OnComplete(Rot);
    }

    void Rot() {
        Tweener tw = unitTsf.DORotate(new Vector3(0, 0, 360), rotTime, RotateMode.LocalAxisAdd);

        tw.OnComplete(Down);
    }

    void Down() {
        unitTsf.DOMove(targetPos, downTime);
    }
}
