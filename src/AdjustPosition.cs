/*
 * Moves the object onto one edge of the game camera's view, chosen by ePosition, and then adds
 * offset. The move happens once, about 0.01 seconds after Start. Only the axis that faces that
 * edge is replaced; the other two coordinates are kept.
 */
using UnityEngine;

public class AdjustPosition : MonoBehaviour {

    public EAdjustPosition ePosition;

    public Vector3 offset;

    void Start() {
        // Invoke finds SetPosition by its name as a string, so renaming the method would stop it
        // from being called.
        Invoke("SetPosition", 0.01f);
    }

    private void SetPosition() {
        // An ePosition value that matches none of these cases leaves the position unchanged.
        switch (ePosition) {
            case EAdjustPosition.TOP:
                // Example: a TOP object at (3, 0, 0) with offset (0, -1, 0) ends at (3, top border
                // y - 1, 0).
                this.transform.position = new Vector3(this.transform.position.x, Singleton<GameCamera>.Instance.BorderTopY(), this.transform.position.z) + offset;
                break;
            case EAdjustPosition.BOTTOM:
                this.transform.position = new Vector3(this.transform.position.x, Singleton<GameCamera>.Instance.BorderBottomY(), this.transform.position.z) + offset;
                break;
            case EAdjustPosition.LEFT:
                this.transform.position = new Vector3(Singleton<GameCamera>.Instance.BorderLeftX(), this.transform.position.y, this.transform.position.z) + offset;
                break;
            case EAdjustPosition.RIGHT:
                this.transform.position = new Vector3(Singleton<GameCamera>.Instance.BorderRightX(), this.transform.position.y, this.transform.position.z) + offset;
                break;
        }
    }
}
