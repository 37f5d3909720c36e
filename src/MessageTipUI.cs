using UnityEngine.UI;

// 提示信息: shows a text for some seconds
public class MessageTipUI : BasePanelUI
{
    public Text tipText;

    public void ShowTip(string tip, float time)
    {
        tipText.text = tip;
        Show();
        CancelInvoke();
        Invoke("Hide", time);
    }
}
