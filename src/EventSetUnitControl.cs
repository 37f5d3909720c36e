using UnityEngine;

/// <summary>
/// Turns the current unit's movement and animation components on or off. Movent and UnitAnimation
/// look these components up on GameCtrl's current unit the first time they are read and keep them
/// afterwards. Start applies mEnable to both. Movement is used without a null check, while the
/// animation methods skip a missing UnitAnimation.
/// </summary>
public class EventSetUnitControl : MonoBehaviour {

    private BaseMovement movent;

    private UnitAnimation animation;

    public BaseMovement Movent {
        get {
            if (null == movent) {
                // A null result is looked up again on the next read; a found component is kept
                // even if GameCtrl later changes curUnit.
                movent = Singleton<GameCtrl>.Instance.curUnit.GetComponent<BaseMovement>();
            }
            return movent;
        }
    }

    public UnitAnimation UnitAnimation {
        get {
            if (null == animation) {
                animation = Singleton<GameCtrl>.Instance.curUnit.GetComponentInChildren<UnitAnimation>();
            }
            return animation;
        }
    }

    public bool mEnable = true;

    public void Start() {
        // This applies only at Start. Changing mEnable later has no effect until Movment or
        // Animation is called again.
        Movment(mEnable);

        Animation(mEnable);
    }

    public void DisableMovement() {
        Movent.enabled = false;
    }

    public void EnableMovment() {
        Movent.enabled = true;
    }

    public void Movment(bool enable) {
        if (enable) {
            EnableMovment();
        }
        else {
            DisableMovement();
        }
    }

    public void EnableAnimation() {
        if(null != UnitAnimation) {
            UnitAnimation.enabled = true;
        }
    }

    public void DisableAnimation() {
        if (null != UnitAnimation) {
            UnitAnimation.enabled = false;
        }
    }

    public void Animation(bool enable) {
        if (enable) {
            EnableAnimation();
        }else {
            DisableAnimation();
        }
    }
}
