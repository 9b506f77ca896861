/*
 * Plays Missions 11 to 15 end to end, each test losing its mission and then winning it in the same
 * Session. The prefab parts the steps need are declared before the first Start. A step list mixes
 * taps on mission methods, animation events sent with "event", waits that let timed steps finish,
 * and helper steps from Session. AssertLost and AssertWon then check the outcome.
 */
using UnityEngine;
using Xunit;

// Each mission's loss is played first: Session.AssertLost checks that nothing was unlocked, which
// a win earlier in the same session would have done.
public class Missions11To15Tests
{
    [Fact]
    public void Mission11()
    {
        // The prefab's animator carries the clip relay.
        var s = new Session().Do("part Mission11/missionAnimator Mission11AnimationScript");
        s.Start(MissionName.Mission11);
        // Tapping the NPC first leads to the fight, and after its end event and 4.1 seconds the
        // mission is lost.
        s.Do("tap Mission11 OnClickNpc 0", "event Mission11/missionAnimator FightEndAnimation", "wait 4.1");
        s.AssertLost(MissionName.Mission11);

        s.Start(MissionName.Mission11);
        // The waits, 1.1 seconds after each banner tap and 5.1 after the NPC, let each timed step
        // finish before the next tap; the scissors then cut the bomb in m_bombPop.
        s.Do("tap Mission11 OnClickBanner", "wait 1.1", "tap Mission11 OnClickBanner", "wait 1.1",
            "tap Mission11 OnClickBanner", "wait 1.1", "event Mission11/missionAnimator ThrowMoneyEndAnimation",
            "tap Mission11 Btn_GetItem M11Money1", "tap Mission11 OnClickBanner", "wait 1.1",
            Session.Pick("M11Money1"), "tap Mission11 OnClickNpc 0", "wait 5.1", "tap Mission11 OnClickTimeBomb",
            Session.Pick("M1Scissor"), "tap Mission11/m_bombPop useScissor", "event Mission11/m_bombPop setSucceed", "wait 0.1");
        s.AssertWon(MissionName.Mission11);
        s.AssertNoErrors();
    }

    [Fact]
    public void Mission12()
    {
        // The prefab's bomb pop holds the scissors, a GetOrSetItem taking the tub.
        var s = new Session().Do("part Mission12/m_bombPop GetOrSetItem Scissor",
            "set Mission12/m_bombPop/Scissor GetOrSetItem m_OperationName Scissor",
            "set Mission12/m_bombPop/Scissor GetOrSetItem m_NeedItemName M12Tub",
            "set Mission12/m_bombPop/Scissor GetOrSetItem m_GetItemName M1Scissor");
        // Tapping the NPC twice, with the money picked in between, loses after 6.1 seconds.
        s.Start(MissionName.Mission12).Do("tap Mission12 Btn_GetItem M12Money", "tap Mission12 OnClickNpc", "wait 1",
            Session.Pick("M12Money"), "tap Mission12 OnClickNpc", "wait 6.1");
        s.AssertLost(MissionName.Mission12);

        s.Start(MissionName.Mission12);
        // The tub is picked up twice, before and after the cow's graze end event. The scissors
        // part then takes the tub and gives M1Scissor, which cuts the bomb.
        s.Do("tap Mission12 Btn_GetItem M12Money", "tap Mission12 OnClickNpc", "wait 1", "tap Mission12 Btn_GetItem M12Fork",
            "tap Mission12 Btn_GetItem M12Grass", "tap Mission12 Btn_GetItem M12Tub", "event Mission12 CowGrazeEndAnimation",
            "tap Mission12 Btn_GetItem M12Tub", "tap Mission12/m_bombPop Btn_Open", "tap Mission12/m_bombPop/Scissor",
            Session.Pick("M1Scissor"), "tap Mission12/m_bombPop useScissor", "event Mission12/m_bombPop setSucceed", "wait 0.1");
        s.AssertWon(MissionName.Mission12);
        s.AssertNoErrors();
    }

    [Fact]
    public void Mission13()
    {
        // The prefab's bomb is a draggable item.
        var s = new Session().Do("part Mission13/m_bombImage ItemPickUpBase");
        s.Start(MissionName.Mission13).Do("tap Mission13 OnClickSquid", "event Mission13 SquidFightEndAnimation", "wait 0.1");
        s.AssertLost(MissionName.Mission13);

        s.Start(MissionName.Mission13);
        // The bomb image is dragged to 200 -500 before the cannonball tap, and the fireworks end
        // event then wins.
        s.Do("tap Mission13 OnClickCurtain 1", "tap Mission13 OnClickCurtain 2", "tap Mission13 Btn_GetItem M13Bat",
            "drag Mission13/m_bombImage 200 -500", "tap Mission13 OnClickCannonball",
            "event Mission13 ShootOffFireworksEndAnimation", "wait 0.1");
        s.AssertWon(MissionName.Mission13);
        s.AssertNoErrors();
    }

    [Fact]
    public void Mission14()
    {
        // The explosion's clip calls through its relay.
        var s = new Session().Do(Session.ExplosionRelay(MissionName.Mission14));
        // With the melon picked, tapping the monkey leads through its throw event to the explosion
        // and a loss.
        s.Start(MissionName.Mission14).Do("tap Mission14 Btn_GetItem M14Melon", "tap Mission14 OnClickMonkey",
            "event Mission14 ThrowMelonMonkeyEndAnimation").Explode();
        s.AssertLost(MissionName.Mission14);

        // The four items go to the pool in the order rock, egg, banana, melon, each followed by
        // 0.6 seconds, before OpenSucceed wins.
        s.Start(MissionName.Mission14).Do("tap Mission14 Btn_GetItem M14Rock", "tap Mission14 OnClickPool", "wait 0.6",
            "tap Mission14 Btn_GetItem M14Egg", "tap Mission14 OnClickPool", "wait 0.6",
            "tap Mission14 Btn_GetItem M14Banana", "tap Mission14 OnClickPool", "wait 0.6",
            "tap Mission14 Btn_GetItem M14Melon", "tap Mission14 OnClickPool", "event Mission14 OpenSucceed");
        s.AssertWon(MissionName.Mission14);
        s.AssertNoErrors();
    }

    [Fact]
    public void Mission15()
    {
        // The explosion's clip calls through its relay.
        var s = new Session().Do(Session.ExplosionRelay(MissionName.Mission15));
        // The prefab holds the clock's pop with its own hands.
        s.Do("part Mission15 ClockPop ClockPop");
        // The prefab holds the mine's cap hidden until the cap is put on the mine.
        s.Do("hide Mission15/m_mineCapImage");
        s.Start(MissionName.Mission15).Do("tap Mission15 OnClickMine").Explode();
        s.AssertLost(MissionName.Mission15);

        // The newspaper taken stops crossing the scene.
        s.Start(MissionName.Mission15);
        // The paper's position is read right after pickup and again 0.5 seconds later; equal
        // positions show that it has stopped moving.
        Transform paper = ((Mission15)s.Mission).m_newspaperImage.transform;
        s.Do("tap Mission15 Btn_GetItem M15Newspaper");
        Vector3 taken = paper.localPosition;
        s.Do("wait 0.5");
        Assert.Equal(taken, paper.localPosition);

        s.Do("tap Mission15/ClockPop Btn_Open");
        // The clock is set with three hour taps and nine minute taps before the NPC's fire end
        // event.
        for (int i = 0; i < 3; i++) s.Do("tap Mission15/ClockPop OnClickHour");
        for (int i = 0; i < 9; i++) s.Do("tap Mission15/ClockPop OnClickMinute");
        s.Do("event Mission15 NpcOpenFireEndAnimation", "tap Mission15 Btn_GetItem M15Cap", "tap Mission15 OnClickMine",
            "tap Mission15 OnClickTimebomb", "event Mission15 PlayerMineEndAnimation", "wait 0.1");
        s.AssertWon(MissionName.Mission15);
        s.AssertNoErrors();
    }
}
