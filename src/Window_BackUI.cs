using UnityEngine;

/// <summary>
/// The companion window shown after a mission's ending scene, with a back-to-start button.
/// </summary>
public class Window_BackUI : WindowBase
{
    public GameObject m_BackBtnGo;

    public void Open(bool showBack)
    {
        base.Open();

        m_BackBtnGo.SetActive(showBack);
    }

    public void Btn_BackToStart()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        GameManager.Instance.BackToStart();
    }
}
