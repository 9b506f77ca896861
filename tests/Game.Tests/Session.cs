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

    /// <summary>Back from the congratulation to the start screen, progress cleared there, the mission started again.</summary>
    public Session Again(MissionName name) => Do("tap Window_CW Btn_CWCancel", "tap Window_Start DeleteSave").Start(name);

    /// <summary>The tap on a bag slot that selects its item.</summary>
    public static string Pick(string item) => "tap Window_Bag/m_Content/" + item + " Btn_ItemClick";

    public MissionBase Mission => MissionManager.Instance.m_MissionNow;

    /// <summary>The command that gives a mission's prefab the relay its explosion's clip calls.</summary>
    public static string ExplosionRelay(MissionName name) => "part " + name + "/m_explodeObjectAnimator ExplodeAnimationScript";

    /// <summary>The explosion is playing; the end of its clip (bombOver, on the relay its prefab holds) gives the loss.</summary>
    public Session Explode()
    {
        Assert.True(Mission.m_explodeObjectAnimator.GetCurrentAnimatorStateInfo(0).IsName("ExplodeAnimation"));
        return Do("event " + Mission.name + "/m_explodeObjectAnimator bombOver");
    }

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
