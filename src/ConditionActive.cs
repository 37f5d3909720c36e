using UnityEngine;

/// <summary>
/// Holds while targetObj's own active flag is on, whatever its parents' state is.
/// </summary>
public class ConditionActive : BaseCondition {

    public GameObject targetObj;

    public override bool VerifyCondition() {
        return targetObj.activeSelf;
    }
}
