/*
 * Modal confirm dialog that shows either one OK button or a Yes/Cancel pair. Each Show method sets
 * the title and content, picks a button layout through OpenCWOk or OpenCWYesNo, which clear any
 * earlier callbacks, and only then installs its own Yes and Cancel actions. Opening replays a
 * slide tween and sets game time scale to 0, and closing sets it back to 1. The buttons close the
 * dialog first and only then run the stored callback.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Window_CW : WindowBase
{
    public Text m_CWTitleText;
    public Text m_CWContent;
    public Text m_CWOKText;
    public Text m_CWYesText;
    public Text m_CWNoText;
    public GameObject m_CWYNGo;
    public GameObject m_CWOkGo;
    public RectTransform m_MaskTrans;
    public RectTransform m_TweenTrans;
    
    private System.Action m_YesCallback;
    private System.Action m_CancelCallback;

    public override void Init(WindowName Name)
    {
        base.Init(Name);

        m_MaskTrans.sizeDelta = UIRoot.Instance.m_FullScreenSize;

        // The tween is built once, kept alive and paused, so each Open can replay it with
        // DORestart; it moves the panel to anchored Y 0 over 0.25 seconds.
        m_TweenTrans.DOAnchorPosY(0, 0.25f, false).SetAutoKill(false).Pause();
    }

    public override void Open()
    {
        base.Open();

        m_TweenTrans.DORestart();

        GameManager.Instance.GameTimeScale(0, false);
    }

    public override void Close()
    {
        base.Close();
        
        GameManager.Instance.GameTimeScale(1, false);
    }

    public void Btn_CWYes()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);

        // Closing before the callback matters: Close sets time scale back to 1, so a window opened
        // by the callback that sets it to 0 again, such as Window_Tips, keeps its setting.
        Close();

        if (m_YesCallback != null)
        {
            m_YesCallback();
        }
    }

    public void Btn_CWCancel()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);

        Close();

        if (m_CancelCallback != null)
        {
            m_CancelCallback();
        }
    }

    void OpenCWOk()
    {
        m_CWOKText.SetText(TextID.BtnYes);

        m_CWOkGo.SetActive(true);
        m_CWYNGo.SetActive(false);

        // Clears both callbacks so actions from the previous dialog cannot fire; every Show method
        // must therefore set its own callbacks after this call.
        m_YesCallback = m_CancelCallback = null;
    }

    void OpenCWYesNo()
    {
        m_CWYesText.SetText(TextID.BtnYes);
        m_CWNoText.SetText(TextID.BtnCancel);

        m_CWOkGo.SetActive(false);
        m_CWYNGo.SetActive(true);

        m_YesCallback = m_CancelCallback = null;
    }

    public void ShowConnectionFailed()
    {
        m_CWTitleText.SetText(TextID.ConnectionFailedTitle);
        m_CWContent.SetText(TextID.ConnectionFailedContent);

        UIRoot.Instance.CloseLoading(false);

        OpenCWOk();
    }

    public void ShowCongratulation(System.Action SelectFinishCallBack)
    {
        m_CWTitleText.SetText(TextID.CongratulationTitle);
        m_CWContent.SetText(TextID.CongratulationContent);

        OpenCWYesNo();

        // Replaces the Yes label that OpenCWYesNo just set, so it has to come after that call.
        m_CWYesText.SetText(TextID.BtnTip);

        m_YesCallback = () =>
        {
            Application.OpenURL(AppConst.LikeUrl);
        };

        m_CancelCallback = () =>
        {
            GameManager.Instance.BackToStart();
        };

        // Combining delegates keeps the order: Cancel runs BackToStart, then SelectFinishCallBack;
        // a null SelectFinishCallBack leaves the delegate unchanged.
        m_CancelCallback += SelectFinishCallBack;

        // Adds the already combined Cancel delegate, so Yes opens the link, then goes back to
        // start, then runs SelectFinishCallBack.
        m_YesCallback += m_CancelCallback;
    }

    public void ShowADConfirm(System.Action CancelCallBack = null)
    {
        m_CWTitleText.SetText(TextID.TrapedTitle);
        m_CWContent.SetText(TextID.AdRewardGold);

        OpenCWYesNo();

        m_YesCallback = () =>
        {
            // The tip only opens once the reward ad calls back that it was watched.
            AdManager.Instance.ShowRewardAd((b) =>
            {
                if (!b)
                {
                    return;
                }
                GameDataManager.IsGetTip = true;

                // The close callback is set after OpenWindow because Window_Tips.Open clears it;
                // when the ad is not watched, CancelCallBack is not run on this path.
                WindowManager.Instance.OpenWindow<Window_Tips>(WindowName.Window_Tips).SetCloseCallBack(CancelCallBack);
            });
        };

        // Cancel and the closing of the tip window both end in the same CancelCallBack.
        m_CancelCallback = CancelCallBack;
    }

    public void ShowAppraiseConfirm(System.Action CancelFinishCallBack = null)
    {
        m_CWTitleText.SetText(TextID.TrapedTitle);
        m_CWContent.SetText(TextID.ApriseContent);

        OpenCWYesNo();

        m_YesCallback = () =>
        {
            Application.OpenURL(AppConst.LikeUrl);

            // Giving a rating also marks the tip as obtained, and then the tip window opens
            // straight away with no ad.
            GameDataManager.IsApprise = GameDataManager.IsGetTip = true;

            WindowManager.Instance.OpenWindow<Window_Tips>(WindowName.Window_Tips);
        };

        m_CancelCallback = CancelFinishCallBack;
    }

    public void ShowAdNotReady(System.Action YesCallBack)
    {
        // This message has no title, so the title text is blanked.
        m_CWTitleText.text = string.Empty;
        m_CWContent.SetText(TextID.AdNotReady);

        OpenCWOk();

        // Set after OpenCWOk, which clears the callbacks; the single OK button goes through
        // Btn_CWYes, so it runs this callback.
        m_YesCallback = YesCallBack;
    }
}
