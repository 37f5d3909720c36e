using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Once in Start, sets the required UI Text to the localized string for key; changes made to key
/// later are not applied.
/// </summary>
[RequireComponent(typeof(Text))]
public class LocalizationText : MonoBehaviour {

    private Text text;

    public string key;

    void Start() {
        text = GetComponent<Text>();

        // If no Text is found, the method returns and leaves the text as it is.
        if (null == text) {
            return;
        }

        text.text = Singleton<Localization>.Instance.GetString(key);
    }
}
