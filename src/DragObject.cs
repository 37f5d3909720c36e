/*
 * Lets the player drag the object sideways with the mouse. y and z stay fixed, and x is clamped
 * between edgeLeftX and edgeRightX. OnMouseDown runs as a coroutine that moves the object once per
 * frame while the left button stays held. It uses the main camera cached in Start.
 */
using UnityEngine;
using System.Collections;

public class DragObject : MonoBehaviour {

    private Vector3 offset;

    private Camera curCamera;

    public float edgeLeftX;

    public float edgeRightX;

    void Start() {
        curCamera = Camera.main;
    }

    IEnumerator OnMouseDown() {
        // This is the screen-space gap between the object and the cursor at press time, so the
        // object keeps its grab point. Because the mouse z is 0, offset.z holds the object's depth
        // from the camera, which ScreenToWorldPoint needs.
        offset = curCamera.WorldToScreenPoint(transform.position) - new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        while (Input.GetMouseButton(0)) {
            transform.position = new Vector3(curCamera.ScreenToWorldPoint((Input.mousePosition + offset)).x, transform.position.y, transform.position.z);

            // Example: with edges -2 and 2, dragging to x = 3.5 sets x back to 2.
            if (transform.position.x < edgeLeftX) {
                transform.position = new Vector3(edgeLeftX, transform.position.y, transform.position.z);
            }
            else if (transform.position.x > edgeRightX) {
                transform.position = new Vector3(edgeRightX, transform.position.y, transform.position.z);
            }
            
            yield return 0;
        }
    }
}
