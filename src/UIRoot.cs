using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The canvas every window and mission is made under, with the in-mission panel buttons (pause and
/// tip), the loading mask and the floating text.
/// </summary>
public class UIRoot : MonoBehaviour
{
    public static UIRoot Instance;

    public Canvas m_Canvas;
    /// <summary>
    /// The in-mission buttons: pause and tip.
    /// </summary>
    public GameObject m_PanelBtns;
    public GameObject m_LoadingGo;
    /// <summary>
    /// The floating text of ShowTop.
    /// </summary>
    public Text m_TopText;
    public float m_TopShowTime = 1.5f;

    /// <summary>
    /// True while a mission is running.
    /// </summary>
    public bool isMissionBegin;

    public Vector2 m_FullScreenSize { get; private set; }

    private int m_TopShowCount;

    void Awake()
    {
        Instance = this;
        m_FullScreenSize = new Vector2(Screen.width, Screen.height);
        m_PanelBtns.SetActive(false);
        m_LoadingGo.SetActive(false);
        m_TopText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the text of key (an item name shows as it is) for a short while.
    /// </summary>
    public void ShowTop(string key)
    {
        m_TopText.text = LanguageManager.Instance.GetText(key);
        m_TopText.gameObject.SetActive(true);
        m_TopText.transform.SetAsLastSibling();
        m_TopShowCount++;
        StartCoroutine(HideTop(m_TopShowCount));
    }

    IEnumerator HideTop(int showCount)
    {
        yield return new WaitForSeconds(m_TopShowTime);
        // A newer text keeps showing for its own full time.
        if (showCount == m_TopShowCount)
        {
            m_TopText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the loading mask, at once or, with delay, half a second later.
    /// </summary>
    public void CloseLoading(bool delay)
    {
        if (delay)
        {
            StartCoroutine(CloseLoadingLater());
        }
        else
        {
            m_LoadingGo.SetActive(false);
        }
    }

    IEnumerator CloseLoadingLater()
    {
        yield return new WaitForSeconds(0.5f);
        m_LoadingGo.SetActive(false);
    }

    public void RefreshPanelBtns()
    {
        m_PanelBtns.SetActive(true);
        m_PanelBtns.transform.SetAsLastSibling();
    }

    public void HidePanelBtns()
    {
        m_PanelBtns.SetActive(false);
    }

    public void Btn_Pause()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        WindowManager.Instance.OpenWindow<Window_Pause>(WindowName.Window_Pause);
    }

    /// <summary>
    /// The tip is free once got; before that it costs a rating (declined: a reward ad instead) or,
    /// after the rating, a reward ad.
    /// </summary>
    public void Btn_Tip()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        if (GameDataManager.IsGetTip)
        {
            WindowManager.Instance.OpenWindow<Window_Tips>(WindowName.Window_Tips);
        }
        else if (!GameDataManager.IsApprise)
        {
            WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowAppraiseConfirm(() =>
            {
                WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowADConfirm();
            });
        }
        else
        {
            WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowADConfirm();
        }
    }
}
