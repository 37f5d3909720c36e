using UnityEngine;
using System.Collections;

/// <summary>
/// Lets the player drag the object vertically with the mouse. x and z stay fixed, and y is clamped
/// between edgeBottomY and edgeTopY. OnMouseDown runs as a coroutine that moves the object once per
/// frame while the left button is held. It uses the main camera cached in Start.
/// </summary>
public class DragObjectY : MonoBehaviour {

    private Vector3 offset;

    private Camera curCamera;

    public float edgeBottomY;

    public float edgeTopY;

    void Start() {
        curCamera = Camera.main;
    }

    IEnumerator OnMouseDown() {
        // This is the press-time screen gap between the object and the cursor. Its z is the
        // object's camera depth, because the mouse z is 0.
        offset = curCamera.WorldToScreenPoint(transform.position) - new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        while (Input.GetMouseButton(0)) {
            transform.position = new Vector3(transform.position.x, curCamera.ScreenToWorldPoint((Input.mousePosition + offset)).y, transform.position.z);

            // Example: with edges 0 and 5, dragging to y = -1 sets y to 0.
            if (transform.position.y < edgeBottomY) {
                transform.position = new Vector3(transform.position.x, edgeBottomY, transform.position.z);
            }
            else if (transform.position.y > edgeTopY) {
                transform.position = new Vector3(transform.position.x, edgeTopY, transform.position.z);
            }
            
            yield return 0;
        }
    }
}
