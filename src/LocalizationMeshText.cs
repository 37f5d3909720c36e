using UnityEngine;

/// <summary>
/// Once in Start, fills the required TextMesh with the localized string whose key is this
/// GameObject's name. Renaming the object therefore changes which string it shows.
/// </summary>
[RequireComponent(typeof(TextMesh))]
public class LocalizationMeshText : MonoBehaviour {

    private TextMesh textMesh;

    private string key;

    void Start() {
        key = gameObject.name;

        textMesh = GetComponent<TextMesh>();

        textMesh.text = Singleton<Localization>.Instance.GetString(key);
    }

    // Update is called once per frame
    void Update() {

    }
}
