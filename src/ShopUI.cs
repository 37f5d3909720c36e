/*
 * Lists shop offers. On each Show it fills a grid with one ShopUIItem per entry in GameCtrl's
 * ShopDatas. New items are created from shopItemPrefab only when there are more offers than items,
 * and every item in range is initialised again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using PridaRio;

public class ShopUI : BasePanelUI
{
    public Transform gridTsf;
    public GameObject shopItemPrefab;

    private List<ShopUIItem> shopItems = new List<ShopUIItem>();

	public override void Show()
    {
        UpdateLevelItems();

        base.Show();
    }



    private void UpdateLevelItems()
    {
        int totalLevel = Singleton<GameCtrl>.Instance.ShopDatas.Count;
        int itemCount = shopItems.Count;
        for (int i = 0; i < totalLevel; i++)
        {
            if (i >= itemCount)
            {
                shopItems.Add(CreateShopItem());
            }
            shopItems[i].Init( Singleton<GameCtrl>.Instance.ShopDatas[i]);
        }
    }

    private ShopUIItem CreateShopItem()
    {
        GameObject go = Instantiate(shopItemPrefab);
        // Assigning transform.parent keeps the world position. Scale is then reset to one so items
        // keep their prefab size inside the grid.
        go.transform.parent = gridTsf;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);

        ShopUIItem item = go.GetComponent<ShopUIItem>();

        return item;
    }
}
