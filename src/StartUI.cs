/*
 * Title screen panel. Show places the shared UI background with this screen's positions, shows the
 * banner and writes the version text. The buttons open the level panel, the info panel or the
 * store page. The localized game name is written by a coroutine that BtnEvent starts and that
 * waits one frame first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;



using DG.Tweening;

public class StartUI : BasePanelUI {

    public Text versionText;
    public Button button_start;
    public Button button_info;
    public Button button_rate;
    public Text gameTitle;


    // 马桶和 UiUnit位置
    Vector3 uiUnitPos = new Vector3(-4f, -3.09f, 0f);
    Vector3 toiletPos = new Vector3(5.08f, -2.1f, 0f);
    
    public override void Init()
    {
        base.Init();
    }

    public IEnumerator SetTitle()
    {
        // Yields one frame, then shows the title object and fills it with the localized gamename
        // string.
        yield return null;

        gameTitle.gameObject.SetActive(true);
        gameTitle.text = Singleton<Localization>.Instance.GetString("gamename");
    }

    public override void Show()
    {
        base.Show();

        Singleton<GameCtrl>.Instance.ShowUIBG( true, EUIAnimationState.Move, toiletPos, uiUnitPos);

        Singleton<GameCtrl>.Instance.ShowBanner();

        versionText.text = Singleton<Main>.Instance.showVersion;
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void BtnEvent()
    {
        base.BtnEvent();

        // Start's listeners are cleared before adding, so repeated BtnEvent calls leave a single
        // start handler.
        button_start.onClick.RemoveAllListeners();
        button_start.onClick.AddListener(() =>
        {
            Singleton<SoundManager>.Instance.PlayAudio("button");

            // This panel hides itself and then shows GameCtrl's level panel directly.
            Hide();

            Singleton<GameCtrl>.Instance.levelPanel.Show();
        });

        button_info.onClick.AddListener(() =>
        {
            Singleton<SoundManager>.Instance.PlayAudio("button");
            Singleton<GameCtrl>.Instance.ShowInfoPanel();

            Debug.LogError("button info press");
        });
        button_rate.onClick.AddListener(() =>
        {
            Singleton<SoundManager>.Instance.PlayAudio("button");
            Singleton<Main>.Instance.OpenCurGameOnMarket();
        });


        StartCoroutine(SetTitle());
    }
}
