using Play;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A player's session from a fresh install: the game booted as the start boots it, driven with
/// the start's commands.
/// </summary>
public class Session
{
    public readonly Player Player = new Player();

    public Session(bool freshInstall = true)
    {
        if (freshInstall)
        {
            EngineLoop.Reset();
            PlayerPrefs.DeleteAll();
        }
        Player.Boot();
    }

    /// <summary>Runs each command line in turn.</summary>
    public Session Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Player.Do(line);
        }
        return this;
    }

    /// <summary>Starts a mission as the start screen does and lets the hint banner pass.</summary>
    public Session Start(MissionName name)
    {
        GameManager.Instance.StartMission(name);
        return Do("wait 2");
    }

    public MissionBase Mission => MissionManager.Instance.m_MissionNow;

    public T Window<T>(WindowName name) where T : WindowBase => WindowManager.Instance.GetWindow<T>(name);

    public bool IsOpen(WindowName name)
    {
        WindowBase window = Window<WindowBase>(name);
        return window != null && window.gameObject.activeInHierarchy;
    }

    /// <summary>The win: the next mission saved as open and the congratulation dialog shown.</summary>
    public void AssertWon(MissionName name)
    {
        Assert.Equal(System.Math.Min((int)name + 1, 19), GameDataManager.LastMission);
        Assert.True(IsOpen(WindowName.Window_CW));
        Assert.Equal(LanguageManager.Instance.GetText(((int)TextID.CongratulationTitle).ToString()),
            Window<Window_CW>(WindowName.Window_CW).m_CWTitleText.text);
    }

    /// <summary>The loss: the failure panel shown, nothing unlocked.</summary>
    public void AssertLost(MissionName name)
    {
        Assert.True(IsOpen(WindowName.Window_Common));
        Assert.Equal(GameState.GameFailure, Mission.gameState);
        Assert.True(GameDataManager.LastMission <= (int)name);
    }

    /// <summary>No script threw while the engine ran it.</summary>
    public void AssertNoErrors()
    {
        Assert.Empty(EngineLoop.Exceptions);
    }
}
