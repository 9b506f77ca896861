using Xunit;

public class Missions16To20Tests
{
    // A finger held on the machine; the sweep starts a frame later.
    static void Hold(Session s, float seconds)
    {
        s.Do("press Mission16/onMachineImage", "wait " + seconds, "release Mission16/onMachineImage");
    }

    static void ToBomb(Session s)
    {
        s.Do("tap Mission16 Btn_GetItem M16GameHammer", Session.Pick("M16GameHammer"));
        Hold(s, 0.4f);
        s.Do(Session.Pick("M9WaterGun"), "tap Mission16 OnClickBomb",
            "event Mission16 WaterGunEndAnimation", "tap Mission16 OnClickBomb", Session.Pick("M16Bomb"));
    }

    [Fact]
    public void Mission16()
    {
        // The prefab's machine carries the TouchButton that forwards press and release.
        var s = new Session().Do("part Mission16/onMachineImage TouchButton");
        // The explosion's clip calls through its relay.
        s.Do(Session.ExplosionRelay(MissionName.Mission16));
        s.Start(MissionName.Mission16);
        ToBomb(s);
        Hold(s, 0.2f);
        s.Do(Session.Pick("M1Scissor"), "tap Mission16 OnClickWire", "wait 2.1");
        s.AssertWon(MissionName.Mission16);
        s.Again(MissionName.Mission16);
        ToBomb(s);
        Hold(s, 0.4f);
        s.Explode();
        s.AssertLost(MissionName.Mission16);
        s.AssertNoErrors();
    }

    [Fact]
    public void Mission17()
    {
        // The prefab's scene items, draggable.
        var s = new Session().Do("part Mission17/m_compactDiskObject ItemPickUpBase",
            "set Mission17/m_compactDiskObject ItemPickUpBase itemName compactDisk",
            "part Mission17/m_bombObject ItemPickUpBase", "set Mission17/m_bombObject ItemPickUpBase itemName bombImage");
        s.Start(MissionName.Mission17);
        s.Do("drag Mission17/m_compactDiskObject 0 0", "event Mission17 UseCompactDiskEndAnimation", "wait 2",
            "tap Mission17 Btn_GetItem M17Comb", Session.Pick("M17Comb"),
            "tap Mission17 OnClickSadako", "drag Mission17/m_bombObject 0 0", "wait 4.1");
        s.AssertWon(MissionName.Mission17);
        s.Again(MissionName.Mission17);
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
        // The prefab's throwable item.
        var s = new Session().Do("part Mission18 ItemPickUpBase Item", "set Mission18/Item ItemPickUpBase itemName item");
        // The explosion's clip calls through its relay.
        s.Do(Session.ExplosionRelay(MissionName.Mission18));
        s.Start(MissionName.Mission18);
        Missiles(s, 2);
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
        // The prefab holds the left direction button.
        var s = new Session().Do("part Mission20 MoveDirectionButton Left", "set Mission20/Left MoveDirectionButton buttonVector left");
        // The explosion's clip calls through its relay.
        s.Do(Session.ExplosionRelay(MissionName.Mission20));
        // The prefab holds the minesweeper and its hit marker hidden until they are used.
        s.Do("hide Mission20/m_minesweepeObject", "hide Mission20/m_minesweepeImage");
        s.Start(MissionName.Mission20);
        s.Do("press Mission20/Left", "wait 0.5", "tap Mission20 OnClickPowerOff", "wait 1.6");
        s.AssertWon(MissionName.Mission20);
        s.Again(MissionName.Mission20);
        s.Do("tap Mission20 OnClickMineIconButton", "tap Mission20 OnClickMinesweepe 0", "wait 0.6");
        s.Explode();
        s.AssertLost(MissionName.Mission20);
        s.AssertNoErrors();
    }
}
