using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The failure panel: retry the mission or go back to the start screen.
/// </summary>
public class Window_Common : WindowBase
{
    public Text m_BtnRestryText;
    public Text m_BtnBackToStartText;
    public RectTransform m_MaskTrans;

    public override void Init(WindowName Name)
    {
        base.Init(Name);

        m_MaskTrans.sizeDelta = UIRoot.Instance.m_FullScreenSize;

        RefreshLanguageText();
    }

    public void RefreshLanguageText()
    {
        m_BtnRestryText.SetText(TextID.BtnRestry);
        m_BtnBackToStartText.SetText(TextID.BtnBackToStart);
    }

    public void Btn_Restry()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // StartMission closes this panel.
        GameManager.Instance.StartMission(MissionManager.Instance.m_MissionNow.m_MissionName);
    }

    public void Btn_BackToStart()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        GameManager.Instance.BackToStart();
    }
}
