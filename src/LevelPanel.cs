/*
 * Shows the level-select panel. It fills a grid with one LevelItem per entry in GameCtrl's
 * LevelDatas, sums the stars each item's Init returns, and shows that total against three stars
 * per level. Items are built from a prefab that Init loads from Resources, and they are kept and
 * reused on later shows, so Init must run before the first Show. Show also places the shared UI
 * background, and shortly afterwards it shows a guide over the first two items when the highest
 * unlocked level is 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class LevelPanel : BasePanelUI
{


    public GameObject guideMask;

    public Button buttonMain;
    public Button buttonMore;

    public Transform gridTsf;

    public Text totalStarText;

    private GameObject levelItemPrefab;

    private List<LevelItem> levelItems = new List<LevelItem>();

    // 马桶和 UiUnit位置
    Vector3 toiletPos = new Vector3(5.08f, -2.1f, 0f);
    Vector3 unitPos = new Vector3(2.56f, -3.11f, 0f);

    public override void Init()
    {
        base.Init();
        rootRect.gameObject.SetActive(false);

        if ( null == levelItemPrefab)
        {
            levelItemPrefab = Resources.Load("UI/LevelItem") as GameObject;
        }
    }


    public override void BtnEvent()
    {
        base.BtnEvent();
        buttonMain.onClick.AddListener(() => {
            Singleton<SoundManager>.Instance.PlayAudio("button");
            Debug.LogError("LevelPanel buttonMain press");
            Singleton<GameCtrl>.Instance.ShowStartPanel();
        });


        buttonMore.gameObject.SetActive(false);
        buttonMore.onClick.AddListener(() => {
            Singleton<SoundManager>.Instance.PlayAudio("button");
            Util.MoreGame();
        });
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Show()
    {

        guideMask.SetActive( false);

        Singleton<GameCtrl>.Instance.ShowUIBG( true , EUIAnimationState.Down, toiletPos, unitPos );

        UpdateLevelItems();

        base.Show();

        // The guide check runs 0.1 s later, after base.Show has made the panel visible.
        Invoke("UpdateGuide", 0.1f);
    }

    public void UpdateLevelItems()
    {
        int levelCount = Singleton<GameCtrl>.Instance.LevelDatas.Count;
        int itemCount = levelItems.Count;

        int totalStar = 0;
        // New items are created only when there are more levels than items. For example, with 3
        // items and 5 levels, two new items are created and all five are initialised. Leftover
        // items beyond levelCount are neither removed nor reinitialised.
        for (int i = 0; i < levelCount; i++)
        {
            if (i >= itemCount)
            {
                levelItems.Add(CreateLevelItem());
            }
            totalStar += levelItems[i].Init( Singleton<GameCtrl>.Instance.LevelDatas[i].id );
        }

        // For example, 4 levels with 7 stars earned shows (7/12).
        totalStarText.text = string.Format("({0}/{1})", totalStar, levelCount*3);
    }

    private void UpdateGuide()
    {
        // Needs at least two level items, since it marks indices 0 and 1.
        if (Singleton<GameCtrl>.Instance.CurMaxLevelId == 1 )
        {
            guideMask.SetActive(true);
            levelItems[0].SetGuide();
            levelItems[1].SetGuide();
        }
    }


    private LevelItem CreateLevelItem()
    {
        GameObject go = Instantiate(levelItemPrefab);
        go.transform.parent =gridTsf;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);

        LevelItem item = go.GetComponent<LevelItem>();

        return item;
    }




}
