using UnityEngine;
using Xunit;

public class Missions1To5Tests
{
    // A clip's events fire while that clip plays.
    static Session Clip(Session s, Animator a, string clip, params string[] events)
    {
        Assert.True(a.GetCurrentAnimatorStateInfo(0).IsName(clip));
        return s.Do(events);
    }

    [Fact]
    public void Mission1()
    {
        // The explosion's clip calls through its relay.
        var s = new Session().Do(Session.ExplosionRelay(MissionName.Mission1)).Start(MissionName.Mission1);
        s.Do("tap Mission1 Btn_GetItem M1Scissor", Session.Pick("M1Scissor"),
            "tap Mission1/bombPop OpenBombPop", "tap Mission1/bombPop useScissor");
        Clip(s, ((Mission1)s.Mission).bombPop.scissorAnimator, "TimeBombAnimation", "event Mission1/bombPop setSucceed");
        s.AssertWon(MissionName.Mission1);
        s.Again(MissionName.Mission1).Do("wait 58.1");
        s.Explode();
        s.AssertLost(MissionName.Mission1);
        s.AssertNoErrors();
    }

    [Fact]
    public void Mission2()
    {
        // The prefab's fire is dragged to the fuse; the shower's animator carries its clip relay.
        var s = new Session().Do("part Mission2 MisssionBomb2 Fire", "part Mission2/m_ShowerAnimator ShowerSoilBombAnimatorScript")
            .Start(MissionName.Mission2);
        s.Do("tap Mission2 Btn_GetItem M2Shower", "drag Mission2/Fire 80 -75", "tap Mission2 TouchFireBomb");
        Clip(s, ((Mission2)s.Mission).m_ShowerAnimator, "ShowerForFireBombAnimator",
            "event Mission2/m_ShowerAnimator wateringBegin", "event Mission2/m_ShowerAnimator wateringSoilBombOver");
        s.AssertWon(MissionName.Mission2);
        s.Again(MissionName.Mission2);
        s.Do("tap Mission2 Btn_GetItem M2Shower", "tap Mission2 TouchTimeBomb");
        s.AssertLost(MissionName.Mission2);
        s.AssertNoErrors();
    }

    [Fact]
    public void Mission3()
    {
        // The explosion's clip calls through its relay.
        var s = new Session().Do(Session.ExplosionRelay(MissionName.Mission3));
        // The prefab's bait and its soil bomb are draggable; the soil bomb carries its fuse script.
        s.Do("part Mission3 ItemPickUpBase Bait", "set Mission3/Bait ItemPickUpBase itemName Bait",
            "part Mission3/soilBomb ItemPickUpBase", "set Mission3/soilBomb ItemPickUpBase itemName SoilBomb",
            "part Mission3/soilBomb SoilBombScript");
        s.Start(MissionName.Mission3).Do("drag Mission3/Bait 0 0", "wait 0.6", "drag Mission3/soilBomb 0 0", "wait 2");
        s.AssertWon(MissionName.Mission3);
        s.Again(MissionName.Mission3);
        s.Do("tap Mission3 TouchTorpedo");
        s.Explode();
        s.AssertLost(MissionName.Mission3);
        s.AssertNoErrors();
    }

    [Fact]
    public void Mission4()
    {
        // The explosion's clip calls through its relay.
        var s = new Session().Do(Session.ExplosionRelay(MissionName.Mission4));
        // The prefab holds the salver hidden until it is placed on the mine, and the key item until the key falls.
        s.Do("hide Mission4/salverImage", "hide Mission4/keyItem").Start(MissionName.Mission4);
        s.Do("tap Mission4 BtnGetItem M4Salver", "tap Mission4 TouchMineButton", "tap Mission4 BtnGetItem M1Scissor",
            "tap Mission4 TouchCordButton", "wait 2", "tap Mission4 BtnGetItem M4Key", "tap Mission4 TouchLockButton",
            "wait 1", "tap Mission4 TouchcupBoardButton", "tap Mission4 TouchBombButton",
            Session.Pick("M1Scissor"), "tap Mission4/bombPop useScissor");
        Clip(s, ((Mission4)s.Mission).bombPop.scissorAnimator, "TimeBombAnimation", "event Mission4/bombPop setSucceed");
        s.AssertWon(MissionName.Mission4);
        s.Again(MissionName.Mission4);
        s.Do("tap Mission4 TouchMineButton");
        s.Explode();
        s.AssertLost(MissionName.Mission4);
        s.AssertNoErrors();
    }

    [Fact]
    public void Mission5()
    {
        // The explosion's clip calls through its relay.
        var s = new Session().Do(Session.ExplosionRelay(MissionName.Mission5));
        // The prefab holds the board hidden until it is placed on the mine.
        s.Do("hide Mission5/advertisinImage").Start(MissionName.Mission5);
        s.Do("tap Mission5 BtnGetItem M5AdvertisingNike", "tap Mission5 TouchMineButton",
            "tap Mission5 BtnGetItem M5Pistol", "tap Mission5 TouchRefereeButton", "wait 2");
        s.AssertWon(MissionName.Mission5);
        s.Again(MissionName.Mission5);
        s.Do("tap Mission5 BtnGetItem M5Pistol", "tap Mission5 TouchSportsmanButton", "wait 1");
        s.AssertLost(MissionName.Mission5);
        // The mine tapped with no board on it: touch is locked while it blows up.
        s.Start(MissionName.Mission5).Do("tap Mission5 TouchMineButton");
        Assert.True(s.Mission.m_TouchMask.activeSelf);
        s.Explode();
        s.AssertLost(MissionName.Mission5);
        s.AssertNoErrors();
    }
}
