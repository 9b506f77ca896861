/*
 * Settings panel for sound, localized labels, external links, the store and the way back home.
 * Init builds a reusable tween for the sound switch and sets it to match the stored preference.
 * Btn_SoundClick flips the preference, plays the tween forward for off or backward for on, and
 * blocks clicks until the tween ends. RefreshLanguage reloads this panel's texts only when the
 * stored language has changed, then asks the start window and, if it exists, the common window to
 * refresh theirs.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Window_Setting : WindowBase
{
    public Image m_SoundTrigger;
    public Text m_TitleText;
    public Text m_LanguageTitleText;
    public Text m_LanguageText;
    public Text m_SoundTitleText;
    public Text m_SoundText;
    public RectTransform m_MaskTrans;
    public RectTransform m_LanguageBgTrans;
    public RectTransform m_SoundBtnTrans;
    public GameObject m_HorizontalGo;

    private int m_NowLanguage = -1;
    private Tweener m_SoundTweener;

    public override void Init(WindowName Name)
    {
        base.Init(Name);

        m_MaskTrans.sizeDelta = UIRoot.Instance.m_FullScreenSize;
        
        // The switch slides to anchored X 23 over 0.25 seconds. Forward is the off position and
        // rewinding gives the on position. Both the rewind and the complete callbacks turn the
        // trigger's raycast back on, which Btn_SoundClick turned off.
        m_SoundTweener = m_SoundBtnTrans.DOAnchorPosX(23, 0.25f, false).SetAutoKill(false).OnRewind(() =>
        {
            m_SoundTrigger.raycastTarget = true;
        }).OnComplete(() =>
        {
            m_SoundTrigger.raycastTarget = true;
        }).Pause();

        if (GameDataManager.IsOpenSound)
        {
            m_SoundText.text = "ON";
        }
        else
        {
            m_SoundText.text = "OFF";
            // With sound off, Complete jumps the switch straight to its off position without
            // animating.
            m_SoundTweener.Complete();
        }
    }

    public override void Open()
    {
        base.Open();

        RefreshLanguage();
    }

    public void RefreshLanguage()
    {
        // Skips the work when the language has not changed since the last refresh; m_NowLanguage
        // starts at -1, so the first refresh always runs.
        if (m_NowLanguage == GameDataManager.Language)
        {
            return;
        }

        m_TitleText.SetText(TextID.SettingTitle);
        m_LanguageTitleText.SetText(TextID.LanguageTitle);
        m_SoundTitleText.SetText(TextID.SoundTitle);

        m_LanguageText.SetText(TextID.Language);
        // The background grows to fit the label: a preferred width of 130 gives a width of 180,
        // and the height is kept.
        m_LanguageBgTrans.sizeDelta = new Vector2(m_LanguageText.preferredWidth + 50, m_LanguageBgTrans.sizeDelta.y);

        m_NowLanguage = GameDataManager.Language;

        // The start window is used without a null check, so it must already exist; the common
        // window is checked because it may not.
        WindowManager.Instance.GetWindow<Window_Start>(WindowName.Window_Start).RefreshLanguage();

        Window_Common tCommomWindow = null;

        if ((tCommomWindow = WindowManager.Instance.GetWindow<Window_Common>(WindowName.Window_Common)) != null)
        {
            tCommomWindow.RefreshLanguageText();
        }
    }

    public void Btn_LanguageClick()
    {
    }

    public void Btn_SoundClick()
    {
        // Input stays off until the tween's rewind or complete callback turns it back on, so a
        // second click cannot start during the slide.
        m_SoundTrigger.raycastTarget = false;
        

        if (GameDataManager.IsOpenSound)
        {
            GameDataManager.IsOpenSound = false;
            m_SoundTweener.PlayForward();
            SoundManager.Instance.PauseBGM();
            m_SoundText.text = "OFF";
        }
        else
        {
            GameDataManager.IsOpenSound = true;
            m_SoundTweener.PlayBackwards();
            SoundManager.Instance.PlayBGM();
            m_SoundText.text = "ON";
        }

        SoundManager.Instance.PlayEffect(SoundName.button);
    }

    public void Btn_Like()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        Application.OpenURL(AppConst.LikeUrl);
    }

    public void Btn_MoreGame()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        Application.OpenURL(AppConst.MoreGameUrl);
    }

    public void Btn_Store()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
    }

    public void Btn_Home()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        
        // Goes back to the start screen first and then closes, which runs WindowBase's
        // deactivation.
        GameManager.Instance.BackToStart();

        Close();
    }
}
