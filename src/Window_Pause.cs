/*
 * Pause window that sets game time scale to 0 while it is open. Opening hides the banner and shows
 * the clue ad; closing hides the clue ad, shows the banner again only while a mission is running,
 * and puts time scale back to 1.
 */
using DG.Tweening;
using UnityEngine;

public class Window_Pause : WindowBase
{
    public RectTransform m_BgTrans;

    private bool m_PreShowBanner;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        
    }

    public override void Open()
    {
        base.Open();

        AdManager.Instance.HideBannerAd();
        AdManager.Instance.ShowClueAd(false);

        GameManager.Instance.GameTimeScale(0, true);
    }
    
    public override void Close()
    {
        base.Close();

        AdManager.Instance.HideClueAd();

        if (UIRoot.Instance.isMissionBegin)
        {
            AdManager.Instance.ShowBannerAd(false);
        }

        m_PreShowBanner = false;

        GameManager.Instance.GameTimeScale(1, true);
    }
}
