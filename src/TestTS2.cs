using UnityEngine;

/// <summary>
/// Holds a hatId value for the Inspector; its Start and Update do nothing.
/// </summary>
public class TestTS2 : MonoBehaviour {

    public int hatId;

	void Start () {
	
	}
	
	void Update () {
	
    }
}
