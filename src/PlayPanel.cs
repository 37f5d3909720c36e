/*
 * Runs the in-game HUD and its countdown. Show reads the current level's time limit from GameCtrl
 * and resets the timer. It then either shows the first-level guide or starts UpdateTimeBar
 * repeating every 0.05 s, and closing the guide starts that same tick. Each tick drains the time
 * bar and reports a loss once the limit is reached. GetStar turns the elapsed share of the limit
 * into 1 to 3 stars for the result panel. The buttons go home, restart the level (counting
 * restarts), toggle sound, or open the tip panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;


using PridaRio;
using uTools;

public class PlayPanel : BasePanelUI {

    public Sprite spriteAudioOpen;
    public Sprite spriteAudioClose;

    public Button buttonMain;
    public Button buttonReplay;
    public Button buttonAudio;
    public Image buttonAudioImage;
    public Button buttonTip;

    public Text tipCountText;
    public Text levelText;

    public Image timeBar;
    public Image barBg;


    public uTweenColor barBgTweenColor;

    public Text timeText;

    public Transform[] tipObjects;

    public GameObject[] maskObjects;

    public Button closeGuideBtn;

    public ButtonPress leftButtonPress;
    public ButtonPress rightButtonPress;

    private bool isShowGuide = false;

    private int maxAddTimeCount = 5;
    private float totalTime = 0;
    public bool isGetTip = false; // 是否正在提示状态
    private int addTimeCount = 0;
    private float curTime;
    /// <summary>
    /// Tick interval in seconds, and also the amount added to curTime per tick. The countdown
    /// therefore advances by tick count, not by measured time.
    /// </summary>
    private float updateRate = 0.05f;


    public float CurTime
    {
        get{return curTime;}
        set{ curTime = value;}
    }

    private LevelData levelData;


    // 连续刷新
    public int replayCount;

    public override void Init()
    {
        base.Init();
        rootRect.gameObject.SetActive(false);

        Singleton<PridaRio.EventManager>.Instance.Register(UConst.Event_Update_Tip_Count, UpdateTipCountEvent);
    }

    public override void BtnEvent()
    {
        base.BtnEvent();

        buttonMain.onClick.AddListener( ()=>
        {
            Singleton<SoundManager>.Instance.PlayAudio("button");

            // Before the start panel is shown, GameCtrl's own pending Invoke calls are cancelled,
            // and the current level and unit objects are only deactivated, not released.
            Singleton<GameCtrl>.Instance.CancelInvoke();
            Singleton<GameCtrl>.Instance.ShowStartPanel();
            Singleton<GameCtrl>.Instance.curGameLevel.gameObject.SetActive( false);
            Singleton<GameCtrl>.Instance.curUnit.gameObject.SetActive( false);

        });
    
        buttonReplay.onClick.AddListener(() => {
            Singleton<SoundManager>.Instance.PlayAudio("button");
            Singleton<GameCtrl>.Instance.ResetCurLevel();


            replayCount++;
        });

        buttonAudio.onClick.AddListener(() => {
            AudioBtnClick();
        });

        buttonTip.onClick.AddListener(() => {

            TipBtnClick();
        });

        closeGuideBtn.onClick.AddListener(() =>
        {
            Singleton<SoundManager>.Instance.PlayAudio("button");
            ShowGuide(false);
            // When the guide was up, the timer starts only here, because Show skips starting it
            // while isShowGuide is true.
            InvokeRepeating("UpdateTimeBar", 0.1f, updateRate);
        });


        UpdateSoundBtnImage();
    }


    private void UpdateSoundBtnImage()
    {
        if (Singleton<SoundManager>.Instance.SoundOpen == true)
        {
            buttonAudioImage.sprite = spriteAudioOpen;
        }
        else
        {
            buttonAudioImage.sprite = spriteAudioClose;
        }
    }

    public override void Show()
    {
        // Clears any schedule left from an earlier show, so an old UpdateTimeBar repeat does not
        // run alongside the new one.
        CancelInvoke();


        // Level ids of 1 or lower get the guide. ShowGuide also sets GameCtrl's gameState: Menu
        // while the guide is up, Game otherwise.
        if (Singleton<GameCtrl>.Instance.CurLevelId <= 1)
        {

            
            ShowGuide(true);
        }
        else
        {
            ShowGuide(false);
        }
        isGetTip = false;
        addTimeCount = 0;
        Singleton<GameCtrl>.Instance.ShowUIBG( false, EUIAnimationState.Move, Vector3.zero, Vector3.zero);


        curTime = 0;
        ResetTimeBar();

        levelData = Singleton<GameCtrl>.Instance.GetLevelData(Singleton<GameCtrl>.Instance.CurLevelId);
        // totalTime comes from the loaded level object, so GameCtrl's curGameLevel must be set
        // before Show.
        totalTime = Singleton<GameCtrl>.Instance.curGameLevel.levelTime;

        SetLevelText();
        SetTipCountText();

        UpdateSoundBtnImage();

        base.Show();

        if (isShowGuide == false)
        {
            InvokeRepeating("UpdateTimeBar", 0.1f, updateRate);
        }
    }

    /// <summary>
    /// Masks, tip objects and the close button are toggled together. Shown tip objects are moved
    /// under rootRect and made the last sibling, so they draw above the rest of the panel.
    /// </summary>
    private void ShowGuide(bool show)
    {
        isShowGuide = show;

        for (int i = 0; i < maskObjects.Length; i++)
        {
            if (null != maskObjects[i])
            {
                maskObjects[i].SetActive(show);
            }
        }

        for (int i = 0; i < tipObjects.Length; i++)
        {
            if (null != tipObjects[i])
            {
                tipObjects[i].gameObject.SetActive(show);
            }

            // 显示时 设置为最后一个子节点
            if (show == true)
            {
                tipObjects[i].SetParent(rootRect);
                tipObjects[i].SetAsLastSibling();
            }
        }

        closeGuideBtn.gameObject.SetActive(show);


        if (show == true)
        {
            Singleton<GameCtrl>.Instance.gameState = EGameState.Menu;
        }
        else
        {
            Singleton<GameCtrl>.Instance.gameState = EGameState.Game;
        }
    }


    public override void Hide()
    {
        base.Hide();

        // Hiding resets the restart count, clears both held-button flags so their per-frame events
        // stop, and stops the low-time colour tween.
        replayCount = 0;

        leftButtonPress.IsPress = false;
        rightButtonPress.IsPress = false;

        barBgTweenColor.enabled = false;
        barBg.color = Color.white;
    }

    private void SetLevelText()
    {
        levelText.text = "Level " + Singleton<GameCtrl>.Instance.CurLevelId.ToString();
    }

    private void SetTipCountText()
    {
        tipCountText.text = Singleton<GameCtrl>.Instance.TipCount.ToString();
        tipCountText.text = string.Empty;
    }

    private void UpdateTimeBar()
    {
        // Any state other than Game, such as Menu or GameOver, cancels the repeating tick. It
        // restarts only from Show or from the guide close button.
        if( Singleton<GameCtrl>.Instance.gameState != EGameState.Game)
        {
            CancelInvoke();
            return;
        }

        // 提示弹窗显示时 不更新时间
        if (Singleton<GameCtrl>.Instance.tipPanel.IsShow() == true)
        {
            return;
        }

        // For example, with totalTime 30, after 120 ticks curTime is 6, the fill becomes 1 - 6/30
        // = 0.8, and the text reads Time:24.
        curTime += updateRate;

        timeBar.fillAmount = 1 - curTime / totalTime;


        // At the limit, the state becomes GameOver and GameOver(false) reports a loss. The rest of
        // this tick still runs, and the text falls to Time:0.
        if (curTime >= totalTime)
        {
            Singleton<GameCtrl>.Instance.gameState = EGameState.GameOver;
            Singleton<GameCtrl>.Instance.GameOver(false);
            CancelInvoke();
        }

        if (totalTime - curTime > 0)
        {
            // CeilToInt rounds partial seconds up, so 0.3 s left shows Time:1.
            timeText.text = "Time:" + Mathf.CeilToInt(totalTime - curTime).ToString();
        }
        else
        {
            timeText.text = "Time:0";
        }

        // 时间快没的提示
        if (timeBar.fillAmount <= 0.3f)
        {
            // At or below 30% fill the background colour tween runs. Above that, the tween is
            // disabled and the colour is reset to white on every tick.
            TimeLessTip();
        }
        else
        {
            barBgTweenColor.enabled = false;
            barBg.color = Color.white;
        }


    }

    private void ResetTimeBar()
    {
        timeBar.fillAmount = 1;
    }

    private void AudioBtnClick()
    {
        Singleton<SoundManager>.Instance.PlayAudio("button");

        // Sound state is read before toggling: if it is on, music and sound stop; if off, both
        // resume. The icon then follows the new SoundOpen value.
        if (Singleton<SoundManager>.Instance.SoundOpen == true )
        {

            Singleton<SoundManager>.Instance.StopMusic();
            Singleton<SoundManager>.Instance.StopSound();
        }
        else
        {
            Singleton<SoundManager>.Instance.ResumeMusic();
            Singleton<SoundManager>.Instance.ResumeSound();
        }

        UpdateSoundBtnImage();
    }

    private void TipBtnClick()
    {
        Singleton<SoundManager>.Instance.PlayAudio("button");
        // The current level's prefab name is used as the localization key. The localized text goes
        // to the tip panel together with whether this level's tip is already unlocked.
        string localizationKey = Singleton<Localization>.Instance.GetString(Singleton<GameCtrl>.Instance.CurLevelPrefabName);
        Singleton<GameCtrl>.Instance.tipPanel.Show(localizationKey, isGetTip);
    }


    public int GetStar()
    {
        int resultStar = 3;
        // Stars come from the elapsed share of the limit: below 0.4 gives 3, below 0.7 gives 2,
        // anything else gives 1. For example, 15 s of 30 s is 0.5, which gives 2 stars.
        float timeRate = curTime / totalTime;
        if (timeRate < 0.4f)
        {
            resultStar = 3;
        }
        else if( timeRate < 0.7f )
        {
            resultStar = 2;
        }
        else
        {
            resultStar = 1;
        }

        return resultStar;
    }

    public override void OnRealse()
    {
        base.OnRealse();

        // Pairs with the registration in Init, so the tip-count handler stops being called once
        // the panel is released.
        Singleton<PridaRio.EventManager>.Instance.UnRegister(UConst.Event_Update_Tip_Count, UpdateTipCountEvent);
    }


    private void UpdateTipCountEvent(object sender, PridaRio.Event args)
    {
        SetTipCountText();
    }


    private void TimeLessTip()
    {
        barBgTweenColor.enabled = true;
    }

}
