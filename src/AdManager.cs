using UnityEngine;

/// <summary>
/// Stand-in for the ad networks (AdMob, Unity Ads, Vungle): none of them is in this build, so no
/// ad is ever shown. It keeps the state the game asks for (banner and clue ad shown or hidden), and
/// a reward ad is never ready unless a test calls SetRewardAdReady(true).
/// </summary>
public class AdManager : MonoBehaviour
{
    public static AdManager Instance;

    public bool m_IsBannerShow;
    public bool m_IsClueShow;

    private bool m_RewardAdReady;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows the banner (not once the ads are bought off); isTop puts it at the top of the screen.
    /// </summary>
    public void ShowBannerAd(bool isTop)
    {
        m_IsBannerShow = !GameDataManager.IsBuyAd;
    }

    public void HideBannerAd()
    {
        m_IsBannerShow = false;
    }

    /// <summary>
    /// Shows the rectangle banner of the pause window (not once the ads are bought off).
    /// </summary>
    public void ShowClueAd(bool isTop)
    {
        m_IsClueShow = !GameDataManager.IsBuyAd;
    }

    public void HideClueAd()
    {
        m_IsClueShow = false;
    }

    /// <summary>
    /// Tests only: whether a reward ad counts as loaded. No ad network here ever loads one.
    /// </summary>
    public void SetRewardAdReady(bool ready)
    {
        m_RewardAdReady = ready;
    }

    /// <summary>
    /// Plays a reward ad and calls back with true when it was watched; with no ad ready the
    /// "ad not ready" dialog shows instead and there is no call back.
    /// </summary>
    public void ShowRewardAd(System.Action<bool> callBack)
    {
        if (m_RewardAdReady)
        {
            if (callBack != null)
            {
                callBack(true);
            }
        }
        else
        {
            WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowAdNotReady(null);
        }
    }
}
