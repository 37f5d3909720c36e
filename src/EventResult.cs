using UnityEngine;
using DG.Tweening;

/// <summary>
/// Ends the round through GameCtrl. Result picks Win or Lose, and each of those checks gameState
/// and sets it to GameOver before calling GameOver, so only the first result counts. Jump plays a
/// chained animation on the current unit animation object: a jump above the level's target, two
/// full turns, a short settle, then GameOver(true). Replay asks GameCtrl to reset the current
/// level.
/// </summary>
public class EventResult : MonoBehaviour {

    private Vector3 targetPos;

    private Transform unitTsf;

    private Vector3 jump = new Vector3(0, 2, 0);

    private Vector3 down = new Vector3(0.25f, 0.1f, 0);

    private float jiumpTime = 0.2f;

    private float downTime = 0.1f;

    private float rotTime = 0.5f;

    public void Result(bool result) {
        if(result) {
            Win();
        }else {
            Lose();
        }
    }

    public void Win() {
        // gameState is set before GameOver is called, so any Win or Lose call made while GameOver
        // runs also returns here.
        if(Singleton<GameCtrl>.Instance.gameState == EGameState.GameOver) {
            return;
        }

        Debug.LogError("you win");
        Singleton<GameCtrl>.Instance.gameState = EGameState.GameOver;
        Singleton<GameCtrl>.Instance.GameOver(true);
    }

    public void Lose() {
        if(Singleton<GameCtrl>.Instance.gameState == EGameState.GameOver) {
            return;
        }

        Debug.LogError("you lose");
        Singleton<GameCtrl>.Instance.gameState = EGameState.GameOver;
        Singleton<GameCtrl>.Instance.GameOver(false);
    }

    public void Replay() {
        Singleton<GameCtrl>.Instance.ResetCurLevel();
    }

    

    void Init() {
        // Init runs on every Jump, so the target and the unit follow the current level.
        targetPos = Singleton<GameCtrl>.Instance.curGameLevel.GetTargetPos();

        unitTsf = Singleton<GameCtrl>.Instance.curUnitAnimation.transform;
    }

    public void Jump() {
        Init();
        
        // DOJump arguments: jump power 1, one jump, 0.2 s, landing 2 units above the target.
        Sequence tw = unitTsf.DOJump(targetPos + jump, 1, 1, jiumpTime);

        tw.OnComplete(Rot);
    }

    void Rot() {
        // Adds 720 degrees on z in local axis mode, which is two full turns in 0.5 s.
        Tweener tw = unitTsf.DORotate(new Vector3(0, 0, 720), rotTime, RotateMode.LocalAxisAdd);

        tw.OnComplete(Down);
    }

    void Down() {
        unitTsf.DOMove(targetPos + down, downTime);
        // This path calls GameOver at once, while the 0.1 s move is just starting, and it does not
        // set gameState.
        Singleton<GameCtrl>.Instance.GameOver(true);
    }
}
