using UnityEngine;

/// <summary>
/// On Start, shows one of two backgrounds at roughly even odds and hides the other.
/// </summary>
public class GameBg : MonoBehaviour {

    public GameObject bg1;

    public GameObject bg2;

    void Start() {
        bool bg1Active = Random.value > 0.5f;
        bg1.SetActive(bg1Active);
        bg2.SetActive(!bg1Active);
    }
}
