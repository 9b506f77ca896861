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

    // A finger held on the machine (the start's tap releases at once); the sweep starts a frame later.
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

    // The prefab's scene item, draggable.
    static void Draggable(GameObject go, string itemName) => go.AddComponent<ItemPickUpBase>().itemName = itemName;

    [Fact]
    public void Mission17()
    {
        var s = new Session();
        s.Start(MissionName.Mission17);
        var m = (Mission17)s.Mission;
        Draggable(m.m_compactDiskObject, "compactDisk");
        Draggable(m.m_bombObject, "bombImage");
        s.Do("drag Mission17/m_compactDiskObject 0 0", "event Mission17 UseCompactDiskEndAnimation", "wait 2",
            "tap Mission17 Btn_GetItem M17Comb", "tap Window_Bag/m_Content/M17Comb Btn_ItemClick",
            "tap Mission17 OnClickSadako", "drag Mission17/m_bombObject 0 0", "wait 4.1");
        Won(s, MissionName.Mission17);
        Draggable(((Mission17)s.Mission).m_compactDiskObject, "compactDisk");
        s.Do("drag Mission17/m_compactDiskObject 0 0", "event Mission17 UseCompactDiskEndAnimation", "wait 8.1");
        s.AssertLost(MissionName.Mission17);
        s.AssertNoErrors();
    }

    static void Missiles(Session s, int count)
    {
        s.Do("wait 4.1", "event Mission18 PlaneMissileEndAnimation");
        for (int i = 1; i < count; i++) s.Do("wait 7.6", "event Mission18 PlaneMissileEndAnimation");
    }

    [Fact]
    public void Mission18()
    {
        var s = new Session();
        s.Start(MissionName.Mission18);
        Missiles(s, 2);
        // The prefab's throwable item.
        var item = new GameObject("Item", typeof(RectTransform));
        item.transform.SetParent(s.Mission.transform, false);
        Draggable(item, "item");
        s.Do("tap Mission18 OnClickHouseHaemalStrand", "wait 1.1", "tap Mission18 OnClickHouseHaemalStrand", "wait 0.6",
            "tap Mission18 OnClickPlaneHaemalStrand", "wait 1.1", "tap Mission18 OnClickPlaneHaemalStrand", "wait 2.1",
            "drag Mission18/Item 0 0", "wait 1.1");
        Won(s, MissionName.Mission18);
        Missiles(s, 3);
        s.Do("wait 1.6");
        Explode(s);
        s.AssertLost(MissionName.Mission18);
        s.AssertNoErrors();
    }

    [Fact]
    public void Mission19()
    {
        var s = new Session();
        s.Start(MissionName.Mission19);
        // Two shakes give the branch; thrown in the well, it brings Xian up with his bombs behind him.
        string[] up = { "tap Mission19 TouchTree", "tap Mission19 TouchTree", "tap Mission19 OnClickWellButton", "wait 2.7" };
        s.Do(up).Do("tap Mission19 OnClickXianButton", "wait 4.3");
        Won(s, MissionName.Mission19);
        s.Do(up).Do("tap Mission19 OnClickBomb 0", "wait 1.6");
        s.AssertLost(MissionName.Mission19);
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
        left.OnPointerDown(null); // held, as in Hold
        s.Do("wait 0.5", "tap Mission20 OnClickPowerOff", "wait 1.6");
        Won(s, MissionName.Mission20);
        // The prefab holds the minesweeper and its hit marker hidden until they are used.
        var m = (Mission20)s.Mission;
        m.m_minesweepeObject.SetActive(false);
        m.m_minesweepeImage.gameObject.SetActive(false);
        s.Do("tap Mission20 OnClickMineIconButton", "tap Mission20 OnClickMinesweepe 0", "wait 0.6");
        Explode(s);
        s.AssertLost(MissionName.Mission20);
        s.AssertNoErrors();
    }
}
