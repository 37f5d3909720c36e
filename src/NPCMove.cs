using UnityEngine;

/// <summary>
/// Calls UnitMovement.Move with moveDirection every frame. StopMove sets the direction to 0, which
/// is then passed on every later frame. The Movement property fetches the required component on
/// first read, and its setter can replace it.
/// </summary>
[RequireComponent(typeof(UnitMovement))]
public class NPCMove : MonoBehaviour {

    private UnitMovement movement;

    public int moveDirection;

    public UnitMovement Movement {
        get {
            if (null == movement) {
                movement = GetComponent<UnitMovement>();
            }

            return movement;
        }
        set {
            movement = value;
        }
    }

    void Start() {

    }

    void Update() {
        Movement.Move(moveDirection);
    }

    public void StopMove() {
        moveDirection = 0;
    }
}
