using UnityEngine;

/// <summary>
/// On Start, hides targetObj once the play panel's replayCount has reached triggerReplayCount.
/// </summary>
public class ReplayInActive : MonoBehaviour {

    public int triggerReplayCount;

    public GameObject targetObj;

    void Start() {
        // Example: with triggerReplayCount 2, replay counts 0 and 1 keep the object, and 2 or more
        // hide it.
        if (null != targetObj &&
            Singleton<GameCtrl>.Instance.playPanel.replayCount >= triggerReplayCount) {
            targetObj.SetActive(false);
        }
    }
}
