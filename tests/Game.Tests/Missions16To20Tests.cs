using UnityEngine;
using Xunit;

public class Missions16To20Tests
{
    // The explosion is playing; its clip's end (bombOver) gives the loss.
    static void Explode(Session s)
    {
        Animator a = s.Mission.m_explodeObjectAnimator;
        Assert.True(a.GetCurrentAnimatorStateInfo(0).IsName("ExplodeAnimation"));
        // The prefab's explosion carries the ExplodeAnimationScript relay.
        a.gameObject.AddComponent<ExplodeAnimationScript>().mission = s.Mission;
        s.Do("event " + s.Mission.name + "/m_explodeObjectAnimator bombOver");
    }

    // Cancel goes back to the start, where the progress tool relocks so the loss can show nothing unlocked.
    static void Won(Session s, MissionName name)
    {
        s.AssertWon(name);
        s.Do("tap Window_CW Btn_CWCancel", "tap Window_Start DeleteSave");
        s.Start(name);
    }

    // Holds the machine from press to release; the sweep starts on the frame after the press.
    static void Hold(Session s, TouchButton machine, float seconds)
    {
        machine.OnPointerDown(null);
        s.Do("wait " + seconds);
        machine.OnPointerUp(null);
    }

    static TouchButton ToBomb(Session s)
    {
        // The prefab's machine carries the TouchButton that forwards press and release.
        var machine = ((Mission16)s.Mission).onMachineImage.gameObject.AddComponent<TouchButton>();
        machine.mission = s.Mission;
        s.Do("tap Mission16 Btn_GetItem M16GameHammer", "tap Window_Bag/m_Content/M16GameHammer Btn_ItemClick");
        Hold(s, machine, 0.4f);
        s.Do("tap Window_Bag/m_Content/M9WaterGun Btn_ItemClick", "tap Mission16 OnClickBomb",
            "event Mission16 WaterGunEndAnimation", "tap Mission16 OnClickBomb", "tap Window_Bag/m_Content/M16Bomb Btn_ItemClick");
        return machine;
    }

    [Fact]
    public void Mission16()
    {
        var s = new Session();
        s.Start(MissionName.Mission16);
        Hold(s, ToBomb(s), 0.2f);
        s.Do("tap Window_Bag/m_Content/M1Scissor Btn_ItemClick", "tap Mission16 OnClickWire", "wait 2.1");
        Won(s, MissionName.Mission16);
        Hold(s, ToBomb(s), 0.4f);
        Explode(s);
        s.AssertLost(MissionName.Mission16);
        s.AssertNoErrors();
    }

    [Fact]
    public void Mission20()
    {
        var s = new Session();
        s.Start(MissionName.Mission20);
        // The prefab holds the left direction button.
        var left = new GameObject("Left", typeof(RectTransform)).AddComponent<MoveDirectionButton>();
        left.transform.SetParent(s.Mission.transform, false);
        left.buttonVector = MoveDirectionButton.MoveDirectionVector.left;
        left.OnPointerDown(null);
        s.Do("wait 0.5", "tap Mission20 OnClickPowerOff", "wait 1.6");
        Won(s, MissionName.Mission20);
        s.Do("wait 60");
        Explode(s);
        s.AssertLost(MissionName.Mission20);
        s.AssertNoErrors();
    }
}
