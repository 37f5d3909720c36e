/*
 * Displays one shop offer from a ShopData: its price, its count shown as x plus the number, and a
 * buy button. For priced items, the button adds the count to GameCtrl's tip count. A price of zero
 * or less marks the item free and shows a red Ads label instead of a price.
 */
using PridaRio;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ShopUIItem : MonoBehaviour
{
    public Text priceText;
    public Text countText;
    public Button buyButton;

    private ShopData data;

    private bool isFree = false;

    public void Init(ShopData _data)
    {
        data = _data;
        SetPrice(_data.price);
        countText.text = "x" + data.count;

        // Old listeners are removed first, because reused items get Init again on every shop show;
        // without this, each show would add another handler.
        buyButton.onClick.RemoveAllListeners();
        buyButton.onClick.AddListener(OnBuyButtonPress);
    }

    public void OnBuyButtonPress()
    {
        if (isFree == false)
        {
            Singleton<GameCtrl>.Instance.AddTipCount(data.count);
            return;
        }
    }

    private void SetPrice(int price)
    {
        if (price > 0)
        {
            isFree = false;
            priceText.text = data.price.ToString() + "$";
        }
        else
        {
            isFree = true;
            priceText.text = "<color=#FF0000>Ads</color>";
            gameObject.SetActive(true);
        }
    } 
}

public class ShopData
{
    public int id;         // 编号
    public int price;      // 价格
    public int count;      // 数量

    public string productID;
}
