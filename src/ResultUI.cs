/*
 * Shows the end-of-level result. On a win, ShowResult takes the star count from the play panel,
 * saves it for the current level and unlocks the next id. It then offers Next, or offers only
 * Story when GetLevelData returns null for the current id. On a loss it shows zero stars and
 * offers Restart. Both paths set the localized result text. Outside the GooglePlay channel they
 * also fill a SelviLinGameItem with random data from Main, then call base.Show. Stars appear one
 * after another through coroutines that scale them with DOTween.
 */
using DG.Tweening;
using PridaRio;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ResultUI : BasePanelUI
{
    // 0 下一关 1 回主菜单 2 再玩一次 3 查看故事
    public Button buttonNext;
    public Button buttonMain;
    public Button buttonRestart;
    public Button buttonStory;

    public Text resultText;

    public Image[] starts;
    public SelviLinGameItem selvilinGameItem;

    public override void Init()
    {
        base.Init();
    }

    public void ShowResult(bool result)
    {
        buttonMain.gameObject.SetActive(true);
        if (result == true)
        {
            int star = Singleton<GameCtrl>.Instance.playPanel.GetStar();
            SetStar(star);

            Singleton<GameCtrl>.Instance.SetLevelStar( Singleton<GameCtrl>.Instance.CurLevelId, star );
            // The next id is CurLevelId + 1. The second argument is passed as false.
            Singleton<GameCtrl>.Instance.SetMaxLevel( ( Singleton<GameCtrl>.Instance.CurLevelId + 1 ), false );
            if (Singleton<GameCtrl>.Instance.GetLevelData(Singleton<GameCtrl>.Instance.CurLevelId) != null)
            {
                buttonNext.gameObject.SetActive( true );
                buttonStory.gameObject.SetActive( false );
            }
            else
            {
                buttonNext.gameObject.SetActive( false );
                // On this branch Main is hidden as well, leaving Story as the only button.
                buttonMain .gameObject.SetActive( false );
                buttonStory.gameObject.SetActive( true );

            }


            buttonRestart.gameObject.SetActive(false);

            resultText.text = Singleton<Localization>.Instance.GetString("success");
        }
        else
        {
            buttonNext.gameObject.SetActive(false);
            buttonStory.gameObject.SetActive(false);
            buttonRestart.gameObject.SetActive(true);

            SetStar(0);
            resultText.text = Singleton<Localization>.Instance.GetString("failure");
        }

        if (Singleton<Main>.Instance.channelType == EChannelType.GooglePlay) 
        {
            selvilinGameItem.gameObject.SetActive(false);
        }
        else
        {
            selvilinGameItem.gameObject.SetActive(true);
            selvilinGameItem.Init(Singleton<Main>.Instance.GetRandomSelviLinGameData());
        }

        base.Show();
    }

    public override void BtnEvent()
    {
        base.BtnEvent();
        buttonMain.onClick.AddListener(() =>
        {

            Singleton<SoundManager>.Instance.PlayAudio("button");
            // The current level is released before the level list is shown.
            Singleton<GameCtrl>.Instance.ReleaseCurLevel();

            Singleton<GameCtrl>.Instance.ShowLevelPanel();
        });

        buttonNext.onClick.AddListener(() => {
            Singleton<SoundManager>.Instance.PlayAudio("button");
            // Next loads the following level. When loading calls back, the play panel's restart
            // count is zeroed and the play panel is shown.
            Singleton<GameCtrl>.Instance.LoadLevel(Singleton<GameCtrl>.Instance.CurLevelId + 1, () =>
            {

                Singleton<GameCtrl>.Instance.playPanel.replayCount = 0;
                Singleton<GameCtrl>.Instance.ShowPlayPanel();
            });
        });

        buttonRestart.onClick.AddListener(() => {
            Singleton<SoundManager>.Instance.PlayAudio("button");
            // Restart resets the level in place and hides only this panel; Hide also hides the
            // result background.
            Singleton<GameCtrl>.Instance.ResetCurLevel();
            Hide();
        });

        buttonStory.onClick.AddListener(() =>
        {
            Singleton<SoundManager>.Instance.PlayAudio("button");
            Singleton<GameCtrl>.Instance.ReleaseCurLevel();
            Singleton<GameCtrl>.Instance.storyUI.Show();
            Hide();
        });
    }


    /// <summary>
    /// Every star is first scaled to zero. The first starCount stars are activated and scheduled at
    /// i*0.5 s, so 3 stars appear at 0, 0.5 and 1 s, each scaling to 1 over 0.2 s with a sound. The
    /// remaining stars are deactivated.
    /// </summary>
    private void SetStar(int starCount)
    {
        int maxStart = starts.Length;

        float delayTime = 0f;

        for (int i = 0; i < maxStart; i++)
        {
            starts[i].transform.localScale = Vector3.zero;

            if (i < starCount)
            {
                starts[i].transform.gameObject.SetActive(true);

                StartCoroutine(ShowStar(starts[i].transform, i * 0.5f));

                delayTime += i * 0.5f;
            }
            else
            {
                starts[i].transform.gameObject.SetActive(false);
            }
        }
    }

    IEnumerator ShowStar(Transform starTsf, float delayTime)
    {
        // Each star runs as its own coroutine on this panel. If the panel is deactivated during
        // the wait, Unity stops the coroutine and that star stays at scale zero.
        yield return new WaitForSeconds(delayTime);
        Singleton<SoundManager>.Instance.PlayAudio("Star");
        starTsf.DOScale(1f,0.2f);
    }

    public override void Hide()
    {
        base.Hide();

        // Hiding this panel also deactivates GameCtrl's result background object.
        Singleton<GameCtrl>.Instance.resultPanelBg.gameObject.SetActive(false);
    }


    public override void OnRealse()
    {
        base.OnRealse();
    }
}
