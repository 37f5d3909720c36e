/*
 * Runs the game's flow as a scene singleton. At Start it plays the music, builds the fixed level
 * table, and reads saved progress (highest unlocked level, tips, coins, fragments) from
 * PlayerPrefs before showing the start panel. LoadLevel releases the previous level, picks the son
 * or dad unit, instantiates the level prefab and places the unit. GameOver records the result and
 * opens the result panel after a short delay. Each counter change is written to PlayerPrefs at
 * once, and tip and coin changes also push an EventManager event. The ad helpers try one SDK and
 * fall back to another, and interstitials are shown on only some calls.
 */
using System.Collections.Generic;
using PridaRio;
using UnityEngine;
using UnityEngine.SceneManagement;

// 游戏流程控制
public class GameCtrl : Singleton<GameCtrl>
{
    /// <summary>
    /// 当前最大关卡
    /// </summary>
    const string KEY_CUR_GAME_LEVEL = "CurGameLevel";

    /// <summary>
    /// 关卡分数
    /// </summary>
    const string KEY_LEVEL_STAR = "LEVEL_STAR_{0}";

    /// <summary>
    /// Per-level gift key; string.Format fills in the level id, so level 3 gives "LEVEL_GIFT_3".
    /// </summary>
    const string KEY_LEVEL_GIFT = "LEVEL_GIFT_{0}";

    /// <summary>
    /// 默认提示次数
    /// </summary>
    const string KEY_TIP_COUNT = "GAME_TIP_COUNT";
    /// <summary>
    /// Value used when no tip count has been saved yet.
    /// </summary>
    const int DEFAUT_TIP_COUNT = 0;

    /// <summary>
    /// 金币数量
    /// </summary>
    const string KEY_COIN_COUNT = "GAME_COIN_COUNT";
    /// <summary>
    /// Coins a player has on first run, before any saved value exists.
    /// </summary>
    const int DEFAUT_COIN_COUNT = 20;

    /// <summary>
    /// 碎片数量
    /// </summary>
    const string KEY_FRAGMENT_COUNT = "KEY_FRAGMENT_COUNT";
    /// <summary>
    /// Loaded from PlayerPrefs by InitFragmentCount and written back by UpdateFramentCount.
    /// </summary>
    public int curFragmentCount;
    public const int FRAGMENT_COUNT = 3;


    // 当前游戏状态
    public EGameState gameState;
    // 当前运行的关卡
    public GameLevel curGameLevel;
    //关卡加载进度回调
    public delegate void LoadLevelCallBack();
    /// <summary>
    /// Stored in rewardVideoCallBack and called once a reward video reports completion.
    /// </summary>
    public delegate void RewardVideoCallBack();
    //当前最大关卡
    private int curMaxLevelId;
    //背景
    public GameObject uiBG;
    //结果背景效果
    public ResultPanelBg resultPanelBg;
    //手势
    public UnitHand unitHand;

    //当前加载关卡Id
    private int curLevelId;

    //提示次数
    private int tipCount;
    //金币数量
    private int coinCount;
    //是否获取奖励
    private bool getGift;
    //关卡结果
    private bool gameResult;

    //角色
    public UnitMovement sonUnit;
    /// <summary>
    /// SetCurUnit copies the matching movement and animation pair into curUnit and
    /// curUnitAnimation.
    /// </summary>
    public UnitAnimation sonAmimation;
    public UnitMovement dadUnit;
    public UnitAnimation dadAmimation;

    /// <summary>
    /// Assigned at runtime by SetCurUnit during LoadLevel, so it stays null until the first level
    /// is loaded.
    /// </summary>
    [HideInInspector]
    public UnitMovement curUnit;
    [HideInInspector]
    public UnitAnimation curUnitAnimation;

    //当前加载的关卡预设名
    string curLevelPrefabName = string.Empty;

    //面板
    public StartUI startPanel;
    public LevelPanel levelPanel;
    public PlayPanel playPanel;
    public ResultUI resultPanel;
    public InfoPanel infoPanel;
    public TipUI tipPanel;
    public StoryUI storyUI;
    public HUDText hudText;

    //游戏结果动画时间
    float resultAnimationTime = 0.5f;

    //关卡数据列表
    List<LevelData> levelDatas = new List<LevelData>();
    //商店数据
    List<ShopData> shopDatas = new List<ShopData>();
    /// <summary>
    /// Returns the live list, not a copy, so callers see and can change the same entries.
    /// </summary>
    public List<ShopData> ShopDatas
    {
        get { return shopDatas; }
    }


    /// <summary>
    /// Running id counter that CreateLevelData advances after each entry.
    /// </summary>
    int tempId;

    /// <summary>
    /// Number of ShowInterstitial calls skipped after each call that tries to show an ad.
    /// </summary>
    int notShowTimes = 3;
    //当前连续不穿屏蔽次数
    int curNotShowTimes = 0;

    /// <summary>
    /// Shared by the Gad and Unity Ads handlers so a fallback can still grant the reward.
    /// </summary>
    RewardVideoCallBack rewardVideoCallBack;

    /// <summary>
    /// Highest unlocked level id; it is 1 on a fresh install because of InitMaxLevel's default.
    /// </summary>
    public int CurMaxLevelId
    {
        get { return curMaxLevelId; }
    }

    public string CurLevelPrefabName
    {
        get { return curLevelPrefabName; }
    }

    public int CurLevelId
    {
        get { return curLevelId; }
    }

    public int TipCount
    {
        get { return tipCount; }
    }

    public int CoinCount
    {
        get { return coinCount; }
    }

    /// <summary>
    /// LoadLevel resets it to false at the start of every level.
    /// </summary>
    public bool GetGift
    {
        get { return getGift; }
        set { getGift = value; }
    }

    public bool GameResult
    {
        get { return gameResult; }
    }

    public List<LevelData> LevelDatas
    {
        get
        {
            return levelDatas;
        }
    }
    
    /// <summary>
    /// Init must run before ShowStartPanel so that the level data and saved counts exist when the
    /// panels read them.
    /// </summary>
    void Start()
    {
        // 改变游戏流程
        gameState = EGameState.Menu;
        Init();
        ShowStartPanel();
    }

    void Awake()
    {
        // Registering in Awake makes the instance reachable from other objects' Start methods,
        // which Unity runs after every Awake.
        Singleton<GameCtrl>.Instance = this;
    }

    /// <summary>
    /// Music first, then the static tables, then the saved player values.
    /// </summary>
    void Init()
    {
        Singleton<SoundManager>.Instance.PlayMusic("bgm1", true, 0.8f);
        InitLevelDatas();
        InitShopDatas();
        InitMaxLevel();
        InitTipCount();
        InitCoinCount();

        InitFragmentCount();
    }


    /// <summary>
    /// A single entry with id 1, price 0 and count 1, and no product id.
    /// </summary>
    void InitShopDatas()
    {
        //添加免费奖励
        shopDatas.Add(GetShopData(1, 0, 1, string.Empty));
    }

    ShopData GetShopData(int id, int price, int count, string productID)
    {
        ShopData shopData = new ShopData();
        shopData.id = id;
        shopData.price = price;
        shopData.count = count;
        shopData.productID = productID;

        return shopData;
    }

    //关卡测试
    void InitLevelDatas()
    {
        // Clearing the list and resetting tempId keeps a second call from duplicating entries, and
        // ids restart at 1.
        levelDatas.Clear();
        tempId = 1;
        // Each call passes the current tempId and CreateLevelData then increments it, so ids
        // follow list order: Level_Guide1 gets 1, Level_Guide2 gets 2, and so on up to 30. The
        // second argument is stored as the level's time, and the last one picks which unit the
        // player controls.
        levelDatas.Add(CreateLevelData(tempId, 0, "Level_Guide1", ECtrlType.Son));
        levelDatas.Add(CreateLevelData(tempId, 10, "Level_Guide2", ECtrlType.Son));
        levelDatas.Add(CreateLevelData(tempId, 20, "Level_BuyGift", ECtrlType.Dad));
        levelDatas.Add(CreateLevelData(tempId, 60, "Level_Courage", ECtrlType.Son));
        levelDatas.Add(CreateLevelData(tempId, 30, "Level_GoToSchool", ECtrlType.Son));
        levelDatas.Add(CreateLevelData(tempId, 60, "Level_PingPong", ECtrlType.Dad));
        levelDatas.Add(CreateLevelData(tempId, 60, "Level_SchoolOver", ECtrlType.Son));
        levelDatas.Add(CreateLevelData(tempId, 60, "Level_ColdToSchool", ECtrlType.Son));
        levelDatas.Add(CreateLevelData(tempId, 60, "Level_NotPass", ECtrlType.Son));
        levelDatas.Add(CreateLevelData(tempId, 60, "Level_HelpStudy", ECtrlType.Son));
        levelDatas.Add(CreateLevelData(tempId, 60, "Level_StudyUp", ECtrlType.Son));
        levelDatas.Add(CreateLevelData(tempId, 60, "Level_HardToStudy", ECtrlType.Son));
        levelDatas.Add(CreateLevelData(tempId, 60, "Level_NO1", ECtrlType.Son));
        levelDatas.Add(CreateLevelData(tempId, 60, "Level_HolidayMusic", ECtrlType.Son));
        levelDatas.Add(CreateLevelData(tempId, 60, "Level_Difference", ECtrlType.Son));
        levelDatas.Add(CreateLevelData(tempId, 60, "Level_MiddleSchool", ECtrlType.Son));
        levelDatas.Add(CreateLevelData(tempId, 60, "Level_MiddleSchoolLife", ECtrlType.Son));
        levelDatas.Add(CreateLevelData(tempId, 60, "Level_LikeGame", ECtrlType.Son));
        levelDatas.Add(CreateLevelData(tempId, 60, "Level_AllNight", ECtrlType.Son));
        levelDatas.Add(CreateLevelData(tempId, 60, "Level_Hit", ECtrlType.Dad));
        levelDatas.Add(CreateLevelData(tempId, 60, "Level_Replay", ECtrlType.Son));
        levelDatas.Add(CreateLevelData(tempId, 60, "Level_Thinking", ECtrlType.Son));
        levelDatas.Add(CreateLevelData(tempId, 60, "Level_StudyAgain", ECtrlType.Son));
        levelDatas.Add(CreateLevelData(tempId, 60, "Level_LaiOff", ECtrlType.Dad));
        levelDatas.Add(CreateLevelData(tempId, 60, "Level_LeaveToB", ECtrlType.Dad));
        levelDatas.Add(CreateLevelData(tempId, 60, "Level_Money", ECtrlType.Son));
        levelDatas.Add(CreateLevelData(tempId, 60, "Level_Test", ECtrlType.Son));
        levelDatas.Add(CreateLevelData(tempId, 60, "Level_680", ECtrlType.Son));
        levelDatas.Add(CreateLevelData(tempId, 60, "Level_Lie", ECtrlType.Son));
        levelDatas.Add(CreateLevelData(tempId, 60, "Level_Background", ECtrlType.Son));

        // Joins every level name into one string for a single log entry.
        string tempStr = string.Empty;
        for (int i = 0; i < levelDatas.Count; i++)
        {
            tempStr += levelDatas[i].levelName + " = \n";
        }

        Debug.Log(tempStr);

        // GetEventID runs only inside the Windows editor.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            GetEventID();
        }

    }

    /// <summary>
    /// Builds "id,name" lines such as "1,Level_Guide1" from the level table.
    /// </summary>
    void GetEventID()
    {
        string temp = string.Empty;
        for (int i = 0; i < levelDatas.Count; i++)
        {
            temp += string.Format("{0},{1}\n", levelDatas[i].id, levelDatas[i].levelName);
        }

    }

    /// <summary>
    /// The tip is the localized string keyed by the level name. Incrementing tempId here means
    /// callers should pass tempId as id to keep ids in sequence.
    /// </summary>
    LevelData CreateLevelData(int id, float time, string levelName, ECtrlType ctrlType = ECtrlType.Son)
    {
        LevelData levelData = new LevelData();
        levelData.id = id;
        levelData.time = time;
        levelData.tip = Singleton<Localization>.Instance.GetString(levelName);
        levelData.ctrlType = ctrlType;  
        levelData.levelName = levelName;
        tempId++;

        return levelData;
    }

    /// <summary>
    /// The index is zero-based. Indexes at or above Count return null, while a negative index
    /// reaches the List indexer, which throws.
    /// </summary>
    public LevelData GetLevelData(int index)
    {
        if (levelDatas != null && index < levelDatas.Count)
        {
            return levelDatas[index];
        }
        return null;
    }


    public int GetLevelStar(int levelId)
    {
        // Levels never scored read as 0 stars.
        Debug.Log("get level start : " + levelId + "  star : " + PlayerPrefs.GetInt(string.Format(KEY_LEVEL_STAR, levelId), 0));
        return PlayerPrefs.GetInt(string.Format(KEY_LEVEL_STAR, levelId), 0);
    }

    public void SetLevelStar(int levelId, int star)
    {
        // Keeps only the best result: with 2 stars stored, a new 1 is ignored and a new 3 is
        // saved.
        if (star > GetLevelStar(levelId))
        {
            PlayerPrefs.SetInt(string.Format(KEY_LEVEL_STAR, levelId), star);
        }
    }

    public int GetLevelGift(int levelId)
    {
        Debug.Log("get level gift : " + string.Format(KEY_LEVEL_GIFT, levelId) + " : " + PlayerPrefs.GetInt(string.Format(KEY_LEVEL_GIFT, levelId), 0));
        return PlayerPrefs.GetInt(string.Format(KEY_LEVEL_GIFT, levelId), 0);
    }

    /// <summary>
    /// Overwrites the stored value unconditionally, unlike SetLevelStar.
    /// </summary>
    public void SetLevelGift(int levelId, int gift)
    {
        Debug.Log("set level gift ： " + string.Format(KEY_LEVEL_GIFT, levelId) + " gift :  " + gift);
        PlayerPrefs.SetInt(string.Format(KEY_LEVEL_GIFT, levelId), gift);

    }

    void InitFragmentCount()
    {
        
        // Defaults to 0 when nothing is saved.
        curFragmentCount = PlayerPrefs.GetInt(KEY_FRAGMENT_COUNT, 0);
    }

    /// <summary>
    /// Stores the given value as the new total; it does not add to the current count.
    /// </summary>
    public void UpdateFramentCount(int count)
    {
        curFragmentCount = count;
        PlayerPrefs.SetInt(KEY_FRAGMENT_COUNT, curFragmentCount);
    }

    void InitMaxLevel()
    {
        //当前最大关卡数
        curMaxLevelId = PlayerPrefs.GetInt(KEY_CUR_GAME_LEVEL, 1);
    }

    void InitTipCount()
    {
        tipCount = PlayerPrefs.GetInt(KEY_TIP_COUNT, DEFAUT_TIP_COUNT);
    }
    
    /// <summary>
    /// Decrements by one, saves, then pushes the tip-count event so listeners refresh. It does not
    /// check the current count itself.
    /// </summary>
    public void UseTip()
    {
        tipCount -= 1;
        PlayerPrefs.SetInt(KEY_TIP_COUNT, tipCount);
        Singleton<EventManager>.Instance.PushEvent(UConst.Event_Update_Tip_Count, null);
    }

    /// <summary>
    /// Same save-and-notify pattern as UseTip.
    /// </summary>
    public void AddTipCount(int addCount)
    {
        tipCount += addCount;
        PlayerPrefs.SetInt(KEY_TIP_COUNT, tipCount);
        Singleton<EventManager>.Instance.PushEvent(UConst.Event_Update_Tip_Count, null);
    }

    void InitCoinCount()
    {
        coinCount = PlayerPrefs.GetInt(KEY_COIN_COUNT, DEFAUT_COIN_COUNT);
    }

    /// <summary>
    /// Spends only when the balance covers the cost. With 20 coins and a cost of 50 it returns
    /// false, leaves the balance at 20 and shows the localized "coin_noenough" tip.
    /// </summary>
    public bool UseCoin(int count)
    {
        if (coinCount >= count)
        {
            coinCount -= count;
            PlayerPrefs.SetInt(KEY_COIN_COUNT, coinCount);
            Singleton<EventManager>.Instance.PushEvent(UConst.Event_Update_Coin_Count, null);
            return true;
        }
        else
        {
            Singleton<UIManager>.Instance.GetPanel<MessageTipUI>(UConst.MessageTipUI_PrefabName).ShowTip(Singleton<Localization>.Instance.GetString("coin_noenough"), 2f);
            return false;
        }
    }

    /// <summary>
    /// Saves first, then shows a tip formatted with the added amount, then notifies listeners.
    /// </summary>
    public void AddCoin(int count)
    {
        coinCount += count;
        PlayerPrefs.SetInt(KEY_COIN_COUNT, coinCount);
        Singleton<UIManager>.Instance.GetPanel<MessageTipUI>(UConst.MessageTipUI_PrefabName).ShowTip(Singleton<Localization>.Instance.GetFormatString("add_coin_tip", count), 2f);
        Singleton<EventManager>.Instance.PushEvent(UConst.Event_Update_Coin_Count, null);
    }

    /// <summary>
    /// With force, any id is stored, even a lower one (ResetGame passes 1), and the call returns
    /// false. Without force, the value only rises, and true means it was raised. Every stored
    /// change is also reported through UmengSDK.PlayerLevel.
    /// </summary>
    public bool SetMaxLevel(int levelId, bool force = false)
    {
        if (force)
        {
            curMaxLevelId = levelId;
            PlayerPrefs.SetInt(KEY_CUR_GAME_LEVEL, curMaxLevelId);
            Singleton<UmengSDK>.Instance.PlayerLevel(curMaxLevelId);
            return false;
        }
        else
        {
            if (levelId > curMaxLevelId)
            {
                curMaxLevelId = levelId;
                PlayerPrefs.SetInt(KEY_CUR_GAME_LEVEL, curMaxLevelId);
                Singleton<UmengSDK>.Instance.PlayerLevel(curMaxLevelId);
                return true;
            }
            return false;
        }

    }

    /// <summary>
    /// levelId is one-based. Unit hand, result flags and the previous level are reset first. If the
    /// id has no data, the method returns there, so the callback is not called and no level is left
    /// loaded.
    /// </summary>
    public void LoadLevel(int levelId, LoadLevelCallBack callBack)
    {
        unitHand.HideAll();
        // 初始化加载进度
        gameResult = false;
        getGift = false;
        // 释放当前关卡资源
        ReleaseCurLevel();

        // Level id 1 maps to list index 0.
        LevelData levelData = GetLevelData(levelId - 1);
        if (levelData == null)
            return;

        SetCurUnit(levelData.ctrlType);

        //读取关卡预设prefeb 
        GameObject gameLevel = Resources.Load("LevelSP/" + levelData.levelName) as GameObject;
        gameLevel.transform.localPosition = Vector3.zero;
        curGameLevel = Instantiate(gameLevel).GetComponent<GameLevel>();

        curGameLevel.gameObject.SetActive(true);

        curUnit.gameObject.SetActive(true);

        //设置关卡位置
        curUnit.transform.position = curGameLevel.GetStartPos();
        // The animation child sits higher for the dad unit (0.95) than for the son (0.7).
        if (levelData.ctrlType == ECtrlType.Dad)
        {
            curUnitAnimation.transform.localPosition = new Vector3(0f, 0.95f, 0f);
        }
        else if (levelData.ctrlType == ECtrlType.Son)
        {
            curUnitAnimation.transform.localPosition = new Vector3(0f, 0.7f, 0f);
        }

        curUnit.CanControl = true;

        curLevelId = levelId;
        curLevelPrefabName = levelData.levelName;

        Singleton<UmengSDK>.Instance.StartLevel(curLevelId.ToString());

        // Runs after the level exists and the unit is placed; LevelItem uses it to open the play
        // panel.
        if (callBack != null)
        {
            callBack();
        }

        // The banner is hidden during play, and an interstitial is preloaded for the next result
        // screen.
        HideBanner();
        LoadInterstitial();

    }

    /// <summary>
    /// CancelInvoke drops a ShowResultPanel still pending from GameOver, so the result screen
    /// cannot appear over the restarted level.
    /// </summary>
    public void ResetCurLevel()
    {
        CancelInvoke();
        LoadLevel(curLevelId, null);
        gameState = EGameState.Game;
        Singleton<GameCtrl>.Instance.playPanel.Show();
    }

    /// <summary>
    /// The unit is unparented before the level object is destroyed, because Destroy also removes
    /// children and the unit is reused across levels.
    /// </summary>
    public void ReleaseCurLevel()
    {
        // curUnit is null until the first LoadLevel has picked a unit.
        if (curUnit != null)
        {
            curUnit.gameObject.SetActive(false);
            curUnit.transform.parent = null;
        }
        if (curGameLevel != null)
        {
            curGameLevel.Release();
            Destroy(curGameLevel.gameObject);
            curGameLevel = null;
        }
    }

    public void ShowStartPanel()
    {
        levelPanel.Hide();
        resultPanel.Hide();
        playPanel.Hide();
        startPanel.Show();
        gameState = EGameState.Menu;
    }

    /// <summary>
    /// Also reached through GameOver's Invoke by name. It needs curGameLevel and curUnit to be set,
    /// since both are deactivated here.
    /// </summary>
    public void ShowResultPanel()
    {
        resultPanel.ShowResult(gameResult);
        levelPanel.Hide();
        playPanel.Hide();
        gameState = EGameState.Menu;
        curGameLevel.gameObject.SetActive(false);
        resultPanelBg.gameObject.SetActive(true);
        curUnit.gameObject.SetActive(false);

        ShowBanner();
        ShowInterstitial();
    }

    public void ShowLevelPanel()
    {
        startPanel.Hide();
        resultPanel.Hide();
        playPanel.Hide();
        levelPanel.Show();
        gameState = EGameState.Menu;
    }

    public void ShowPlayPanel()
    {
        startPanel.Hide();
        levelPanel.Hide();
        resultPanel.Hide();
        gameState = EGameState.Game;
        playPanel.Show();
    }

    public void ShowInfoPanel()
    {
        infoPanel.Show();
    }

    /// <summary>
    /// Only the show flag is used; the other parameters are ignored.
    /// </summary>
    public void ShowUIBG(bool show, EUIAnimationState state, Vector3 maTongPos, Vector3 unitPos)
    {
        uiBG.gameObject.SetActive(show);
    }

    // 重置游戏，仅供开发使用
    public void ResetGame()
    {
        // Relocks everything down to level 1 and zeroes each level's stars. Tips, coins, gifts and
        // fragments are left unchanged.
        SetMaxLevel(1, true);
        for (int i = 0; i < levelDatas.Count; i++)
        {
            PlayerPrefs.SetInt(string.Format(KEY_LEVEL_STAR, levelDatas[i].id), 0);
        }
    }

    /// <summary>
    /// The unit plays its success or failure reaction and the outcome is reported to UmengSDK. The
    /// result panel opens resultAnimationTime (0.5 s) later. Invoke finds ShowResultPanel by its
    /// string name, so renaming that method stops the result screen from opening.
    /// </summary>
    public void GameOver(bool result)
    {
        unitHand.HideAll();
        gameResult = result;

        if (gameResult) {
            curUnit.Success();
            Singleton<UmengSDK>.Instance.FinishLevel(curLevelId.ToString());
        }
        else {
            curUnit.Failed();
            Singleton<UmengSDK>.Instance.FailLevel(curLevelId.ToString());
        }
            
        Invoke("ShowResultPanel", resultAnimationTime);
    }


    /// <summary>
    /// Both units are hidden first, and LoadLevel reactivates the chosen one. A ctrlType that
    /// matches neither branch leaves the previous curUnit in place.
    /// </summary>
    void SetCurUnit(ECtrlType ctrlType)
    {
        sonUnit.gameObject.SetActive(false);
        dadUnit.gameObject.SetActive(false);
        if (ctrlType == ECtrlType.Son)
        {
            curUnit = sonUnit;
            curUnitAnimation = sonAmimation;
        }
        else if (ctrlType == ECtrlType.Dad)
        {
            curUnitAnimation = dadAmimation;
            curUnit = dadUnit;
        }
    }

    public void UnitJump()
    {
        curUnit.Jump();
    }

    public void UnitMove(float speed)
    {
        curUnit.Move(speed);
    }

    /// <summary>
    /// The hand is shown at the current unit's handTsf, so a level must already be loaded.
    /// </summary>
    public void ShowUnitHand(int handType)
    {
        unitHand.ShowHand(curUnit.handTsf, handType);
    }

    /// <summary>
    /// When Gad is enabled, it is tried first, and a Gad video error falls back to Unity Ads.
    /// Without Gad, Unity Ads is used directly.
    /// </summary>
    public void ShowRewardVideo(RewardVideoCallBack callback)
    {
        rewardVideoCallBack = callback;
        if (Singleton<SDKManager>.Instance.Gad)
        {
            Singleton<GadSDK>.Instance.LoadRewardVideoAD((stateAD) =>
            {
                if (stateAD == EGadState.VideoReward)
                {
                    // The callback is cleared after the Gad reward so a repeated reward event does
                    // not call it again.
                    rewardVideoCallBack();
                    rewardVideoCallBack = null;
                }
                else if (stateAD == EGadState.VideoError)
                {
                    ShowUnityVideoAds();
                }
            });
        }
        else
        {
            ShowUnityVideoAds();
        }
    }

    /// <summary>
    /// Does nothing when Unity Ads is disabled or not ready. A skipped ad and a failed ad show the
    /// same tip, and only a finished ad grants the reward.
    /// </summary>
    void ShowUnityVideoAds()
    {
        if (Singleton<SDKManager>.Instance.UnityAds && Singleton<UnityAdsSDK>.Instance.AdsIsReady())
        {
            Singleton<UnityAdsSDK>.Instance.ShowUnityAds((showResult) =>
            {
                if (showResult == UnityEngine.Advertisements.ShowResult.Finished)
                {
                    rewardVideoCallBack();
                }
                else if (showResult == UnityEngine.Advertisements.ShowResult.Skipped)
                {
                    Singleton<UIManager>.Instance.GetPanel<MessageTipUI>(UConst.MessageTipUI_PrefabName).ShowTip("广告播放失败", 2f);
                }
                else if (showResult == UnityEngine.Advertisements.ShowResult.Failed)
                {
                    Singleton<UIManager>.Instance.GetPanel<MessageTipUI>(UConst.MessageTipUI_PrefabName).ShowTip("广告播放失败", 2f);
                }
            });
        }
    }

    /// <summary>
    /// The "defaultBanner" name ties this banner to the one HideBanner removes.
    /// </summary>
    public void ShowBanner()
    {
        if (Singleton<SDKManager>.Instance.Admob)
        {
            Singleton<AdmobSDK>.Instance.ShowBanner(admob.AdSize.BANNER, admob.AdPosition.TOP_CENTER, 0,"defaultBanner");
        }

    }

    public void HideBanner()
    {
        if (Singleton<SDKManager>.Instance.Admob)
        {
            Singleton<AdmobSDK>.Instance.RemoveBanner("defaultBanner");
        }
    }

    /// <summary>
    /// Starting from curNotShowTimes 0, the first call tries to show an ad and sets the counter to
    /// 3. The next three calls count it down to 0 and return false, and the fifth call tries again.
    /// True comes only from AdMob's own result; the Gad path returns false.
    /// </summary>
    public bool ShowInterstitial()
    {
        if (curNotShowTimes > 0)
        {
            curNotShowTimes--;
            return false;
        }
        else
        {
            curNotShowTimes = notShowTimes;
            if (Singleton<SDKManager>.Instance.Admob)
            {
                return Singleton<AdmobSDK>.Instance.ShowInterstitial();
            }
            else if (Singleton<SDKManager>.Instance.Gad)
            {
                Singleton<GadSDK>.Instance.ShowInterstitialADV2();
            }
        }
        return false;
    }

    /// <summary>
    /// Uses the same priority as ShowInterstitial: AdMob when enabled, otherwise Gad.
    /// </summary>
    public void LoadInterstitial()
    {
        if (Singleton<SDKManager>.Instance.Admob)
        {
            Singleton<AdmobSDK>.Instance.LoadInterstitial();

        }
        else if (Singleton<SDKManager>.Instance.Gad)
        {
            Singleton<GadSDK>.Instance.LoadInterstitialADV2();
        }
    }

}
