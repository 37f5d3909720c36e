/*
 * Shows the product name and version when opened, plays the button sound on close, and makes its
 * button play a sound, call Util.JionQQ, then open an external page.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoPanel : BasePanelUI
{

    public Button buttonQQ;
    public Text ideaText;
    public Text nameVersionText;
    
    public override void Init ()
    {
        base.Init ();
    }

    public override void Show ()
    {
        base.Show ();

        nameVersionText.text = string.Format("{0} {1}", Application.productName, Singleton<Main>.Instance.showVersion);
    }

    public override void Hide()
    {
        Singleton<SoundManager>.Instance.PlayAudio("button");
        base.Hide();
    }
    public override void BtnEvent ()
    {
        base.BtnEvent ();

        // Each BtnEvent call adds another listener, so it should run once per panel.
        buttonQQ.onClick.AddListener (() => {
			Singleton<SoundManager>.Instance.PlayAudio ("button");
            Util.JionQQ();
            Application.OpenURL("https://jq.qq.com/?_wv=1027&k=GROUP_KEY_PLACEHOLDER");
        });
    }
}
