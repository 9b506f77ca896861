using UnityEngine;
using Xunit;

public class Missions16To20Tests
{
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
        var machine = s.Relay<TouchButton>("onMachineImage");
        s.Do("tap Mission16 Btn_GetItem M16GameHammer", Session.Pick("M16GameHammer"));
        Hold(s, machine, 0.4f);
        s.Do(Session.Pick("M9WaterGun"), "tap Mission16 OnClickBomb",
            "event Mission16 WaterGunEndAnimation", "tap Mission16 OnClickBomb", Session.Pick("M16Bomb"));
        return machine;
    }

    [Fact]
    public void Mission16()
    {
        var s = new Session();
        s.Start(MissionName.Mission16);
        Hold(s, ToBomb(s), 0.2f);
        s.Do(Session.Pick("M1Scissor"), "tap Mission16 OnClickWire", "wait 2.1");
        s.AssertWon(MissionName.Mission16);
        s.Again(MissionName.Mission16);
        Hold(s, ToBomb(s), 0.4f);
        s.Explode();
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
            "tap Mission17 Btn_GetItem M17Comb", Session.Pick("M17Comb"),
            "tap Mission17 OnClickSadako", "drag Mission17/m_bombObject 0 0", "wait 4.1");
        s.AssertWon(MissionName.Mission17);
        s.Again(MissionName.Mission17);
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
        s.Part<ItemPickUpBase>("Item").itemName = "item";
        s.Do("tap Mission18 OnClickHouseHaemalStrand", "wait 1.1", "tap Mission18 OnClickHouseHaemalStrand", "wait 0.6",
            "tap Mission18 OnClickPlaneHaemalStrand", "wait 1.1", "tap Mission18 OnClickPlaneHaemalStrand", "wait 2.1",
            "drag Mission18/Item 0 0", "wait 1.1");
        s.AssertWon(MissionName.Mission18);
        s.Again(MissionName.Mission18);
        Missiles(s, 3);
        s.Do("wait 1.6");
        s.Explode();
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
        s.AssertWon(MissionName.Mission19);
        s.Again(MissionName.Mission19);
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
        var left = s.Part<MoveDirectionButton>("Left");
        left.buttonVector = MoveDirectionButton.MoveDirectionVector.left;
        left.OnPointerDown(null); // held, as in Hold
        s.Do("wait 0.5", "tap Mission20 OnClickPowerOff", "wait 1.6");
        s.AssertWon(MissionName.Mission20);
        s.Again(MissionName.Mission20);
        // The prefab holds the minesweeper and its hit marker hidden until they are used.
        var m = (Mission20)s.Mission;
        m.m_minesweepeObject.SetActive(false);
        m.m_minesweepeImage.gameObject.SetActive(false);
        s.Do("tap Mission20 OnClickMineIconButton", "tap Mission20 OnClickMinesweepe 0", "wait 0.6");
        s.Explode();
        s.AssertLost(MissionName.Mission20);
        s.AssertNoErrors();
    }
}
