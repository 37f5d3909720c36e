/*
 * Awake runs Init and then BtnEvent once, and OnDestroy runs OnRealse. Show, Hide and IsShow touch
 * only rootRect, so rootRect must be set first.
 */
using UnityEngine;

// 界面基类: the panel's object stays active; rootRect holds what is shown
public class BasePanelUI : MonoBehaviour
{
    public RectTransform rootRect;

    void Awake()
    {
        Init();
        BtnEvent();
    }

    void OnDestroy()
    {
        OnRealse();
    }

    public virtual void Init()
    {
    }

    public virtual void BtnEvent()
    {
    }

    public virtual void Show()
    {
        rootRect.gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        rootRect.gameObject.SetActive(false);
    }

    public bool IsShow()
    {
        // activeSelf reads true for a shown root even under an inactive parent.
        return rootRect.gameObject.activeSelf;
    }

    public virtual void OnRealse()
    {
    }
}
