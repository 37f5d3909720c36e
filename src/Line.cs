using UnityEngine;

/// <summary>
/// Draws a straight line between gameObject1 and gameObject2. Start adds a LineRenderer with two
/// vertices and width 0.05 at both ends. Update moves the end points each frame and leaves the line
/// where it was while either object is unassigned.
/// </summary>
public class Line : MonoBehaviour {

    public GameObject gameObject1;
    public GameObject gameObject2;
    private LineRenderer line;

    public Material mMaterial;

    void Start() {
        line = gameObject.AddComponent<LineRenderer>();
        line.material = mMaterial;
        line.SetWidth(0.05f, 0.05f);
        line.SetVertexCount(2);
    }

    void Update() {
        if (gameObject1 != null && gameObject2 != null) {
            line.SetPosition(0, gameObject1.transform.position);
            line.SetPosition(1, gameObject2.transform.position);
        }
    }
}
