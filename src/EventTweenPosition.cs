using UnityEngine;
using DG.Tweening;

/*
 * DOLocalMove
 * 
 */

public class EventTweenPosition : MonoBehaviour {

    public GameObject targetObject;

    /// <summary>
    /// 正向Tween
    /// </summary>
    private Tweener tweener1;

    /// <summary>
    /// 反向Tween
    /// </summary>
    private Tweener tweener2;

    public Vector3 starPos;

    public Vector3 endPos;

    public float forwardTime;

    public float backwardTime;

    public bool loop = false;

    public bool playOnStart = false;

    public Ease forwardEase = Ease.Linear;

    public Ease backwardEase = Ease.Linear;

    public bool haveCallBack = true;

    void Start() {
        if (playOnStart) {
            Play();
        }
    }

    public void Play() {
        if(tweener1 == null) {
            // The first call only builds the tween; DOTween plays a new tween automatically, so
            // this also starts it.
            tweener1 = GetTweener1();
        }else {
            // With haveCallBack and loop on, completing the backward tween calls Play from inside
            // Play. That restarts the forward tween once before the Restart below restarts it
            // again.
            if(tweener2 != null && tweener2.IsPlaying()) {
                // 此方法会直接走到tween结束状态，触发OnComplete()回调方法
                tweener2.Complete();
            }

            // 重放，调整分时
            tweener1.Restart();
        }
    }

    /// <summary>
    /// Does exactly what Play does.
    /// </summary>
    public void PlayForward() {
        if (tweener1 == null) {
            tweener1 = GetTweener1();
        }
        else {
            if (tweener2 != null && tweener2.IsPlaying()) {
                // 此方法会直接走到tween结束状态，触发OnComplete()回调方法
                tweener2.Complete();
            }

            // 重放，调整分时
            tweener1.Restart();
        }
    }

    /// <summary>
    /// Mirror of PlayForward. With haveCallBack on, completing the forward tween runs
    /// OnTweener1Complete, which restarts the backward tween before the Restart below.
    /// </summary>
    public void PlayBackward() {
        if (tweener2 == null) {
            tweener2 = GetTweener2();
        }
        else {
            if (tweener1 != null && tweener1.IsPlaying()) {
                // 此方法会直接走到tween结束状态，触发OnComplete()回调方法
                tweener1.Complete();
            }

            // 重放，调整分时
            tweener2.Restart();
        }
    }

    private Tweener GetTweener1() {
        // The forward tween has no explicit start point; only the backward tween goes to starPos.
        Tweener tweener = targetObject.transform.DOLocalMove(endPos, forwardTime);

        // Keeping the finished tween lets Restart reuse it, because DOTween cannot restart a
        // killed tween.
        tweener.SetAutoKill(false);

        if (haveCallBack) {
            tweener.OnComplete(OnTweener1Complete);
        }

        tweener.SetEase(forwardEase);

        return tweener;
    }

    private Tweener GetTweener2() {
        Tweener tweener = targetObject.transform.DOLocalMove(starPos, backwardTime);

        tweener.SetAutoKill(false);

        if (haveCallBack) {
            tweener.OnComplete(OnTweener2Complete);
        }

        tweener.SetEase(backwardEase);

        return tweener;
    }

    /// <summary>
    /// Chains into the backward tween, building it on first use.
    /// </summary>
    private void OnTweener1Complete() {
        if(tweener2 == null) {
            tweener2 = GetTweener2();
        }else {
            tweener2.Restart();
        }

        Debug.Log("OnTweener1Complete");
    }

    private void OnTweener2Complete() {
        Debug.Log("OnTweener2Complete");

        // Without loop, the object stays at starPos after the backward tween.
        if (loop) {
            Play();
        }
    }

    void Update() {
        if(Input.GetKeyDown(KeyCode.R)) {
        }

        // Pressing P starts the tween by hand.
        if (Input.GetKeyDown(KeyCode.P)) {
            Play();
        }
    }
}
