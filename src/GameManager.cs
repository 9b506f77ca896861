using UnityEngine;

/// <summary>
/// The boot scene's one object: adds the managers and the UI root, opens the start screen, and
/// starts and ends the missions.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);

        gameObject.AddComponent<AssetBundleManager>();
        gameObject.AddComponent<LanguageManager>();
        gameObject.AddComponent<SoundManager>();
        gameObject.AddComponent<AdManager>();
        gameObject.AddComponent<CoroutineManager>();
        gameObject.AddComponent<WindowManager>();
        gameObject.AddComponent<MissionManager>();

        // The on-screen log, turned on from the start screen.
        GameObject tDebug = new GameObject("Debug");
        tDebug.AddComponent<LogToScreen>();
        DontDestroyOnLoad(tDebug);

        GameObject tUIRoot = Instantiate(AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, "UIRoot"));
        tUIRoot.name = "UIRoot";
        tUIRoot.SetActive(true);
        DontDestroyOnLoad(tUIRoot);
    }

    void Start()
    {
        WindowManager.Instance.OpenWindow<Window_Start>(WindowName.Window_Start);
    }

    /// <summary>
    /// Ends the running mission, if any, and starts the named one with an empty bag.
    /// </summary>
    public void StartMission(MissionName name)
    {
        MissionManager.Instance.CloseAllPop();
        DestroyMission();

        CloseWindow(WindowName.Window_Start);
        CloseWindow(WindowName.Window_Common);
        // Window_Bag.Open empties the bag.
        WindowManager.Instance.OpenWindow<Window_Bag>(WindowName.Window_Bag);

        GameObject tPrefab = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, name.ToString());
        GameObject tGo = Instantiate(tPrefab, UIRoot.Instance.transform);
        tGo.name = name.ToString();
        tGo.SetActive(true);
        MissionBase tMission = tGo.GetComponent<MissionBase>();
        tMission.Init(name);

        MissionManager.Instance.m_MissionNow = tMission;
        UIRoot.Instance.isMissionBegin = true;
        AdManager.Instance.ShowBannerAd(false);
        UIRoot.Instance.RefreshPanelBtns();

        WindowManager.Instance.OpenWindow<Window_Hint>(WindowName.Window_Hint).runTextAnimation(name);
    }

    /// <summary>
    /// Ends the running mission and every window over it, and shows the start screen.
    /// </summary>
    public void BackToStart()
    {
        MissionManager.Instance.CloseAllPop();
        DestroyMission();
        UIRoot.Instance.isMissionBegin = false;

        CloseWindow(WindowName.Window_Bag);
        CloseWindow(WindowName.Window_Common);
        CloseWindow(WindowName.Window_CW);
        CloseWindow(WindowName.Window_Tips);
        CloseWindow(WindowName.Window_Pause);
        CloseWindow(WindowName.Window_Hint);
        CloseWindow(WindowName.Window_Chat);
        CloseWindow(WindowName.Window_BackUI);

        UIRoot.Instance.HidePanelBtns();
        AdManager.Instance.HideBannerAd();
        Time.timeScale = 1;

        WindowManager.Instance.OpenWindow<Window_Start>(WindowName.Window_Start);
    }

    /// <summary>
    /// Sets the game speed (0 stops it); withSound pauses the background music with it and plays
    /// it again after.
    /// </summary>
    public void GameTimeScale(float scale, bool withSound)
    {
        Time.timeScale = scale;
        if (withSound)
        {
            if (scale == 0)
            {
                SoundManager.Instance.PauseBGM();
            }
            else
            {
                SoundManager.Instance.PlayBGM();
            }
        }
    }

    void DestroyMission()
    {
        MissionBase tMission = MissionManager.Instance.m_MissionNow;
        if (tMission != null)
        {
            // Switched off at once: the destroy itself waits for the end of the frame, and the next
            // mission may carry the same name.
            tMission.gameObject.SetActive(false);
            Destroy(tMission.gameObject);
        }
        MissionManager.Instance.m_MissionNow = null;
    }

    void CloseWindow(WindowName name)
    {
        WindowBase tWindow = WindowManager.Instance.GetWindow<WindowBase>(name);
        if (tWindow != null && tWindow.gameObject.activeSelf)
        {
            tWindow.Close();
        }
    }
}
