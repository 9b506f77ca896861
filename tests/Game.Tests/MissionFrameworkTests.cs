/*
 * Checks the shared mission machinery: starting, the bag, pops, time-out, winning, scene
 * operations, dragging and hold buttons. Each test first declares parts on mission prefabs with
 * Session steps ("part" adds a component of a given type, "set" fills one of its fields, "hide"
 * deactivates an object), issuing them before the Start that should use them, and then drives the
 * mission. Set, Scratch and Mover build those step lists, while Slot, Shown, Near and Img read the
 * result. The last tests check plain rules directly: Props.Clone, the countdown outside play,
 * Unit.isCollision's edges and Unit.getBombTime's format.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The mission framework and its rules, each played from a fresh install.
/// </summary>
public class MissionFrameworkTests
{
    /// <summary>
    /// An item's slot under the bag's content; together with Shown it tells whether the item is in
    /// the bag.
    /// </summary>
    static string Slot(string item) => "Window_Bag/m_Content/" + item;

    /// <summary>
    /// GameObject.Find returns only active objects, so this is false for hidden objects as well as
    /// missing ones.
    /// </summary>
    static bool Shown(string path) => GameObject.Find(path) != null;

    /// <summary>The start's set commands for fields of a prefab's script ("PATH TYPE"), each given as "FIELD VALUE".</summary>
    static string[] Set(string script, params string[] fields) => fields.Select(f => "set " + script + " " + f).ToArray();

    /// <summary>
    /// Positions within 0.01 units count as equal, which allows for float error after movement.
    /// </summary>
    static bool Near(Vector3 a, Vector3 b) => Vector3.Distance(a, b) < 0.01f;

    static Image Img(Component part) => part.GetComponent<Image>();

    // ---- mission start ----

    [Fact]
    public void Start_MadeWithItsName_BagEmptied_HintBlocksTouchThenGivesItBack_CountdownShown()
    {
        var s = new Session();
        // Picking up the scissors and then starting Mission1 again checks that a new start empties
        // the bag.
        s.Start(MissionName.Mission1).Do("tap Mission1 Btn_GetItem M1Scissor");
        GameManager.Instance.StartMission(MissionName.Mission1);
        s.Do("wait 0.1");
        var m = (Mission1)s.Mission;
        var bag = s.Window<Window_Bag>(WindowName.Window_Bag);
        Assert.Equal(MissionName.Mission1, m.m_MissionName);
        Assert.True(s.IsOpen(WindowName.Window_Bag));
        Assert.False(Shown(Slot("M1Scissor")));
        // Right after the start, both the mission's and the bag's touch masks block input. By 0.1
        // + 1.9 = 2 seconds they are off, and the 60 second countdown reads 00:58.
        Assert.True(m.m_TouchMask.activeSelf && bag.m_TouchMask.activeSelf);
        s.Do("wait 1.9");
        Assert.False(m.m_TouchMask.activeSelf || bag.m_TouchMask.activeSelf);
        Assert.Equal("00:58", m.bombTimeText.text);
        s.AssertNoErrors();
    }

    // ---- the bag ----

    [Fact]
    public void Bag_ItemsAppear_TapSelectsAndUnselects_UseKeepsOrRemoves_NothingSelectedIsHarmless()
    {
        var s = new Session();
        // A newly picked item is selected in the bag and its name shows as the top text.
        s.Start(MissionName.Mission2).Do("tap Mission2 Btn_GetItem M2Shower");
        var bag = s.Window<Window_Bag>(WindowName.Window_Bag);
        Assert.True(Shown(Slot("M2Shower")) && bag.IsSelect("M2Shower"));
        Assert.Equal("M2Shower", UIRoot.Instance.m_TopText.text);
        Assert.True(UIRoot.Instance.m_TopText.gameObject.activeSelf);
        // Tapping the selected item unselects it, and bombPop's useScissor then does nothing with
        // no item selected, so the shower stays in the bag.
        s.Do("tap " + Slot("M2Shower") + " Btn_ItemClick", "tap Mission2/bombPop useScissor");
        Assert.False(bag.IsSelect("M2Shower"));
        Assert.True(Shown(Slot("M2Shower")));
        // Using the shower on the mission's useShower keeps it selected and in the bag, while
        // bombPop's useScissor consumes it: the slot is gone and the selection cleared.
        s.Do("tap " + Slot("M2Shower") + " Btn_ItemClick", "tap Mission2 useShower");
        Assert.True(bag.IsSelect("M2Shower"));
        s.Do("tap Mission2/bombPop useScissor");
        Assert.False(Shown(Slot("M2Shower")) || bag.IsSelect("M2Shower"));
        s.AssertNoErrors();
    }

    [Fact]
    public void Bag_BagPopItemOpensItsPop()
    {
        var s = new Session();
        // The remote's pop, a part of the Mission6 prefab (hidden until opened).
        s.Do("part Mission6 RemotePop M6Remote", "hide Mission6/M6Remote");
        // TouchChildButton does not show the hidden remote pop. By the time M6Sugar is picked the
        // remote has a bag slot, and tapping that slot opens the pop; Btn_Close hides it again.
        s.Start(MissionName.Mission6).Do("tap Mission6 TouchChildButton");
        Assert.False(Shown("Mission6/M6Remote"));
        s.Do("tap Mission6 Btn_GetItem M6Sugar", "tap " + Slot("M6Remote") + " Btn_ItemClick");
        Assert.True(Shown("Mission6/M6Remote"));
        s.Do("tap Mission6/M6Remote Btn_Close");
        Assert.False(Shown("Mission6/M6Remote"));
        s.AssertNoErrors();
    }

    // ---- pops ----

    [Fact]
    public void Pops_OpenAndClose_TheTopOneFirst_MissionClosesItsPop()
    {
        var s = new Session();
        // A second pop, a part of a mission prefab.
        s.Do("part Mission2 PopBase Pop").Start(MissionName.Mission2);
        // Opening bombPop and then the second pop stacks them. bombPop's close shuts the pop on
        // top, Pop, and leaves bombPop open.
        s.Do("tap Mission2/bombPop OpenBombPop", "tap Mission2/Pop Btn_Open");
        Assert.True(Shown("Mission2/bombPop") && Shown("Mission2/Pop"));
        s.Do("tap Mission2/bombPop Btn_Close");
        Assert.False(Shown("Mission2/Pop"));
        Assert.True(Shown("Mission2/bombPop"));
        // The soil bomb's fuse burns out (its time is a prefab value): Mission2 closes its pop.
        s.Do("tap Mission2/soilBomb bursterBomb");
        Assert.False(Shown("Mission2/bombPop"));
        s.AssertNoErrors();
    }

    // ---- time out ----

    [Fact]
    public void TimeOut_ClosesPopsAndExplodes_FailurePanelRetriesOrGoesBack()
    {
        // The explosion's clip relay, a part of the Mission1 prefab.
        var s = new Session().Do(Session.ExplosionRelay(MissionName.Mission1));
        s.Start(MissionName.Mission1);
        // Waits out the full 60 seconds with bombPop open: the timer reads 00:00, the pop closes
        // and the explosion animation plays. The failure window opens only on the animation's
        // bombOver event.
        void TimeOut()
        {
            var m = (Mission1)s.Do("tap Mission1/bombPop OpenBombPop", "wait 60").Mission;
            Assert.Equal("00:00", m.bombTimeText.text);
            Assert.False(m.bombPop.gameObject.activeSelf);
            Assert.True(m.m_explodeObjectAnimator.GetCurrentAnimatorStateInfo(0).IsName("ExplodeAnimation"));
            Assert.False(s.IsOpen(WindowName.Window_Common));
            s.Do("event Mission1/m_explodeObjectAnimator bombOver");
            s.AssertLost(MissionName.Mission1);
        }
        TimeOut();
        MissionBase first = s.Mission;
        // Retry builds a new mission object with its timer back at 01:00; the second time-out then
        // checks that BackToStart returns to the start screen with no mission and the failure
        // window closed.
        s.Do("tap Window_Common Btn_Restry");
        Assert.False(s.IsOpen(WindowName.Window_Common));
        Assert.NotSame(first, s.Mission);
        Assert.Equal("01:00", ((Mission1)s.Mission).bombTimeText.text);
        TimeOut();
        s.Do("tap Window_Common Btn_BackToStart");
        Assert.True(s.IsOpen(WindowName.Window_Start) && s.Mission == null);
        Assert.False(s.IsOpen(WindowName.Window_Common));
        s.AssertNoErrors();
    }

    // ---- win ----

    static void WinMission1(Session s)
    {
        // Wins Mission1: picks up the scissors, selects them, uses them on the bomb pop and fires
        // the pop's success event.
        s.Start(MissionName.Mission1).Do("tap Mission1 Btn_GetItem M1Scissor", "tap " + Slot("M1Scissor") + " Btn_ItemClick",
            "tap Mission1/bombPop useScissor", "event Mission1/bombPop setSucceed");
    }

    [Fact]
    public void Win_OpensTheNextMission_CongratulationYesLikesAndGoesBack_CancelGoesBack()
    {
        var s = new Session();
        WinMission1(s);
        s.AssertWon(MissionName.Mission1);
        // Yes on the congratulation dialog opens the like link and returns to start.
        s.Do("tap Window_CW Btn_CWYes");
        Assert.Equal(AppConst.LikeUrl, EngineLoop.LastOpenedURL);
        Assert.True(s.IsOpen(WindowName.Window_Start) && s.Mission == null);
        // Cleared so the Cancel path can be shown to open no URL.
        EngineLoop.LastOpenedURL = null;
        WinMission1(s);
        s.Do("tap Window_CW Btn_CWCancel");
        Assert.Null(EngineLoop.LastOpenedURL);
        Assert.True(s.IsOpen(WindowName.Window_Start) && s.Mission == null);
        s.AssertNoErrors();
    }

    // ---- operations (scene parts) ----

    /// <summary>A scratch image of the Mission9 prefab, named after the mission's method it calls once done.</summary>
    static string[] Scratch(string method, string item, UIDETB.DrawType type) =>
        new[] { "part Mission9 Image " + method, "part Mission9/" + method + " UIDETB" }.Concat(Set("Mission9/" + method + " UIDETB",
            "m_OperationName " + method, "m_NeedItemName " + item, "m_DrawType " + type, "m_BrushScale 200", "m_Image Mission9/" + method)).ToArray();

    [Fact]
    public void Operations_PaintAndEraseCompletePastTheRate_CallTheMission_AndComeBackDone()
    {
        // A paint and a scratch part of the Mission9 prefab (a brush wide enough for one tap).
        string[] parts = Scratch("OnClickDVD", "M9OpticalDisk2", UIDETB.DrawType.Draw)
            .Concat(Scratch("OnClickCupboard", "M9Hammer", UIDETB.DrawType.Eraser)).ToArray();
        var s = new Session().Do(parts);
        // Each scratch part is an Image with a UIDETB on it, and m_OperationName names the
        // Mission9 method it calls when done.
        var m9 = (Mission9)s.Start(MissionName.Mission9).Mission;
        // Tapping the draw part without the needed disc changes nothing.
        s.Do("tap Mission9/OnClickDVD");
        Assert.True(m9.m_dvdButton.interactable);
        // With its item in hand, each part completes: the draw part disables the DVD button and
        // the eraser part brings the NPC out, and both items leave the bag.
        s.Do("tap Mission9 Btn_GetItem M9OpticalDisk2", "tap Mission9/OnClickDVD", "tap Mission9 Btn_GetItem M9Hammer", "tap Mission9/OnClickCupboard");
        Assert.False(m9.m_dvdButton.interactable);
        Assert.True(m9.npcAnimator.GetCurrentAnimatorStateInfo(0).IsName("NpcComingOutAnimation"));
        Assert.False(Shown(Slot("M9OpticalDisk2")) || Shown(Slot("M9Hammer")));
        // A second start, and a restart with the parts declared again, both find the parts
        // finished. Both are disabled and take no raycasts, the drawn image shows and the erased
        // one is hidden, in declaration order, and the DVD button is interactable.
        void AssertDone(Session again)
        {
            var m = (Mission9)again.Start(MissionName.Mission9).Mission;
            var ops = m.GetComponentsInChildren<UIDETB>();
            Assert.All(ops, op => Assert.False(op.enabled || Img(op).raycastTarget));
            Assert.Equal(new[] { true, false }, ops.Select(op => Img(op).enabled));
            Assert.True(m.m_dvdButton.interactable);
        }
        AssertDone(s);
        // A restart boots the game again, and the player declares the prefab's parts again.
        AssertDone(new Session(false).Do(parts));
        s.AssertNoErrors();
    }

    /// <summary>An object of the Mission9 prefab that moves itself to (100, 50).</summary>
    static string[] Mover(string name, bool rewind) => new[] { "part Mission9 MoveItem " + name }.Concat(Set("Mission9/" + name + " MoveItem",
        "m_OperationName " + name, "m_CanRewind " + rewind, "m_MoveInfos.0.m_Trans Mission9/" + name, "m_MoveInfos.0.m_TargetPos 100,50")).ToArray();

    [Fact]
    public void Operations_MoveItemMovesOnce_OrBackAndForthWithRewind()
    {
        // A door and a drawer of a mission prefab.
        var s = new Session().Do(Mover("Door", false)).Do(Mover("Drawer", true)).Start(MissionName.Mission9);
        Transform door = s.Mission.transform.Find("Door"), drawer = s.Mission.transform.Find("Drawer");
        // Both parts reach (100, 50) within 1.1 seconds. A second tap leaves the door, which
        // cannot rewind, where it is and sends the rewindable drawer back to its start at zero.
        s.Do("tap Mission9/Door", "tap Mission9/Drawer", "wait 1.1");
        Assert.True(Near(new Vector3(100, 50), door.localPosition) && Near(new Vector3(100, 50), drawer.localPosition));
        s.Do("tap Mission9/Door", "tap Mission9/Drawer", "wait 1.1");
        Assert.True(Near(new Vector3(100, 50), door.localPosition) && Near(Vector3.zero, drawer.localPosition));
        s.AssertNoErrors();
    }

    [Fact]
    public void Operations_GetOrSetItemNeedsItsItem_GivesItems_SwapsImages_CallsTheMission_DelayedLater()
    {
        var s = new Session();
        // The DVD player and the cupboard with the disc, parts of the Mission9 prefab.
        s.Do("part Mission9 Image OnClickDVD", "part Mission9/OnClickDVD GetOrSetItem", "part Mission9 Image OpenCupboard", "part Mission9/OpenCupboard GetOrSetItem");
        s.Do(Set("Mission9/OnClickDVD GetOrSetItem", "m_OperationName OnClickDVD", "m_NeedItemName M9OpticalDisk2", "m_FloatingTextId M9OpticalDisk2",
            "m_HideImages Mission9/OnClickDVD"));
        s.Do(Set("Mission9/OpenCupboard GetOrSetItem", "m_OperationName OpenCupboard", "m_GetItemName M9OpticalDisk2", "m_HideImages Mission9/OpenCupboard",
            "m_DelayStart 1"));
        var m9 = (Mission9)s.Start(MissionName.Mission9).Mission;
        // Without the disc, tapping the DVD only shows M9OpticalDisk2 as the top text and changes
        // nothing else.
        s.Do("tap Mission9/OnClickDVD");
        Assert.Equal("M9OpticalDisk2", UIRoot.Instance.m_TopText.text);
        Assert.True(m9.m_dvdButton.interactable && Shown("Mission9/OnClickDVD"));
        // The cupboard puts the disc in the bag at once, but waits its m_DelayStart of 1 second
        // before hiding its image and logging the call: not yet done at 0.5 seconds, done at 1.6.
        s.Do("tap Mission9/OpenCupboard", "wait 0.5");
        Assert.True(Shown(Slot("M9OpticalDisk2")) && Shown("Mission9/OpenCupboard"));
        Assert.DoesNotContain("OpenCupboard", EngineLoop.Log);
        s.Do("wait 1.1");
        Assert.False(Shown("Mission9/OpenCupboard"));
        Assert.Contains("OpenCupboard", EngineLoop.Log);
        // With the disc selected, the DVD takes it: the button is disabled, its image hidden and
        // the slot removed.
        s.Do("tap " + Slot("M9OpticalDisk2") + " Btn_ItemClick", "tap Mission9/OnClickDVD", "wait 0.6");
        Assert.False(m9.m_dvdButton.interactable || Shown("Mission9/OnClickDVD") || Shown(Slot("M9OpticalDisk2")));
        s.AssertNoErrors();
    }

    [Fact]
    public void Operations_GetSetItemSwapsImagesBackAndForth()
    {
        var s = new Session();
        // The TV switch, a part of the Mission9 prefab.
        s.Do("part Mission9 GetSetItem TV");
        s.Do(Set("Mission9/TV GetSetItem", "m_OperationName TV", "m_HideImages Mission9/m_TVImage", "m_ShowImages Mission9/m_TV2Image"));
        // The prefab holds the TV's picture hidden until a disc plays.
        var m9 = (Mission9)s.Do("hide Mission9/m_TVImage").Start(MissionName.Mission9).Mission;
        // SmoothHandle hides m_HideImages and shows m_ShowImages, and SmoothFlip does the reverse.
        // Each fade finishes within 0.6 seconds and ends at full alpha.
        s.Do("tap Mission9/TV SmoothFlip", "wait 0.6");
        Assert.True(m9.m_TVImage.gameObject.activeSelf && !m9.m_TV2Image.gameObject.activeSelf);
        s.Do("tap Mission9/TV SmoothHandle", "wait 0.6");
        Assert.True(!m9.m_TVImage.gameObject.activeSelf && m9.m_TV2Image.gameObject.activeSelf);
        Assert.Equal(1, m9.m_TV2Image.color.a);
        s.AssertNoErrors();
    }

    // ---- dragging ----

    [Fact]
    public void Drag_PickUpItemReportsMoveAndDrop_AndSnapsBack()
    {
        // The dragged bomb, a part of the Mission7 prefab.
        var s = new Session().Do("part Mission7 ItemPickUpBase Bomb");
        var m7 = (Mission7)s.Start(MissionName.Mission7).Mission;
        Transform bomb = m7.transform.Find("Bomb");
        // A drag ending at 300 300 snaps the bomb back to the origin and starts nothing. With
        // M7Shampoo picked, a drag ending at 0 -10 starts the grenade animation.
        s.Do("drag Mission7/Bomb 300 300");
        Assert.True(Near(Vector3.zero, bomb.position));
        Assert.False(m7.antitankGrenadeAnimator.GetCurrentAnimatorStateInfo(0).IsName("AntitankGrenadeAnimation"));
        s.Do("tap Mission7 Btn_GetItem M7Shampoo", "drag Mission7/Bomb 0 -10");
        Assert.True(m7.antitankGrenadeAnimator.GetCurrentAnimatorStateInfo(0).IsName("AntitankGrenadeAnimation"));
        s.AssertNoErrors();
    }

    [Fact]
    public void Drag_BroomCarriesTheKnife_AndHidesBelowTheFloor()
    {
        // A knife and a broom, parts of a mission prefab.
        var s = new Session().Do("part Mission1 Image Broom", "part Mission1/Broom DragBroom").Start(MissionName.Mission1);
        var knife = (RectTransform)s.Mission.transform.Find("Broom/m_KnifeTrans");
        // At 200 -50 the knife stays at zero, and at 20 30 the broom stays shown. At 50 -50 the
        // knife takes that point and the broom is hidden.
        s.Do("drag Mission1/Broom 200 -50");
        Assert.True(Shown("Mission1/Broom") && knife.anchoredPosition == Vector2.zero);
        s.Do("drag Mission1/Broom 20 30");
        Assert.True(Shown("Mission1/Broom"));
        s.Do("drag Mission1/Broom 50 -50");
        Assert.Equal(new Vector2(50, -50), knife.anchoredPosition);
        Assert.False(Shown("Mission1/Broom"));
        s.AssertNoErrors();
    }

    [Fact]
    public void Drag_FireCutsMission2sFuseInItsZone_AndSnapsBack()
    {
        // The soil bomb's fire, a part of the Mission2 prefab.
        var s = new Session().Do("part Mission2 MisssionBomb2 Fire");
        var m2 = (Mission2)s.Start(MissionName.Mission2).Mission;
        Transform fire = m2.transform.Find("Fire");
        // At -150 -100 the fire is outside the fuse's zone and the fuse stays. At 80 -75 the fire
        // cuts it: the broken line replaces the line, isRemoveTimeBomb is set, and the fire
        // returns to zero.
        s.Do("drag Mission2/Fire -150 -100");
        Assert.True(m2.timeBombLine.gameObject.activeSelf && !m2.isRemoveTimeBomb);
        s.Do("drag Mission2/Fire 80 -75");
        Assert.True(m2.isRemoveTimeBomb && m2.timeBombBreakLine.gameObject.activeSelf && !m2.timeBombLine.gameObject.activeSelf);
        Assert.True(Near(Vector3.zero, fire.localPosition));
        s.AssertNoErrors();
    }

    // ---- hold and direction buttons ----

    [Fact]
    public void Buttons_TouchButtonForwardsPressAndRelease_DirectionButtonSendsItsWay()
    {
        // The machine's hold button, a part of the Mission16 prefab.
        var s = new Session().Do("part Mission16 TouchButton Machine");
        var m16 = (Mission16)s.Start(MissionName.Mission16).Mission;
        s.Do("tap Mission16 Btn_GetItem M16GameHammer", "tap " + Slot("M16GameHammer") + " Btn_ItemClick");
        // Holding the machine for 0.4 seconds with the game hammer selected shows the power gauge;
        // releasing hides it and puts M9WaterGun in the bag.
        s.Do("press Mission16/Machine", "wait 0.4");
        Assert.True(m16.m_powerGaugesObject.activeSelf);
        s.Do("release Mission16/Machine");
        Assert.False(m16.m_powerGaugesObject.activeSelf);
        Assert.True(Shown(Slot("M9WaterGun")));
        // The left button, a part of the Mission20 prefab.
        s.Do("part Mission20 MoveDirectionButton Left", "set Mission20/Left MoveDirectionButton buttonVector left");
        var m20 = (Mission20)s.Start(MissionName.Mission20).Mission;
        // Holding left for 0.6 seconds tilts the head to 10 degrees about z, and releasing brings
        // it back to 0 within 0.6 seconds, compared to 2 decimals.
        s.Do("press Mission20/Left", "wait 0.6");
        Assert.Equal(10, m20.m_playerHeadImage.transform.localEulerAngles.z, 2);
        s.Do("release Mission20/Left", "wait 0.6");
        Assert.Equal(0, m20.m_playerHeadImage.transform.localEulerAngles.z, 2);
        s.AssertNoErrors();
    }

    // ---- props ----

    [Fact]
    public void Props_CloneCopiesEveryField()
    {
        // Each public field gets a value from its index: strings get "v" plus the index, enums the
        // member with value 1, and other types i + 1 converted, so field 2 of an int type holds 3.
        var props = new Props();
        var fields = typeof(Props).GetFields();
        for (int i = 0; i < fields.Length; i++)
        {
            Type t = fields[i].FieldType;
            fields[i].SetValue(props, t == typeof(string) ? "v" + i : t.IsEnum ? Enum.ToObject(t, 1) : Convert.ChangeType(i + 1, t));
        }
        // Clone must return a new object whose every field equals the source's.
        Props copy = props.Clone();
        Assert.NotSame(props, copy);
        Assert.All(fields, f => Assert.Equal(f.GetValue(props), f.GetValue(copy)));
    }

    // ---- the rules ----

    [Fact]
    public void Rule_AMissionEndsOnce()
    {
        // The explosion's clip relay, a part of the Mission1 prefab.
        var s = new Session().Do(Session.ExplosionRelay(MissionName.Mission1));
        WinMission1(s);
        MissionBase m = s.Mission;
        // After the win, a second success event and a bombOver event change nothing: the succeed
        // clip plays once, the state stays GameSucceed and no failure window opens.
        s.Do("event Mission1/bombPop setSucceed", "event Mission1/m_explodeObjectAnimator bombOver");
        Assert.Single(EngineLoop.PlayedClips, SoundName.succeed.ToString());
        Assert.Equal(GameState.GameSucceed, m.gameState);
        Assert.False(s.IsOpen(WindowName.Window_Common));
        s.AssertNoErrors();
    }

    [Fact]
    public void Rule_TheCountdownStopsOutsideGameGame()
    {
        var s = new Session();
        // userFireBombForTimeBomb puts Mission2 into GameRemoveBomb, and the timer still reads
        // 00:58 after the 5 second wait.
        var m2 = (Mission2)s.Start(MissionName.Mission2).Do("tap Mission2 userFireBombForTimeBomb", "wait 5").Mission;
        Assert.Equal(GameState.GameRemoveBomb, m2.gameState);
        Assert.Equal("00:58", m2.bombTimeText.text);
    }

    /// <summary>
    /// The box 10, 20, 30, 40 covers x from 10 to 10 + 30 and y from 20 to 20 + 40, edges included:
    /// 10, 40, 20 and 60 are inside, while 9.9, 40.1, 19.9 and 60.1 are outside.
    /// </summary>
    [Theory]
    [InlineData(10, 20, true)]
    [InlineData(40, 60, true)]
    [InlineData(9.9f, 30, false)]
    [InlineData(40.1f, 30, false)]
    [InlineData(20, 19.9f, false)]
    [InlineData(20, 60.1f, false)]
    public void Rule_CollisionBoxHoldsItsEdges(float x, float y, bool inside)
    {
        Assert.Equal(inside, Tools.Unit.Unit.isCollision(x, y, 10, 20, 30, 40));
    }

    /// <summary>
    /// Seconds become zero-padded minutes and seconds: 75 is 1 minute 15, so "01:15", and 600 is
    /// "10:00"; 0 and negative values show "00:00".
    /// </summary>
    [Theory]
    [InlineData(75, "01:15")]
    [InlineData(5, "00:05")]
    [InlineData(600, "10:00")]
    [InlineData(0, "00:00")]
    [InlineData(-3, "00:00")]
    public void Rule_BombTimeIsMinutesAndSeconds(int seconds, string shown)
    {
        Assert.Equal(shown, Tools.Unit.Unit.getBombTime(seconds));
    }
}
