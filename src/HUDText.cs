using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class HUDText : MonoBehaviour {

    public RectTransform reduceSecRoot;

    public Text reduceSecText;

    public Color reduceSecStartColor = Color.red;

    public Color reduceSecEndColor = new Color(1, 0, 0, 0);

    /// <summary>
    /// Shows "+{sec}S" at pos, so sec 5 gives "+5S". The text rises 30 units in 0.5 s, then fades
    /// to the end colour in 0.2 s.
    /// </summary>
    public void ShowSec(int sec, Vector3 pos) {
        reduceSecRoot.position = pos;
        reduceSecText.text = string.Format("+{0}S", sec);
        reduceSecText.color = reduceSecStartColor;
        // An earlier call's tweens are killed and colour and local position are reset first, so
        // each call starts from the origin at the start colour.
        reduceSecText.rectTransform.DOKill();
        reduceSecText.DOKill();
        reduceSecText.rectTransform.localPosition = Vector3.zero;

        Tweener tw = reduceSecText.rectTransform.DOLocalMove(new Vector3(0, 30), 0.5f);
        tw.onComplete = () => {
            reduceSecText.DOColor(reduceSecEndColor, 0.2f);
        };
    }
}
