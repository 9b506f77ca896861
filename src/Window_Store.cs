/*
 * Store window with localized product titles and a promotion countdown. RefreshLanguage rebuilds
 * the texts only when the language has changed and fills a buy-gold template for each product
 * title after the first. Update counts the promotion down every frame against m_EndTime in
 * unscaled real time and hides the panel when no whole second is left. Init hides the ad-removal
 * product once it has been bought.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Window_Store : WindowBase
{
    public Text m_TitleText;
    public Text m_TimeText;
    public Text m_GoldCount;
    public Text m_BtnAppraiseText;
    public Text m_BtnFreeGoldText;
    public Text[] m_ProductTitleText;
    public Text[] m_ProductPriceText;
    public RectTransform m_MaskTrans;
    public GameObject m_ProductRemoveAd;
    public GameObject m_ProductPromotion;
    public GameObject m_AppraiseGo;

    private int m_NowLanguage = -1;
    private string[] m_ProductIDs;
    private float m_EndTime;

    private void Update()
    {
        if (m_ProductPromotion.activeInHierarchy)
        {
            // realtimeSinceStartup is not affected by time scale, so the countdown keeps running
            // while other windows pause the game; the cast drops the fraction, so 3725.8 seconds
            // become 3725.
            int tSecondsLeft = (int)(m_EndTime - Time.realtimeSinceStartup);

            // The panel hides once no whole second is left.
            if (tSecondsLeft > 0)
            {
                TimeSpan tempTime = new TimeSpan(0, 0, 0, tSecondsLeft);

                // 3725 seconds show as "01:02:05"; the hh part does not include whole days, so
                // 90000 seconds, one day and one hour, show as "01:00:00".
                m_TimeText.text = string.Format("{0:hh\\:mm\\:ss}", tempTime);
            }
            else
            {
                m_ProductPromotion.SetActive(false);
            }
        }
    }

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        m_MaskTrans.sizeDelta = UIRoot.Instance.m_FullScreenSize;
        if (GameDataManager.IsBuyAd)
        {
            m_ProductRemoveAd.SetActive(false);
        }
    }

    public override void Open()
    {
    }

    public void RefreshLanguage()
    {
        // Same cache as in the settings window: the texts are rebuilt only when the stored
        // language differs from the one last applied.
        if (m_NowLanguage == GameDataManager.Language)
        {
            return;
        }

        // The cast to int[] works because ProductName is backed by int.
        int[] tProductValues = (int[])Enum.GetValues(typeof(ProductName));

        // The language key is the numeric text ID as a string, here "204".
        string tText = LanguageManager.Instance.GetText(((int)TextID.BtnBuyGold).ToString());

        m_ProductTitleText[0].SetText(TextID.BtnRemoveAd);

        for (int i = 1; i < m_ProductTitleText.Length; i++)
        {
            // Title i is the buy-gold template with "[num]" replaced by the ProductName value at
            // index i, so for a value of 100 the placeholder becomes "100".
            m_ProductTitleText[i].text = tText.Replace("[num]", tProductValues[i].ToString());
        }

        m_TitleText.SetText(TextID.StoreTitle);
        m_BtnFreeGoldText.SetText(TextID.BtnFreeGold);
        m_BtnAppraiseText.SetText(TextID.BtnAppraise);

        m_NowLanguage = GameDataManager.Language;
    }

    public void RefreshPrice()
    {
        string[] tProductName = Enum.GetNames(typeof(ProductName));
    }

    public void Btn_BuyProduct(int Index)
    {
        SoundManager.Instance.PlayEffect(SoundName.button);

        
    }

    public void Btn_FreeGold()
    {
    }

    public void Btn_Appraise()
    {
       
    }
}
