using UnityEngine;

/// <summary>
/// Event hook that sets targetSprte's colour to targetColor.
/// </summary>
public class EventSetColor : MonoBehaviour {

    public Color targetColor;

    public SpriteRenderer targetSprte;

    public void SetColor() {
        targetSprte.color = targetColor;
    }
}
