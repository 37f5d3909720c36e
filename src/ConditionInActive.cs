using UnityEngine;

/// <summary>
/// Holds while targetObj's own active flag is off, whatever its parents' state is.
/// </summary>
public class ConditionInActive : BaseCondition {

    public GameObject targetObj;

    public override bool VerifyCondition() {
        return !targetObj.activeSelf;
    }
}
