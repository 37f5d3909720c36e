using UnityEngine;
using UnityEngine.UI;

// 推荐游戏: shows one of the studio's other games; its button opens that game's page
public class SelviLinGameItem : MonoBehaviour
{
    public Text nameText;
    public Button button;

    private SelviLinGameData data;

    public void Init(SelviLinGameData _data)
    {
        data = _data;
        gameObject.SetActive(data != null);
        if (data == null)
        {
            return;
        }
        nameText.text = data.name;
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() =>
        {
            Application.OpenURL(data.url);
        });
    }
}
