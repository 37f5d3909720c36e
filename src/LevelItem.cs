/*
 * Drives one button in the level-select grid. Init sets the item's state from GameCtrl's saved
 * progress: unlocked items show their stars, and the item just past the highest unlocked level
 * offers a video unlock. A click either starts the level through GameCtrl.LoadLevel or plays a
 * Unity ad that unlocks it. SetGuide adds first-run guide arrows for the first two items.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelItem : MonoBehaviour
{
    public int levelId;
    public Button button;
    public Transform starRoot;
    public Text levelText;
    public GameObject[] stars;

    public GameObject lockObj;

    int star = 0;
    bool isOpen = false;

    public GameObject videoObj;

    public GameObject guideMask;
    public GameObject guideArrowLevel1;
    public GameObject guideArrowLevel2;

    /// <summary>
    /// True only for the locked item directly after the highest unlocked level.
    /// </summary>
    bool isVideo = false;

	// Use this for initialization
	void Start () {
        BtnEvent();
	}

    /// <summary>
    /// Called once from Start, so the listener is added one time per item.
    /// </summary>
    void BtnEvent()
    {
        button.onClick.AddListener(() =>
        {
            Singleton<SoundManager>.Instance.PlayAudio("button");
            if (isVideo)
            {
                // If no ad is ready, the same failure tip is shown and nothing changes.
                if (Singleton<UnityAdsSDK>.Instance.AdsIsReady())
                {
                    Singleton<UnityAdsSDK>.Instance.ShowUnityAds((showResult) =>
                    {
                        if (showResult == UnityEngine.Advertisements.ShowResult.Finished)
                        {
                            // A finished ad force-unlocks this level, then the panel rebuilds
                            // every item and hides the guide mask.
                            Singleton<GameCtrl>.Instance.SetMaxLevel(levelId, true);
                            Singleton<GameCtrl>.Instance.levelPanel.UpdateLevelItems();
                            Singleton<GameCtrl>.Instance.levelPanel.guideMask.SetActive(false);
                        }
                        else if (showResult == UnityEngine.Advertisements.ShowResult.Skipped)
                        {
                            Singleton<UIManager>.Instance.GetPanel<MessageTipUI>(UConst.MessageTipUI_PrefabName).ShowTip(Singleton<Localization>.Instance.GetString("ads_skip_or_fail"), 2f);
                        }
                        else if (showResult == UnityEngine.Advertisements.ShowResult.Failed)
                        {
                            Singleton<UIManager>.Instance.GetPanel<MessageTipUI>(UConst.MessageTipUI_PrefabName).ShowTip(Singleton<Localization>.Instance.GetString("ads_skip_or_fail"), 2f);
                        }
                    });
                }
                else
                {
                    Singleton<UIManager>.Instance.GetPanel<MessageTipUI>(UConst.MessageTipUI_PrefabName).ShowTip(Singleton<Localization>.Instance.GetString("ads_skip_or_fail"), 2f);
                }
            }
            else
            {
                // Clicks on plainly locked items do nothing.
                if (isOpen)
                {
                    Singleton<GameCtrl>.Instance.LoadLevel(levelId, () =>
                    {
                        //关卡加载完毕后进入关卡界面
                        Singleton<GameCtrl>.Instance.ShowPlayPanel();
                    });
                }
            }
        });
    }


    int tempLevelId = 1;
    /// <summary>
    /// Loads levels one after another every 2 seconds, from tempLevelId up to 60. Ids with no level
    /// data make LoadLevel return early.
    /// </summary>
    void GetScreenShotLevel()
    {
        Singleton<GameCtrl>.Instance.LoadLevel(tempLevelId, () =>
        {
            //关卡加载完毕后进入关卡界面
            Singleton<GameCtrl>.Instance.ShowPlayPanel();
        });

        if (tempLevelId < 60)
        {
            tempLevelId++;
            Invoke("GetScreenShotLevel", 2f);
        }
    }

	
	// Update is called once per frame
	void Update () {
	
	}


    //初始化，获取分数并设置界面状态
    public int Init(int id)
    {
        // Returns this item's star count, which is 0 for a locked item.
        levelId = id;
        guideArrowLevel1.SetActive(false);
        guideArrowLevel2.SetActive(false);
        guideMask.SetActive(false);
        star = 0;

        videoObj.SetActive(false);
        isVideo = false;
        // Levels up to and including the highest unlocked id are playable.
        if (levelId <= Singleton<GameCtrl>.Instance.CurMaxLevelId)
        {
            star = Singleton<GameCtrl>.Instance.GetLevelStar(levelId);
            levelText.text = levelId.ToString();
            starRoot.gameObject.SetActive(true);
            lockObj.SetActive(false);
            isOpen = true;
            // Shows the first `star` icons and hides the rest; 2 stars turn on stars[0] and
            // stars[1]. This needs at least three entries in stars.
            for (int i = 0; i < 3; i++)
            {
                if (i < star)
                {
                    stars[i].SetActive(true);
                }
                else
                {
                    stars[i].SetActive(false);
                }
            }
        }
        else
        {
            starRoot.gameObject.SetActive(false);
            lockObj.SetActive(true);
            levelText.text = string.Empty;
            isOpen = false;

            // Only the level right after the highest unlocked one offers a video: with a highest
            // level of 4, level 5 shows it, and 6 and above are plainly locked.
            if (levelId-1 == Singleton<GameCtrl>.Instance.CurMaxLevelId)
            {
                videoObj.SetActive(true);
                isVideo = true;
            }
        }
        return star;
    }

    /// <summary>
    /// The guide appears only while the highest unlocked level is 1, and only on items 1 and 2.
    /// </summary>
    public void SetGuide()
    {
        //指引, 判断是新手引导
        if (Singleton<GameCtrl>.Instance.CurMaxLevelId == 1 && (levelId == 1 || levelId == 2))
        {
            guideMask.SetActive(true);
            // The mask and arrows are reparented out of the grid into panel containers.
            // SetAsLastSibling makes them draw above the other items.
            guideMask.transform.parent = Singleton<GameCtrl>.Instance.levelPanel.gridTsf.parent.parent;
            if (levelId == 1)
            {
                //第一关动画
                guideArrowLevel1.SetActive(true);
                guideArrowLevel2.SetActive(false);
                guideArrowLevel1.transform.parent = Singleton<GameCtrl>.Instance.levelPanel.rootRect;
                guideArrowLevel1.transform.SetAsLastSibling();
            }
            else if (levelId == 2)
            {
                guideArrowLevel1.SetActive(false);
                guideArrowLevel2.SetActive(true);
                guideArrowLevel2.transform.parent = Singleton<GameCtrl>.Instance.levelPanel.rootRect;
                guideArrowLevel2.transform.SetAsLastSibling();
            }
        }
        else
        {
            guideArrowLevel1.SetActive(false);
            guideArrowLevel2.SetActive(false);
            guideMask.SetActive(false);
        }
    }
}
