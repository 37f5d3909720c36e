/*
 * Tip popup for the current level. Show stores the tip text and displays it when the tip is
 * unlocked; otherwise it shows a lock image and a free-tip button. The button plays a Unity Ads
 * video when one is ready. A finished view marks the play panel's tip as unlocked and shows this
 * panel again with the text. A failed or skipped view, or no ready ad, shows a localized message
 * for 2 s.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

using PridaRio;
using UnityEngine.Advertisements;

public class TipUI : BasePanelUI
{

    public Image lockImage;
    public Text tipText;

    public Button freeTipButton;

    public Text freeTipButtonText;



    public Text clickEmptyButtonTtext;

    private bool isGetTip = false;

    string tip = string.Empty;

    public override void Init()
    {
        base.Init();
    }

    public override void BtnEvent()
    {
        base.BtnEvent();

        freeTipButton.onClick.AddListener(() => 
        {
            Singleton<SoundManager>.Instance.PlayAudio("button");

            if (Singleton<UnityAdsSDK>.Instance.AdsIsReady())
            {
                Singleton<UnityAdsSDK>.Instance.ShowUnityAds((ShowResult showResult) =>
                {
                    if (showResult == ShowResult.Finished)
                    {
                        // Setting playPanel.isGetTip makes later tip presses in this level open
                        // already unlocked, until PlayPanel.Show clears it.
                        Singleton<GameCtrl>.Instance.playPanel.isGetTip = true;
                        Show(tip, true);
                    }
                    else if (showResult == ShowResult.Failed)
                    {
                        Singleton<UIManager>.Instance.GetPanel<MessageTipUI>(UConst.MessageTipUI_PrefabName).ShowTip(Singleton<Localization>.Instance.GetString("ads_skip_or_fail"), 2.0f);
                    }
                    else if (showResult == ShowResult.Skipped)
                    {
                        Singleton<UIManager>.Instance.GetPanel<MessageTipUI>(UConst.MessageTipUI_PrefabName).ShowTip(Singleton<Localization>.Instance.GetString("ads_skip_or_fail"), 2.0f);
                    }
                });
            }
            else
            {
                Singleton<UIManager>.Instance.GetPanel<MessageTipUI>(UConst.MessageTipUI_PrefabName).ShowTip(Singleton<Localization>.Instance.GetString("ads_skip_or_fail"), 2.0f);
            }

        });

        // Both button labels are localized once, when the button events are wired.
        clickEmptyButtonTtext.text = Singleton<Localization>.Instance.GetString("click_empty_close");
        freeTipButtonText.text = Singleton<Localization>.Instance.GetString("guide_play_tip");
    }

    public void Show( string _tip, bool getTip)
    {
        base.Show();

        // The tip text is kept so the ad callback can show the same text again after unlocking.
        tip = _tip;

        isGetTip = getTip;

        lockImage.gameObject.SetActive( !isGetTip);
        tipText.gameObject.SetActive(isGetTip);
        freeTipButton.gameObject.SetActive( !isGetTip);

        tipText.text = tip;
    }



    public override void Hide()
    {
        // The button sound plays on every call to Hide, not only on clicks.
        Singleton<SoundManager>.Instance.PlayAudio("button");
        base.Hide();
    }
}
