/*
 * Base for yes/no checks that TriggerBase tests before it fires; each subclass supplies
 * VerifyCondition.
 */
using UnityEngine;

public abstract class BaseCondition : MonoBehaviour {

    private bool isSatisfy;

    public bool IsSatisfy {
        get {
            // Each read evaluates the condition again and stores the latest result in isSatisfy.
            isSatisfy = VerifyCondition();
            return isSatisfy;
        }
    }

    public abstract bool VerifyCondition();

}
