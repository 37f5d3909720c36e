/*
 * Drags the object freely in x and y with the mouse, keeping the offset from the cursor that it
 * had at press time. After Close is called, held-button drags no longer move it, and nothing in
 * this class turns that back off.
 */
using UnityEngine;
using System.Collections;

public class DragObjectAdvance : MonoBehaviour {

    private Vector3 offset;

    private Camera curCamera;

    private bool closed;

    void Start() {
        curCamera = Camera.main;
    }

    IEnumerator OnMouseDown() {
        offset = curCamera.WorldToScreenPoint(transform.position) - new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        while (Input.GetMouseButton(0)) {
            if (!closed) {
                // offset.z carries the object's camera depth, so the returned world point stays at
                // that depth.
                transform.position = curCamera.ScreenToWorldPoint((Input.mousePosition + offset));
            }
            
            yield return 0;
        }
    }

    public void Close() {
        closed = true;
    }
}
