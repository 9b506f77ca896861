/*
 * Runs a bathing-room puzzle in which the player picks up and places shampoo, drags items onto
 * targets and times curtain openings while an NPC repeatedly reaches out. A 10-second tween
 * started in Start makes the NPC reach. NpcObjectScipt's handlers call OpenCurtainOn,
 * OpenCurtainOff and circulateFeelItem, and OpenCurtainOff reads the flags set by the touch and
 * drag handlers to choose success, a scream or another reach. isBombFireLine, isThrowBomb,
 * isGetShampoo and isPlaceShampoo are only ever set to true; isPlaceBomb is toggled together with
 * isLand by itemPickDown.
 */
using System;
using DG.Tweening;
using Tools.Unit;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Mission7 : MissionBase
{
    public Image shampooImage;
    private Vector3 shampooPoint;

    public Image curtainOff;

    //反坦克手雷动画
    public Animator antitankGrenadeAnimator;

    //NPC动画
    public Animator npcAnimator;

    public Animator npcScreamingAnimator;

    //土炸弹
    public GameObject soilBomb;
    public Image touchImage;
    public Image touchLandImage;

    //手镯
    public Image braceletImage;

    //反坦克手雷
    public Image antitankGrenadeImage;

    //是否开过帘子 第一次开为泡沫
    private bool isOpenCurtainOff;

    //第一次buff土炸弹
    private bool isBombFireLine;


    private bool isGetShampoo;

    //是否放了香波
    private bool isPlaceShampoo;

    //是否放了炸弹
    private bool isPlaceBomb;


    bool isLand = true;


    //第二次buff
    private bool isThrowBomb;

    //二次buff次数
    private int feelCount;

    // Use this for initialization
    void Start()
    {
        missionStart();
        startTime();
        SoundManager.Instance.PlayEffect(SoundName.bathing);

        // Saved once before any drag, so itemPickDown can snap a dropped item to where the shampoo
        // image started.
        shampooPoint = shampooImage.rectTransform.position;
    }

    // Update is called once per frame
    void Update()
    {
        setStateUpdate();
        switch(gameState)
        {
            case GameState.GameGame://游戏状态下
               
                break;
            case GameState.GameBomb://爆炸状态下
               
                break;
            // Both end states switch off the two NPC animators on every frame, so no further reach
            // or scream plays after the result.
            case GameState.GameSucceed://胜利状态
                npcAnimator.enabled = false;
                npcScreamingAnimator.enabled = false;
                break;
            case GameState.GameFailure://失败状态
                npcAnimator.enabled = false;
                npcScreamingAnimator.enabled = false;
                break;
        }
    }

    /// <summary>
    /// 放香波 第一次拉帘子 开出泡泡
    /// </summary>
    public void touchButton()
    {
        // Acts only when the shampoo is the selected bag item. It is consumed, and the placed flag
        // lets OpenCurtainOff end in success once the grenade has been thrown.
        if (m_bag.IsSelect("M7Shampoo"))
        {
            shampooImage.gameObject.SetActive(true);
            m_bag.UseItem(true);
            isPlaceShampoo = true;
        }
    }

    /// <summary>
    /// 反坦克手雷点击
    /// </summary>
    public void TouchantitankGrenade()
    {
        // Tapping the grenade before the shampoo is placed sets it off. The blast is moved 200
        // left of and 250 above the grenade, so a grenade at (100, 0) puts the blast at (-100,
        // 250). Destroy here removes the Image component, not its GameObject.
        if (!isPlaceShampoo)
        {
            m_explodeObjectAnimator.gameObject.transform.localPosition = new Vector3(
                antitankGrenadeImage.transform.localPosition.x - 200,
                antitankGrenadeImage.transform.localPosition.y + 250, 0);
            Destroy(antitankGrenadeImage);
            m_explodeObjectAnimator.Play("ExplodeAnimation");
        }
    }

    public void playBomb()
    {
        // With the fuse unlit, the grenade goes off and the state becomes GameBomb. With it lit,
        // only the bracelet is hidden and the grenade animation stops.
        if (!isBombFireLine)
        {
            gameState = GameState.GameBomb;
            m_explodeObjectAnimator.Play("ExplodeAnimation");
            antitankGrenadeImage.gameObject.SetActive(false);
            antitankGrenadeAnimator.enabled = false;
        }
        else
        {
            braceletImage.gameObject.SetActive(false);
            antitankGrenadeAnimator.enabled = false;
        }
    }


    

    public void Btn_GetItem(string itemName)
    {
        Debug.Log("Btn_GetItem  itemName" + itemName);

        // Only the shampoo pickup hides its scene image and unlocks the first drop in
        // itemPickDown. Every name is then passed on to the bag window.
        if (itemName.Equals("M7Shampoo"))
        {
            shampooImage.gameObject.SetActive(false);
            isGetShampoo = true;
        }


        WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag)
            .GetItem(GameDataManager.GetItemInfo(itemName), true);
    }



    /// <summary>
    /// The drop target alternates between touchImage while isLand is true and touchLandImage after
    /// a placement, so an item can be placed and then taken back. Which item is dragged is not
    /// checked.
    /// </summary>
    public override void itemPickDown(ItemPickUpBase itemBase)
    {
        RectTransform itemRect=itemBase.gameObject.GetComponent<RectTransform>();
        RectTransform targetRect = touchLandImage.gameObject.GetComponent<RectTransform>();
        if(isLand)
        {
             targetRect = touchImage.gameObject.GetComponent<RectTransform>();
        }
        // The target's corner is derived from its centre: a 100×60 target at (0, 0) gives the
        // corner (-50, -30). The item's local position is then tested against that box.
        bool isColl = Unit.isCollision(itemRect.localPosition.x, itemRect.localPosition.y, targetRect.localPosition.x-targetRect.sizeDelta.x/2, targetRect.localPosition.y-targetRect.sizeDelta.y/2, targetRect.sizeDelta.x, targetRect.sizeDelta.y);
        if (isColl)
        {
            if(isLand)
            {
                // A first drop before the shampoo has been picked up does nothing and leaves
                // isLand true.
                if (isGetShampoo)
                {
                    isLand = false;
                    isPlaceBomb = true;
                    itemBase.setStopPoint(shampooPoint);
                }
            }
            else
            {
                // Dropping on touchLandImage undoes the placement, so OpenCurtainOff no longer
                // extinguishes the bomb.
                isPlaceBomb = false;
                isLand = true;
                itemBase.setStopPoint(new Vector3(0, -0.2f, 0));
            }
      
        }
    }


    public override void itemPickMove(ItemPickUpBase itemBase)
    {
        RectTransform itemRect = itemBase.gameObject.GetComponent<RectTransform>();
        RectTransform braceletRect = braceletImage.gameObject.GetComponent<RectTransform>();
        // The bracelet's position is tested against the dragged item's box. That box starts at the
        // item's own position and is 40 taller than the item.
        bool isColl = Unit.isCollision(braceletRect.localPosition.x, braceletRect.localPosition.y, itemRect.localPosition.x, itemRect.localPosition.y, itemRect.sizeDelta.x, itemRect.sizeDelta.y + 40);
        if (isColl)
        {
            // The fuse is lit only once and later contact is ignored. The lit flag changes what
            // playBomb, startTime and OpenCurtainOff do.
            if (!isBombFireLine)
            {
                isBombFireLine = true;
                antitankGrenadeAnimator.Play("AntitankGrenadeAnimation");
                SoundManager.Instance.PlayEffect(SoundName.blowing);
            }
        }
    }

    private void playNpcScreaming()
    {
        // Outside GameGame, that is after success, failure or the bomb state, the scream is
        // skipped.
        if (gameState == GameState.GameGame)
        {
            setTouchLose(true, true);
            npcAnimator.gameObject.SetActive(false);
            npcScreamingAnimator.gameObject.SetActive(true);
            npcScreamingAnimator.Play("NpcScreamingAnimation");
            SoundManager.Instance.PlayEffect(SoundName.scream);
        }
    }

    /// <summary>
    /// 火性灭土炸弹
    /// </summary>
    private void extinctBomb()
    {
        // Kills any tweens targeting the NPC animator before switching it to the bomb animation.
        DOTween.Kill(npcAnimator);
        npcAnimator.Play("NpcBombAnimation");
        Destroy(soilBomb);
    }


    private void startTime()
    {
        Sequence mySequence = DOTween.Sequence();
        // After 10 seconds the NPC reaches out in both branches. The grenade animation also plays,
        // but only if the fuse is unlit and nothing has been thrown yet.
        mySequence.InsertCallback(10, delegate ()
        {
            if (!isBombFireLine)
            {
                npcAnimator.Play("NpcTakeAnimation");
                if (!isThrowBomb)
                {
                    antitankGrenadeAnimator.Play("AntitankGrenadeAnimation");
                }
            }
            else
            {
                npcAnimator.Play("NpcTakeAnimation");
            }
        });
    }



    public void circulateFeelItem()
    {
        // Marks the second stage, so later OpenCurtainOff calls count toward feelCount instead of
        // checking the bomb.
        isThrowBomb = true;
        npcAnimator.Play("NpcTakeAnimation");
    }

    public void OpenCurtainOff()
    {
        
        // Does nothing until the bracelet drag has lit the fuse.
        if (isBombFireLine)
        {
            if (isThrowBomb)
            {
                // Counted before the checks. Without shampoo, the fourth opening (feelCount 4 > 3)
                // triggers the scream, and openings one to three restart the reach.
                feelCount++;
                if (isPlaceShampoo)
                {
                    setTouchLose(true, true);
                    Destroy(shampooImage);
                    npcAnimator.Play("NpcAnimation");
                    Sequence mySequence = DOTween.Sequence();
                    // Touch is disabled and the NPC's plain animation starts at once; success is
                    // set 2 seconds later.
                    mySequence.InsertCallback(2, delegate ()
                    {
                        gameState = GameState.GameSucceed;
                    });
                }
                else if (feelCount > 3)
                {
                    playNpcScreaming();
                }
                else
                {
                    npcAnimator.Play("NpcTakeAnimation");
                }
            }
            else
            {
                // A placed bomb is extinguished, which plays the bomb animation that leads into
                // circulateFeelItem.
                if (isPlaceBomb)
                {
                    extinctBomb();
                }
                else
                {
                    // If the shampoo image is showing, it is hidden and the NPC returns to its
                    // plain animation. Otherwise the NPC screams after a 2-second delay.
                    if (shampooImage.gameObject.activeSelf)
                    {
                        shampooImage.gameObject.SetActive(false);
                        npcAnimator.Play("NpcAnimation");
                    }
                    else
                    {
                        Sequence mySequence = DOTween.Sequence();
                        mySequence.InsertCallback(2, delegate()
                        {
                            playNpcScreaming();
                        });
                    }
                }
            }
        }
    }


    public void OpenCurtainOn()
    {
        curtainOff.gameObject.SetActive(false);
    }
    
    public override void SoilBombExplode()
    {
        Debug.Log("Mission3 SoilBombExplode");
        MissionManager.Instance.ClosePop();
        
        // The blast is played and then moved to the fixed spot (-240, 33).
        m_explodeObjectAnimator.Play("ExplodeAnimation");
        m_explodeObjectAnimator.gameObject.transform.localPosition=new Vector3(-240,33,0);
    }

}
