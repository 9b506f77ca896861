/*
 * Drives the start screen and the windows shown over a mission through a Session, which takes
 * scripted steps such as "tap WINDOW METHOD ARG" and "wait SECONDS". After each step the tests
 * check window state, sound, ads, time scale and saved progress against what that step should
 * produce. The static helpers read state from the open start window: StartWindow fetches it, Locks
 * turns its lock images into a string of "L" and "o", and BgmPlaying reads the background music
 * source. GameDataManager values are static, so several tests start a new Session partway through,
 * some of them not a fresh install, to read back what was saved. Most tests end with
 * AssertNoErrors.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The start screen, its menus and the windows over a mission, and the rules they rest on: the
/// lock icons from LastMission and the settings saved across a restart.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Looks the window up again on every call rather than keeping it, so after a new Session it
    /// returns that session's start window.
    /// </summary>
    static Window_Start StartWindow(Session s) => s.Window<Window_Start>(WindowName.Window_Start);

    /// <summary>
    /// True while the sound manager's background music source plays; muting, pausing and restarting
    /// are checked through it.
    /// </summary>
    static bool BgmPlaying => SoundManager.Instance.m_BGMSource.isPlaying;

    /// <summary>Lock icons shown, index by index.</summary>
    static string Locks(Session s) =>
        string.Concat(System.Array.ConvertAll(StartWindow(s).m_lockImage, i => i.gameObject.activeSelf ? "L" : "o"));

    // ---- Start screen ----

    [Fact]
    public void Boot_OpensStartWithMusicAndOnlyMissionOneOpen()
    {
        var s = new Session();
        Assert.True(s.IsOpen(WindowName.Window_Start));
        Assert.True(BgmPlaying);
        // There are 20 lock images, so "o" followed by 19 "L" means only index 0, Mission1, is
        // unlocked on a fresh install.
        Assert.Equal("o" + new string('L', 19), Locks(s));
        s.AssertNoErrors();
    }

    [Fact]
    public void ChooseMission_HighlightThenStart_LockedClears_ShowImage_BtnStart()
    {
        // The first tap on a mission button only highlights it: the button scales to 1.2 and its
        // preview image shows, but no mission starts yet.
        var s = new Session().Do("tap Window_Start OnClickSelectButton 0");
        Window_Start w = StartWindow(s);
        Assert.Equal(1.2f, w.m_bombButton[0].transform.localScale.x);
        Assert.True(w.m_showImage.gameObject.activeSelf);
        Assert.Same(w.m_showSprite[0], w.m_showImage.sprite);
        // Tapping locked button 1 returns button 0 to scale 1 and hides the preview.
        s.Do("tap Window_Start OnClickSelectButton 1");
        Assert.Equal(1f, w.m_bombButton[0].transform.localScale.x);
        Assert.False(w.m_showImage.gameObject.activeSelf);
        // With no mission selected, tapping the preview image starts nothing, so Mission stays
        // null.
        s.Do("tap Window_Start OnClickShowImage");
        Assert.Null(s.Mission);
        // Tapping the same button twice starts its mission and closes the start window.
        s.Do("tap Window_Start OnClickSelectButton 0", "tap Window_Start OnClickSelectButton 0");
        Assert.Equal(MissionName.Mission1, s.Mission.m_MissionName);
        Assert.False(s.IsOpen(WindowName.Window_Start));

        // Tapping the preview image of the selected mission is a second way to start it.
        s = new Session().Do("tap Window_Start OnClickSelectButton 0", "tap Window_Start OnClickShowImage");
        Assert.Equal(MissionName.Mission1, s.Mission.m_MissionName);
        // Btn_Start starts the furthest unlocked mission rather than the selected one: with all 20
        // open, that is Mission20.
        s = new Session().Do("tap Window_Start OpenAllMission", "tap Window_Start Btn_Start");
        Assert.Equal(MissionName.Mission20, s.Mission.m_MissionName);
        s.AssertNoErrors();
    }

    [Fact]
    public void Sound_OnStartScreenAndInSettings()
    {
        // Muting on the start screen clears IsOpenSound, stops the music and shows sprite 1 of the
        // sound icon; sprite 0 is the sound-on icon.
        var s = new Session().Do("tap Window_Start Btn_SoundClick");
        Window_Start w = StartWindow(s);
        Assert.False(GameDataManager.IsOpenSound);
        Assert.False(BgmPlaying);
        Assert.Same(w.m_soundSprite[1], w.m_soundImage.sprite);
        // The clip count is taken before the next taps so the test can show that button clicks
        // play no sound while sound is off.
        int clips = EngineLoop.PlayedClips.Count;
        s.Do("tap Window_Start OnClickSelectButton 0", "tap Window_Start Btn_SettingClick");
        Assert.Equal(clips, EngineLoop.PlayedClips.Count);
        // The start window's sound button still works while settings is open; unmuting restarts
        // the music and puts back sprite 0.
        s.Do("tap Window_Start Btn_SoundClick");
        Assert.True(BgmPlaying);
        Assert.Same(w.m_soundSprite[0], w.m_soundImage.sprite);

        var setting = s.Window<Window_Setting>(WindowName.Window_Setting);
        // Each settings toggle is followed by a 0.5 second wait before the checks. It flips the
        // same IsOpenSound flag as the start screen's button, and its label reads ON or OFF.
        s.Do("tap Window_Setting Btn_SoundClick", "wait 0.5");
        Assert.False(GameDataManager.IsOpenSound);
        Assert.False(BgmPlaying);
        Assert.Equal("OFF", setting.m_SoundText.text);
        s.Do("tap Window_Setting Btn_SoundClick", "wait 0.5");
        Assert.True(GameDataManager.IsOpenSound);
        Assert.True(BgmPlaying);
        Assert.Equal("ON", setting.m_SoundText.text);
        // After two toggles the switch still takes raycasts, so it can be tapped again.
        Assert.True(setting.m_SoundTrigger.raycastTarget);
        s.AssertNoErrors();
    }

    [Fact]
    public void Settings_OpenWithHomeRowHidden_HomeGoesBack()
    {
        // Opened from the start screen, settings hides its horizontal row m_HorizontalGo. Btn_Home
        // closes settings and leaves the start window open.
        var s = new Session().Do("tap Window_Start Btn_SettingClick");
        Assert.True(s.IsOpen(WindowName.Window_Setting));
        Assert.False(s.Window<Window_Setting>(WindowName.Window_Setting).m_HorizontalGo.activeSelf);
        s.Do("tap Window_Setting Btn_Home");
        Assert.False(s.IsOpen(WindowName.Window_Setting));
        Assert.True(s.IsOpen(WindowName.Window_Start));
        s.AssertNoErrors();
    }

    [Fact]
    public void Store_ShowsRemoveAdWhileUnpaid_RemoveAdOpens_ControlsOffOnceBought()
    {
        var s = new Session();
        // On a fresh install with nothing bought, the remove-ad button is interactable and the
        // donate button shows.
        Assert.True(StartWindow(s).m_removeAdButton.interactable && StartWindow(s).m_donateButton.gameObject.activeSelf);
        s.Do("tap Window_Start Btn_Store");
        Assert.True(s.IsOpen(WindowName.Window_Store));
        Assert.True(s.Window<Window_Store>(WindowName.Window_Store).m_ProductRemoveAd.activeSelf);
        // Btn_RemoveAd is tapped on the start window while the store is open, and it opens its own
        // window.
        s.Do("tap Window_Start Btn_RemoveAd");
        Assert.True(s.IsOpen(WindowName.Window_AdRemove));
        s.AssertNoErrors();
        // IsBuyAd is set before a session that is not a fresh install, so the restarted start
        // screen reads it: the remove-ad button is disabled and donate is hidden.
        GameDataManager.IsBuyAd = true;
        s = new Session(freshInstall: false);
        Assert.False(StartWindow(s).m_removeAdButton.interactable || StartWindow(s).m_donateButton.gameObject.activeSelf);
    }

    [Fact]
    public void Links_LikeAndMoreGames()
    {
        // Both links go through EngineLoop, which keeps the last opened URL and logs each open.
        // The count of two "OpenURL: " lines shows that each tap opened exactly one URL.
        var s = new Session().Do("tap Window_Start Btn_Like");
        Assert.Equal(AppConst.LikeUrl, EngineLoop.LastOpenedURL);
        s.Do("tap Window_Start Btn_SettingClick", "tap Window_Setting Btn_MoreGame");
        Assert.Equal(AppConst.MoreGameUrl, EngineLoop.LastOpenedURL);
        Assert.Equal(2, EngineLoop.Log.FindAll(l => l.StartsWith("OpenURL: ")).Count);
        s.AssertNoErrors();
    }

    [Fact]
    public void ProgressTools_OpenAll_DeleteSave_DeleteInfos()
    {
        // OpenAllMission clears all 20 locks; DeleteSave sets LastMission back to -1, which shows
        // as only the first mission open.
        var s = new Session().Do("tap Window_Start OpenAllMission");
        Assert.Equal(new string('o', 20), Locks(s));
        s.Do("tap Window_Start DeleteSave");
        Assert.Equal(-1, GameDataManager.LastMission);
        Assert.Equal("o" + new string('L', 19), Locks(s));
        // Btn_DeleteInfos also resets LastMission to -1 after OpenAllMission, and it turns sound
        // back on after Btn_SoundClick muted it, so it resets the sound setting as well as
        // progress.
        s.Do("tap Window_Start OpenAllMission", "tap Window_Start Btn_SoundClick", "tap Window_Start Btn_DeleteInfos");
        Assert.Equal(-1, GameDataManager.LastMission);
        Assert.True(GameDataManager.IsOpenSound);
        s.AssertNoErrors();
    }

    [Fact]
    public void OnScreenLog_OpenConsoloShowsTheLog()
    {
        // Btn_OpenConsolo turns on drawing in the Debug object's LogToScreen and shows its text,
        // which holds the log including the current language line.
        var s = new Session().Do("tap Window_Start Btn_OpenConsolo");
        LogToScreen log = GameObject.Find("Debug").GetComponent<LogToScreen>();
        Assert.True(log.m_DrawWindow);
        Assert.True(log.m_LogText.gameObject.activeSelf);
        Assert.Contains("m_NowLanguage =0", log.m_LogText.text);
        s.AssertNoErrors();
    }

    // ---- Windows over a mission ----

    [Fact]
    public void Pause_StopsTimeAndSwapsAds_CloseResumes()
    {
        // Pausing right after the start keeps the countdown unchanged through a 3 second wait,
        // stops the music and swaps the banner ad for the clue ad. Closing the pause window sets
        // the time scale back to 1, restarts the music and swaps the ads back.
        var s = new Session().Start(MissionName.Mission1).Do("tap UIRoot Btn_Pause");
        int left = s.Mission.countdownTime;
        s.Do("wait 3");
        Assert.True(s.IsOpen(WindowName.Window_Pause));
        Assert.Equal(left, s.Mission.countdownTime);
        Assert.False(BgmPlaying);
        Assert.False(AdManager.Instance.m_IsBannerShow);
        Assert.True(AdManager.Instance.m_IsClueShow);
        s.Do("tap Window_Pause Btn_CloseWindow");
        Assert.False(s.IsOpen(WindowName.Window_Pause));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(BgmPlaying);
        Assert.True(AdManager.Instance.m_IsBannerShow);
        Assert.False(AdManager.Instance.m_IsClueShow);
        s.AssertNoErrors();
    }

    [Fact]
    public void Tips_Appraise_AdNotReady_ReadyAd()
    {
        // The tip button asks first through Window_CW. Yes opens the like link and then the tips
        // window with Mission3's tip image Tip2, and time stops at scale 0.
        var s = new Session().Start(MissionName.Mission3).Do("tap UIRoot Btn_Tip", "tap Window_CW Btn_CWYes");
        Assert.Equal(AppConst.LikeUrl, EngineLoop.LastOpenedURL);
        var tips = s.Window<Window_Tips>(WindowName.Window_Tips);
        Assert.True(s.IsOpen(WindowName.Window_Tips));
        Assert.Equal("Tip2", tips.m_TipImage.sprite.name);
        Assert.Equal(0f, Time.timeScale);
        // The callback counts closes. After the first close, the tip button reopens tips with no
        // second prompt, and across the two closes the callback runs only once.
        int closed = 0;
        tips.SetCloseCallBack(() => closed++);
        s.Do("tap Window_Tips Btn_CloseWindow", "tap UIRoot Btn_Tip");
        Assert.True(s.IsOpen(WindowName.Window_Tips));
        s.Do("tap Window_Tips Btn_CloseWindow");
        Assert.Equal(1, closed);
        // Closing tips sets the time scale back to 1.
        Assert.Equal(1f, Time.timeScale);

        // Rating declined: the ad is offered, and none is ready here.
        s = new Session().Start(MissionName.Mission3).Do("tap UIRoot Btn_Tip", "tap Window_CW Btn_CWCancel");
        // Cancelling the rating leads to the ad offer. With no reward ad ready, Yes swaps in the
        // not-ready message and the OK row, and the next Btn_CWYes closes the dialog without
        // opening tips.
        var cw = s.Window<Window_CW>(WindowName.Window_CW);
        Assert.Equal("Watch an ad to get the tip?", cw.m_CWContent.text);
        s.Do("tap Window_CW Btn_CWYes");
        Assert.Equal("The ad is not ready yet. Please try again later.", cw.m_CWContent.text);
        Assert.True(cw.m_CWOkGo.activeSelf);
        s.Do("tap Window_CW Btn_CWYes");
        Assert.False(s.IsOpen(WindowName.Window_CW));
        Assert.False(s.IsOpen(WindowName.Window_Tips));

        // Once the reward ad is marked ready, the same path grants the tip: IsGetTip is set and
        // tips open with time stopped.
        AdManager.Instance.SetRewardAdReady(true);
        s.Do("tap UIRoot Btn_Tip", "tap Window_CW Btn_CWCancel", "tap Window_CW Btn_CWYes");
        Assert.True(s.IsOpen(WindowName.Window_Tips));
        Assert.True(GameDataManager.IsGetTip);
        Assert.Equal(0f, Time.timeScale);
        s.AssertNoErrors();
    }

    [Fact]
    public void Dialogs_ConnectionFailedOk_CancelCallbacks()
    {
        var s = new Session().Start(MissionName.Mission1);
        // The network layer (not in this build) reports the failure.
        WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowConnectionFailed();
        // ShowConnectionFailed shows only the OK row and stops time; its OK, Btn_CWYes, closes the
        // dialog and sets time back to 1.
        var cw = s.Window<Window_CW>(WindowName.Window_CW);
        Assert.Equal("Connection failed", cw.m_CWTitleText.text);
        Assert.True(cw.m_CWOkGo.activeSelf);
        Assert.False(cw.m_CWYNGo.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        s.Do("tap Window_CW Btn_CWYes");
        Assert.False(s.IsOpen(WindowName.Window_CW));
        Assert.Equal(1f, Time.timeScale);

        // Cancelling the rating brings up the "Stuck?" ad offer. Cancelling that too closes the
        // dialog, sets neither IsApprise nor IsGetTip, and leaves time running.
        s.Do("tap UIRoot Btn_Tip", "tap Window_CW Btn_CWCancel");
        Assert.True(cw.m_CWYNGo.activeSelf);
        Assert.Equal("Stuck?", cw.m_CWTitleText.text);
        s.Do("tap Window_CW Btn_CWCancel");
        Assert.False(s.IsOpen(WindowName.Window_CW));
        Assert.False(GameDataManager.IsApprise || GameDataManager.IsGetTip);
        Assert.Equal(1f, Time.timeScale);
        s.AssertNoErrors();
    }

    [Fact]
    public void FloatingText_ShowsTheKeysTextThenHides()
    {
        var s = new Session();
        // Starting Mission11 shows its text at the top for a limited time: it is up at 0.5 seconds
        // and gone by 2 seconds in all.
        GameManager.Instance.StartMission(MissionName.Mission11);
        s.Do("wait 0.5");
        Assert.True(UIRoot.Instance.m_TopText.gameObject.activeSelf);
        Assert.Equal("We want a parade!", UIRoot.Instance.m_TopText.text);
        s.Do("wait 1.5");
        Assert.False(UIRoot.Instance.m_TopText.gameObject.activeSelf);
        s.AssertNoErrors();
    }

    [Fact]
    public void Chat_TapOpensTheParagraphAndSavesIt()
    {
        // The scene holds the chat trigger on one of its objects.
        var s = new Session().Do("part Mission1 ComponentChargeChat Chat", "set Mission1/Chat ComponentChargeChat m_ParagraphId Chat2")
            .Start(MissionName.Mission1);
        // The chat part was given paragraph Chat2 before the mission started. Tapping it opens
        // Window_Chat with that paragraph's text and saves the id under SaveParagraphKey.
        s.Do("tap Mission1/Chat");
        Assert.True(s.IsOpen(WindowName.Window_Chat));
        Assert.Equal("Good job so far. Keep your hands steady and look around for anything useful.",
            s.Window<Window_Chat>(WindowName.Window_Chat).m_ChatText.text);
        Assert.Equal("Chat2", PlayerPrefs.GetString(Window_Chat.SaveParagraphKey));
        s.AssertNoErrors();
    }

    [Fact]
    public void BackWindow_RunActionOpensItAfterTwoSeconds()
    {
        // The scene holds the scissor action image with its sliding bar.
        var s = new Session().Do("part Mission1 ScisorActionImageScript ScisorAction").Start(MissionName.Mission1);
        // The back window opens two seconds after runAction: it is still closed at 1.8 seconds and
        // open at 2.1.
        s.Do("event Mission1/ScisorAction runAction", "wait 1.8");
        Assert.False(s.IsOpen(WindowName.Window_BackUI));
        s.Do("wait 0.3");
        Assert.True(s.IsOpen(WindowName.Window_BackUI));
        Assert.True(s.Window<Window_BackUI>(WindowName.Window_BackUI).m_BackBtnGo.activeSelf);
        s.AssertNoErrors();
    }

    // ---- The rules under them ----

    [Fact]
    public void Locks_FollowLastMission()
    {
        var s = new Session().Start(MissionName.Mission1);
        // Winning Mission1 with the scissors and then cancelling the congratulation dialog raises
        // LastMission to 1. That unlocks index 1, giving two "o" and then 18 "L".
        s.Do("tap Mission1 Btn_GetItem M1Scissor", "tap Window_Bag/m_Content/M1Scissor Btn_ItemClick",
            "tap Mission1/bombPop OpenBombPop", "tap Mission1/bombPop useScissor", "event Mission1/bombPop setSucceed",
            "tap Window_CW Btn_CWCancel");
        Assert.Equal(1, GameDataManager.LastMission);
        Assert.Equal("oo" + new string('L', 18), Locks(s));
        // Btn_Start now starts Mission2, the furthest unlocked mission.
        s.Do("tap Window_Start Btn_Start");
        Assert.Equal(MissionName.Mission2, s.Mission.m_MissionName);
        s.AssertNoErrors();
    }

    [Fact]
    public void SavedSettings_ReadBackAfterRestart()
    {
        // A mute and an unlock made in one session are saved and read back by a session that is
        // not a fresh install: music off, the sound-off sprite, all 20 missions open, and OFF in
        // settings.
        new Session().Do("tap Window_Start Btn_SoundClick", "tap Window_Start OpenAllMission");
        var s = new Session(freshInstall: false);
        Assert.False(BgmPlaying);
        Assert.Same(StartWindow(s).m_soundSprite[1], StartWindow(s).m_soundImage.sprite);
        Assert.Equal(new string('o', 20), Locks(s));
        s.Do("tap Window_Start Btn_SettingClick");
        Assert.Equal("OFF", s.Window<Window_Setting>(WindowName.Window_Setting).m_SoundText.text);
        s.AssertNoErrors();
    }
}
