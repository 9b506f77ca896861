/*
 * Tip image window for the current mission. Open loads that mission's tip sprite from the textures
 * bundle, sets the aspect ratio from it, clears any old close callback and sets game time scale to
 * 0. Close runs the callback set by SetCloseCallBack once, then hides the window and puts time
 * scale back to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class Window_Tips : WindowBase
{
    public Image m_TipImage;
    public AspectRatioFitter m_TipRatio;
    public RectTransform m_TipContentTrans;
    public RectTransform m_BgTrans;

    private System.Action m_CloseCallBack;

    public override void Init(WindowName Name)
    {
        base.Init(Name);

        m_BgTrans.sizeDelta = UIRoot.Instance.m_FullScreenSize;
    }

    public override void Open()
    {
        base.Open();

        // Puts the content back at anchored Y 0 on every open, keeping its X.
        m_TipContentTrans.anchoredPosition = new Vector2(m_TipContentTrans.anchoredPosition.x, 0);

        // The asset name is "Tip" plus the mission index, so Mission3 loads "Tip2"; a mission must
        // be running, because m_MissionNow is used without a check.
        Sprite tSprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, "Tip" + (int)MissionManager.Instance.m_MissionNow.m_MissionName);

        // The aspect ratio is width over height: an 800 by 400 sprite gives 2.
        m_TipRatio.aspectRatio = tSprite.textureRect.width / tSprite.textureRect.height;

        m_TipImage.sprite = tSprite;

        // Cleared on every open, so a caller has to call SetCloseCallBack after OpenWindow, as
        // Window_CW does.
        m_CloseCallBack = null;

        GameManager.Instance.GameTimeScale(0, false);
    }

    public void SetCloseCallBack(System.Action CloseCallBack)
    {
        m_CloseCallBack = CloseCallBack;
    }

    public override void Close()
    {
        if (m_CloseCallBack != null)
        {
            m_CloseCallBack();
            // Cleared after it runs so that a later Close does not run it a second time.
            m_CloseCallBack = null;
        }

        base.Close();

        GameManager.Instance.GameTimeScale(1, false);
    }
}
