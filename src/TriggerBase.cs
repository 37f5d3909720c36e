/*
 * Base for triggers that fire UnityEvents when a subclass calls OnTrigger. OnTrigger checks the
 * attached conditions, fires the bool, void and transform events either at once or after delay
 * seconds, and counts each firing against triggerMaxCount. Subclasses hook in through InitTrigger,
 * which runs from Start, and UpdateTrigger, which runs every LateUpdate. ResetTrigger clears the
 * count so the trigger can fire again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class TriggerBase : MonoBehaviour {

    [SerializeField]
    public BoolEvent m_booEvent;
    [SerializeField]
    public VoidEvent m_voidEvent;
    [SerializeField]
    public TransformEvent m_transformEvent;

    /// <summary>
    /// 延迟时间回调，单位：秒
    /// </summary>
    public float delay = 0f;

    [HideInInspector]
    public bool trigger = false;

    public int triggerCount = 0;

    public List<BaseCondition> conditionList;

    public EContitionType conditionType = EContitionType.AND;

    /// <summary>
    /// Firing stops once triggerCount reaches this value. With 1, the trigger fires once until
    /// ResetTrigger is called.
    /// </summary>
    public int triggerMaxCount = int.MaxValue;

    public void Init() {
        InitTrigger();
    }

    void Start() {
        Init();
    }

    void LateUpdate() {
        UpdateTrigger();
    }

    public virtual void InitTrigger() {

    }

    public virtual void UpdateTrigger() {

    }

    public void OnTrigger() {
        if (!VerifyCondition()) {
            return;
        }

        if (triggerCount < triggerMaxCount) {
            if (delay > 0) {
                // trigger and triggerCount are updated at once, before the delayed events run. A
                // second hit during the delay is therefore counted and can also fire.
                StartCoroutine(TriggerEvent());
            }
            else {
                TriggerEventFinal();
            }
        } else {
            // Calls past the limit return here without changing trigger or triggerCount.
            return;
        }

        trigger = true;

        triggerCount++;
    }

    IEnumerator TriggerEvent() {
        yield return new WaitForSeconds(delay);

        TriggerEventFinal();
    }

    private void TriggerEventFinal() {

        if (null != m_booEvent) {
            // The bool event always gets true.
            m_booEvent.Invoke(true);
        }

        if (null != m_voidEvent) {
            m_voidEvent.Invoke();
        }

        if(null != m_transformEvent) {
            // The transform event always gets null, which EventSetParent.SetParent and
            // EventSetPosition.SetPosition treat as the current unit.
            m_transformEvent.Invoke(null);
        }
    }

    public virtual void ResetTrigger() {
        trigger = false;
        triggerCount = 0;
    }

    private bool VerifyCondition() {
        bool bySatisfy = true;

        // With no conditions, the trigger is always allowed.
        if (null == conditionList || conditionList.Count < 1) {
            return bySatisfy;
        }

        // AND passes only when every condition holds. Every condition is called, with no early
        // exit. VerifyCondition is called directly, not through IsSatisfy, so isSatisfy is not
        // updated.
        if (conditionType == EContitionType.AND) {
            bySatisfy = true;
            for (int i = 0; i < conditionList.Count; i++) {
                if (!conditionList[i].VerifyCondition()) {
                    bySatisfy = false;
                }
            }
        }else if(conditionType == EContitionType.OR) {
            // OR passes when at least one condition holds.
            bySatisfy = false;
            for (int i = 0; i < conditionList.Count; i++) {
                if (conditionList[i].VerifyCondition()) {
                    bySatisfy = true;
                }
            }
        }else if(conditionType == EContitionType.NOT) {
            // NOT passes only when none holds. Example: one ConditionActive on an active object
            // blocks the trigger.
            bySatisfy = true;
            for (int i = 0; i < conditionList.Count; i++) {
                if (conditionList[i].VerifyCondition()) {
                    bySatisfy = false;
                }
            }
        }

        return bySatisfy;
    }

}
