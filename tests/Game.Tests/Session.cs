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

    /// <summary>A part the mission's prefab holds and no script references: a new child (of the mission, or of parent) carrying T.</summary>
    public T Part<T>(string name, Component parent = null) where T : Component
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent((parent ?? Mission).transform, false);
        return AsPrefabHolds(go.AddComponent<T>());
    }

    /// <summary>A part added by a test, with the arrays it leaves unset stored empty, as a prefab stores them.</summary>
    public static T AsPrefabHolds<T>(T part) where T : Component
    {
        foreach (var f in typeof(T).GetFields())
        {
            if (f.FieldType.IsArray && f.GetValue(part) == null)
            {
                f.SetValue(part, System.Array.CreateInstance(f.FieldType.GetElementType(), 0));
            }
        }
        return part;
    }

    /// <summary>The relay script that a clip on the mission's child calls, wired to the mission as the prefab holds it.</summary>
    public T Relay<T>(string child) where T : Component
    {
        T relay = Mission.transform.Find(child).gameObject.AddComponent<T>();
        foreach (var f in typeof(T).GetFields())
        {
            if (f.FieldType.IsInstanceOfType(Mission))
            {
                f.SetValue(relay, Mission);
            }
        }
        return relay;
    }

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
