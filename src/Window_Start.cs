/*
 * Start screen handling mission selection, the sound toggle, ad-removal state and external links.
 * Progress comes from GameDataManager.LastMission, which updateLock turns into m_SelectIndex, the
 * highest unlocked mission, and into a lock icon on each later entry. In the selection panel the
 * first click on an unlocked mission enlarges its button and shows a scaled preview, recorded in
 * currIndex. A second click on the same mission, or a click on the preview, starts it. The sound
 * state is stored in GameDataManager and applied by SetSound.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class Window_Start : WindowBase
{
    public Image m_MissionImage;
    public Image m_MissionLock;
    public Text m_MissionName;
    public Text m_RestoreText;
    public Sprite[] m_MissionSprites;
    public RectTransform m_BgTrans;
    public RectTransform m_MaskTrans;
    public RectTransform m_RestoreBgTrans;
    public GameObject m_MissionSelectPanel;
    /// <summary>
    /// Highest unlocked mission index: LastMission when it is set, otherwise 0.
    /// </summary>
    int m_SelectIndex;
    int m_NowLanguage;
    public Image[] m_lockImage;
    /// <summary>
    /// Index of the highlighted mission button, or -1 when none is highlighted.
    /// </summary>
    public int currIndex = -1;
    public Button[] m_bombButton;
    public Sprite[] m_showSprite;
    public Image m_showImage;
    public Image m_soundImage;
    public Sprite[] m_soundSprite;
    public Button m_removeAdButton;
    public Image m_adImage;
    public Sprite[] m_titleSprite;
    public Image m_titleImage;
    public Button m_donateButton;
    public Text m_donateText;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        if (GameDataManager.LastMission != -1)
        {
            m_SelectIndex = GameDataManager.LastMission;
        }
        updateLock();
        updateAdState();
        m_NowLanguage = GameDataManager.Language;
        Debug.Log("m_NowLanguage =" + m_NowLanguage);
        // Language 1 keeps the title sprite set in the scene, language 6 uses sprite 0 and every
        // other language uses sprite 1.
        if (m_NowLanguage == 1)
        {

        }
        else if (m_NowLanguage == 6)
        {
            m_titleImage.sprite = m_titleSprite[0];
        }
        else {
            m_titleImage.sprite = m_titleSprite[1];
        }
        // Resizes the title image to the size of its new sprite.
        m_titleImage.SetNativeSize();
        m_donateText.SetText(TextID.BtnTip);

        SoundManager.Instance.PlayBGM(SoundName.bgm);
        // Runs after PlayBGM, so with sound turned off the music that has just started is paused
        // straight away.
        SetSound(GameDataManager.IsOpenSound);
    }

    public void updateAdState() {
        // These ad and donate controls are switched off once the ad removal is bought (IsBuyAd);
        // until then they keep their scene state.
        if (GameDataManager.IsBuyAd)
        {
            m_removeAdButton.interactable = false;
            m_adImage.gameObject.SetActive(false);
            m_donateButton.gameObject.SetActive(false);
        }
    }

    public override void Open()
    {
        base.Open();
        SoundManager.Instance.StopEffect();
        // Opening runs updateLock again, so the lock icons show any progress made since the screen
        // was last shown.
        updateLock();
    }

    public void RefreshLanguage()
    {
        
    }

    public void DeleteSave() {
        MissionManager.Instance.ClearAll();
        // -1 means no saved progress, so updateLock then falls back to the first mission only.
        GameDataManager.LastMission = -1;
        updateLock();
    }

    public void RefreshMission(int index)
    {
        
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

    public void Btn_SettingClick()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        Window_Setting window = WindowManager.Instance.OpenWindow<Window_Setting>(WindowName.Window_Setting);

        window.m_HorizontalGo.SetActive(false);
    }

    public void Btn_Restore()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
    }

    public void Btn_MissionNext(int value)
    {

    }

    public void Btn_MissionClick()
    {

    }

    public void Btn_DeleteMissionInfo()
    {

        
    }

    public void Btn_OpenMissionPanel() {
        SoundManager.Instance.PlayEffect(SoundName.button);
        m_MissionSelectPanel.SetActive(true);
    }

    public void Btn_CloseMissionPanel()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        m_MissionSelectPanel.SetActive(false);
    }

    public void Btn_DeleteInfos() {
        // Deletes every PlayerPrefs key but leaves the lock display as it is until the next
        // updateLock.
        PlayerPrefs.DeleteAll();
    }

    public void Btn_OpenConsolo()
    {
        // Looks up a scene object named "Debug" by name; nothing happens if it is missing or has
        // no LogToScreen.
        GameObject debugObject = GameObject.Find("Debug");
        if (debugObject != null)
        {
            LogToScreen log = debugObject.GetComponent<LogToScreen>();
            if (log != null)
            {
                log.m_DrawWindow = true;
            }
        }
    }

    /// <summary>
    /// 开始
    /// </summary>
    public void Btn_Start()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // Starts at m_SelectIndex, the furthest unlocked mission.
        GameManager.Instance.StartMission((MissionName)m_SelectIndex);
    }


    /// <summary>
    /// 开始选择
    /// </summary>
    public void Btn_OpenSelect() {
        SoundManager.Instance.PlayEffect(SoundName.button);
        m_MissionSelectPanel.SetActive(true);
        updateLock();
    }


    /// <summary>
    /// 返回 
    /// </summary>
    /// <param name="index"></param>
    public void BackButton(int index)
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        m_MissionSelectPanel.SetActive(false);
        updateLock();
    }

    public void OnClickSelectButton(int index) {
        SoundManager.Instance.PlayEffect(SoundName.button);
        setMissionIndex(index);
    }

    /// <summary>
    /// Locks every entry after the last unlocked one: with LastMission 3, entries 0 to 3 are open
    /// and entries 4 and up show a lock. m_lockImage must have more than m_SelectIndex entries.
    /// </summary>
    void updateLock() {
        if (GameDataManager.LastMission != -1)
        {
            m_SelectIndex = GameDataManager.LastMission;
        }
        else {
            m_SelectIndex = 0;
        }
        
        for (int i = 0; i < m_lockImage.Length; i++)
        {
            if (i > m_SelectIndex)
            {
                m_lockImage[i].gameObject.SetActive(true);
            }
            else
            {
                m_lockImage[i].gameObject.SetActive(false);
            }
        }

        // The loop always unlocks entry m_SelectIndex, so this leaves the preview image hidden.
        m_showImage.gameObject.SetActive(m_lockImage[m_SelectIndex].gameObject.activeSelf);
    }

    public void OpenAllMission()
    {
        // Index 19 unlocks all 20 entries, indices 0 to 19, Mission20 included.
        m_SelectIndex = (int)MissionName.Mission20;
        GameDataManager.LastMission = m_SelectIndex;
        updateLock();
    }

    void setMissionIndex(int index)
    {
        bool isHighlighted = false;
        if (currIndex != -1)
        {
            // The old highlight is always reset to scale 1 before the new click is handled.
            m_bombButton[currIndex].transform.localScale = new Vector3(1, 1, 1);
        }
        // Indices above m_SelectIndex are locked, and clicking one clears the highlight and the
        // preview.
        if (index <= m_SelectIndex)
        {
            
            // A click on a different unlocked mission only highlights it; a repeat click on the
            // highlighted one takes the branch that starts the mission.
            if (currIndex != index)
            {
                for (int i = 0; i < m_bombButton.Length; i++)
                {
                    // Only the clicked index is enlarged to 1.2, and only if its lock icon is
                    // inactive.
                    if (i == index && !m_lockImage[i].gameObject.activeSelf)
                    {
                        m_bombButton[index].transform.localScale = new Vector3(1.2f, 1.2f, 1);
                        isHighlighted = true;
                        break;
                    }
                }

                m_showImage.sprite = m_showSprite[index];
                m_showImage.SetNativeSize();
                // Scales the preview to fit inside a 100 by 100 box while keeping its proportions:
                // a 200 by 50 sprite gives scaleX 0.5 and scaleY 2, the smaller value 0.5 is used,
                // and the result is 100 by 25.
                float scaleX = 100 / m_showImage.rectTransform.sizeDelta.x;
                float scaleY = 100 / m_showImage.rectTransform.sizeDelta.y;
                float scale = scaleX < scaleY ? scaleX : scaleY;
                m_showImage.transform.localScale = new Vector3(scale, scale, 1);
                m_showImage.gameObject.SetActive(isHighlighted);
                if (isHighlighted)
                {
                    // currIndex changes only when a highlight was shown, so a second click starts
                    // only a mission that was actually highlighted.
                    currIndex = index;
                }           
            }
            else if (!m_lockImage[index].gameObject.activeSelf)
            {
                GameManager.Instance.StartMission((MissionName)index);
            }
        }
        else
        {
            if (currIndex != -1)
            {
                m_bombButton[currIndex].transform.localScale = new Vector3(1, 1, 1);
            }
            currIndex = -1;
            m_showImage.gameObject.SetActive(false);
        }
    }

    public void Btn_RemoveAd()
    {
        // Opened through the base window type, so only WindowBase behaviour is expected of the
        // ad-removal window.
        WindowManager.Instance.OpenWindow<WindowBase>(WindowName.Window_AdRemove);
        SoundManager.Instance.PlayEffect(SoundName.button);
    }

    public void HideRemoveAd() {
    }

    public void Btn_SoundClick() {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // The stored preference is flipped first, and SetSound then applies the new value to the
        // icon and the music.
        GameDataManager.IsOpenSound = !GameDataManager.IsOpenSound;
        SetSound(GameDataManager.IsOpenSound);
    }

    public void SetSound(bool isPlay) {
        if (isPlay)
        {
            // Sprite 0 is the on icon and sprite 1 the off icon.
            m_soundImage.sprite = m_soundSprite[0];
            SoundManager.Instance.PlayBGM();
        }
        else
        {
            m_soundImage.sprite = m_soundSprite[1];
            SoundManager.Instance.PauseBGM();
        }
    }

    public void OnClickShowImage() {
        // Does nothing until a mission has been highlighted.
        if (currIndex != -1) {
            GameManager.Instance.StartMission((MissionName)currIndex);
        }
    }
}
