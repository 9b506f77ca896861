using UnityEngine;
using Xunit;

/// <summary>Missions 6 to 10, each won and then lost from the start.</summary>
public class Missions6To10Tests
{
    [Fact]
    public void Mission6()
    {
        // The prefab holds the remote's pop under the mission, named after its bag item.
        // It holds the pop hidden until the bag item opens it.
        var s = new Session().Do("part Mission6 RemotePop M6Remote", "hide Mission6/M6Remote");
        s.Start(MissionName.Mission6);
        s.Do("tap Mission6 TouchChildButton", "tap Mission6 TouchDrawerButon", "tap Mission6 Btn_GetItem M6Sugar",
            "tap Mission6 TouchChildButton", Session.Pick("M6Remote"),
            "tap Mission6/M6Remote TouchBatteryCoverButton");
        Assert.False(s.Mission.m_TouchMask.activeSelf); // no aunt: the player can still tap
        s.Do("tap Mission6/M6Remote TouchBatteryButton", "wait 1.1");
        s.AssertWon(MissionName.Mission6);
        s.Again(MissionName.Mission6);
        s.Do("tap Mission6 TouchChildButton", "wait 10.2");
        s.AssertLost(MissionName.Mission6);
        // The fight's loop ends with it.
        Transform head = ((Mission6)s.Mission).m_fightScript.m_playerHeadImage.transform;
        Quaternion turned = head.rotation;
        s.Do("wait 0.1");
        Assert.Equal(turned, head.rotation);
        s.AssertNoErrors();
    }

    [Fact]
    public void Mission7()
    {
        // The prefab's soil bomb is a draggable item; the NPC's clips call through its relay.
        var s = new Session().Do("part Mission7/soilBomb ItemPickUpBase", "part Mission7/npcAnimator NpcObjectScipt");
        // The explosion's clip calls through its relay.
        s.Do(Session.ExplosionRelay(MissionName.Mission7));
        s.Start(MissionName.Mission7);
        Vector3 b = ((Mission7)s.Mission).braceletImage.transform.position;
        s.Do("tap Mission7 Btn_GetItem M7Shampoo", "tap Mission7 touchButton", $"drag Mission7/soilBomb {b.x} {b.y}",
            "event Mission7/npcAnimator feelOver", "event Mission7/npcAnimator npcBombAnimationOver",
            "event Mission7/npcAnimator feelOver", "wait 2.1");
        s.AssertWon(MissionName.Mission7);
        s.Again(MissionName.Mission7);
        s.Do("tap Mission7 TouchantitankGrenade", "event Mission7/m_explodeObjectAnimator bombStart",
            "event Mission7/m_explodeObjectAnimator bombOver");
        s.AssertLost(MissionName.Mission7);
        s.AssertNoErrors();
    }

    [Fact]
    public void Mission8()
    {
        // The prefab's tube, smoke, fuse and explosion clips call through their relays.
        var s = new Session().Do("part Mission8/utensilAnimator UtensilStateScript",
            "part Mission8/m_smogAnimator M8effectsScript", "part Mission8/m_boxBombAnimation M8effectsScript",
            "part Mission8/m_explodeAnimator M8effectsScript");
        s.Start(MissionName.Mission8);
        s.Do("tap Mission8 TouchTestTubeButton", "tap Mission8 Btn_GetItem M8Sprite",
            Session.Pick("M8TestTubeRed"), "tap Mission8 TouchUtensilButton",
            "event Mission8/utensilAnimator UtensilAnimationEnd",
            Session.Pick("M8Sprite"), "tap Mission8 TouchUtensilButton",
            "event Mission8/m_smogAnimator smogAnimationEnd",
            Session.Pick("M8TestTubeBlue"), "tap Mission8 TouchUtensilButton",
            "event Mission8/m_smogAnimator smogAnimationEnd",
            "tap Mission8 Btn_GetItem M8TestPaper", "tap Mission8 TouchAlcoholBurner",
            "tap Mission8 TouchBox", "tap Mission8 TouchBox", "event Mission8/m_boxBombAnimation burnoutBombLeadEnd");
        s.AssertWon(MissionName.Mission8);
        s.Again(MissionName.Mission8);
        s.Do("tap Mission8 TouchTestTubeButton", Session.Pick("M8TestTubeGreen"),
            "tap Mission8 TouchUtensilButton", "event Mission8/utensilAnimator UtensilAnimationEnd",
            Session.Pick("M8TestTubeRed"), "tap Mission8 TouchUtensilButton",
            "event Mission8/m_explodeAnimator utensilBombEnd");
        s.AssertLost(MissionName.Mission8);
        s.AssertNoErrors();
    }

    [Fact]
    public void Mission9()
    {
        // The NPC's clips call through its relay.
        var s = new Session().Do("part Mission9/npcAnimator mission9AnimatorScript");
        // The explosion's clip calls through its relay.
        s.Do("part Mission9/explodeAnimator mission9AnimatorScript");
        s.Start(MissionName.Mission9);
        s.Do("tap Mission9 Btn_GetItem M9WaterGun", "tap Mission9 OnClickBomb",
            "event Mission9/npcAnimator UserWaterGunForBombStartAnimation",
            "event Mission9/npcAnimator UserWaterGunForBombOverAnimation");
        s.AssertWon(MissionName.Mission9);
        s.Again(MissionName.Mission9);
        s.Do("tap Mission9 Btn_GetItem M9OpticalDisk1", "tap Mission9 OnClickDVD",
            "event Mission9/npcAnimator playerWatchTVOverAnimation", "event Mission9/explodeAnimator explodeOverAnimation");
        s.AssertLost(MissionName.Mission9);
        s.AssertNoErrors();
    }

    [Fact]
    public void Mission10()
    {
        // The explosion's clip calls through its relay.
        var s = new Session().Do("part Mission10/m_explodeAnimator ExplodeAnimationScript");
        s.Start(MissionName.Mission10);
        s.Do("tap Mission10 Btn_GetItem M9Hammer", Session.Pick("M9Hammer"),
            "tap Mission10 OnClickRight", "tap Mission10 OnClickRight", "tap Mission10 OnClickRight", "wait 1",
            "tap Mission10 OnClickConfirm", "wait 4.1", "tap Mission10 OnClickMachine", "wait 4.1");
        s.AssertWon(MissionName.Mission10);
        s.Again(MissionName.Mission10);
        s.Do("tap Mission10 OnClickRight", "tap Mission10 OnClickRight", "wait 1", "tap Mission10 OnClickConfirm",
            "wait 7.6", "event Mission10/m_explodeAnimator bombOver");
        s.AssertLost(MissionName.Mission10);
        // A knock early in a grab to the right: the claw's buttons stay off until the grab ends.
        s.Start(MissionName.Mission10).Do("tap Mission10 Btn_GetItem M9Hammer", Session.Pick("M9Hammer"),
            "tap Mission10 OnClickRight", "tap Mission10 OnClickRight", "tap Mission10 OnClickRight", "wait 1",
            "tap Mission10 OnClickConfirm", "wait 0.5", "tap Mission10 OnClickMachine", "wait 1.1",
            "tap Mission10 OnClickLeft", "wait 7");
        Assert.False(((Mission10)s.Mission).m_explodeAnimator.GetCurrentAnimatorStateInfo(0).IsName("ExplodeAnimation"));
        s.AssertNoErrors();
    }
}
