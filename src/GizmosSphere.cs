using UnityEngine;

/// <summary>
/// Draws a sphere of radius size in color at the object's position as a Scene view gizmo.
/// </summary>
public class GizmosSphere : MonoBehaviour {

    public Color color = Color.yellow;

    public float size = 0.5f;
	
    void OnDrawGizmos() {
        Gizmos.color = color;
        Gizmos.DrawSphere(transform.position, size);
    }
}
