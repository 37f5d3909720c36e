/*
 * Steps through story pages one at a time behind a fading mask. Show sets curPage to -1 and calls
 * NextPage, which shows the first page at once. Later calls fade the mask in over 1 s.
 * MaskShowFinish then advances the page, chooses the buttons and fades the mask out over 1 s. On
 * the last page, Next is replaced by Home and Rate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

using DG.Tweening;

public class StoryUI : BasePanelUI
{
    public Transform[] pageTSFs;

    private int curPage;
    private int nextPage;

    public Button nextButton;
    public Button homeButton;
    public Button rateButton;

    public Image maskImage;

    public override void Init()
    {
        base.Init();
    }


    public override void BtnEvent()
    {
        base.BtnEvent();

        nextButton.onClick.AddListener(() =>
        {
            Singleton<SoundManager>.Instance.PlayAudio("button");
            NextPage();
        });

        homeButton.onClick.AddListener(() => {

            Singleton<SoundManager>.Instance.PlayAudio("button");
            
            Singleton<GameCtrl>.Instance.ShowStartPanel();
            Hide();

            });

        rateButton.onClick.AddListener(() => 
        {
            Singleton<Main>.Instance.OpenCurGameOnMarket();
        });
    }

    public override void Show()
    {
        base.Show();

        curPage = -1;
        NextPage();

    }


    private void ShowPage( int pageIndex)
    {
        HideAll();

        // An index past the end only hides every page.
        if (pageIndex < pageTSFs.Length)
            pageTSFs[pageIndex].gameObject.SetActive(true);
    }

    private void HideAll()
    {
        int allCount = pageTSFs.Length;
        for (int i = 0; i < allCount; i++)
        {
            pageTSFs[i].gameObject.SetActive(false);
        }
    }

    private void NextPage()
    {
        // Only the first call, right after Show resets curPage, skips the fade-in and goes
        // straight to MaskShowFinish.
        if (curPage != -1)
        {
            maskImage.gameObject.SetActive(true);
            maskImage.DOFade(1, 1f).OnComplete(MaskShowFinish);
        }
        else
        {
            MaskShowFinish();
        }
    }

    // 遮罩显示之后刷新下一页内容。
    private void MaskShowFinish()
    {
        // Advances only while another page exists, so curPage stays below pageTSFs.Length. With 3
        // pages it goes 0, 1, 2 and then stays at 2.
        if (curPage + 1 < pageTSFs.Length)
        {
            curPage++;

            ShowPage(curPage);
        }

        // With 3 pages this holds once curPage is 2. With no pages, curPage stays -1 and 0 equals
        // 0, so Home and Rate still show.
        if ( curPage + 1 == pageTSFs.Length )
        {
            nextButton.gameObject.SetActive( false);
            homeButton.gameObject.SetActive( true);
            rateButton.gameObject.SetActive( true); 
        }
        else
        {
            nextButton.gameObject.SetActive(true);
            homeButton.gameObject.SetActive(false);
            rateButton.gameObject.SetActive(false);
        }

        maskImage.DOFade(0, 1f).OnComplete(() =>
        {
            maskImage.gameObject.SetActive(false);
        });
    }
}
