/*
 * A parade puzzle in which clicking the banner cycles npcState through five states: the banner
 * squashes, swaps its text sprite and then BannerEndAnimation updates the NPC costumes, the tip
 * text, the hand-raising loop and the animator. Clicking the NPCs, or the time bomb before they
 * leave, runs NpcAction, which locks touch and plays the animation for the current state. Three of
 * those animations end in OpenFailure through their end handlers. The Sauce state throws money,
 * which reveals two buttons to collect it. With money selected in the Wall state, clicking the
 * NPCs makes them jump away; the bomb then opens m_bombPop, and dismantling it wins.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Mission11 : MissionBase
{

    /// <summary>
    /// Declaration order is the cycle order, and the int value indexes m_billboardTextSprite, so
    /// that array needs one sprite per state in this order.
    /// </summary>
    enum NpcState
    {
        NpcStateNormal,

        NpcStateGay,
        NpcStateWhiteLivesMatter,
        NpcStateSauce,
        NpcStateWall,
    }

    public RectTransform npc1Transform;
    public RectTransform npc2Transform;
    public RectTransform npc3Transform;
    public RectTransform npc2HandTransform;
    public RectTransform npc3HandTransform;
    //npc的父类
    public RectTransform m_npcObjectTransform;
    public RectTransform m_bannerObjectTransform;

    public Image npc2Image;
    public Image npc2HandImage;

    public Animator missionAnimator;

    /// <summary>
    /// These arrays run in parallel with m_npcImage and need at least as many entries.
    /// </summary>
    public Image[] m_npcImage;
    public Image[] m_npcNakedImage;  //裸体;
    public Image[] m_npcHandImage;
    //衣服;
    public Image[] m_clothingImage;

    //横幅;
    public Image m_bannerImage;
    //横幅: 所有文字
    //横幅上的文字;
    public Sprite[] m_billboardTextSprite;
    //横幅上的文字;
    public Image m_billboardTextImage;

    public Button moneyButton;
    public Button moneyButton2;
    public BombPop m_bombPop;
    public Text m_bombTimeText;

    private bool isNpcLeave;
    public FightScript m_fightScript;
    void Start()
    {
        missionStart();
        // npcState starts at its default, NpcStateNormal, so everyone is shown clothed and without
        // costume.
        UpdateNpcDress();
         NpcHandsUp();
         m_bag.GetItem(GameDataManager.GetItemInfo("M1Scissor"), false, false);
        gameState = GameState.GameGame;
        UIRoot.Instance.ShowTop(((int)TextID.TipsParade).ToString());
        // The animator stays off until NpcAction or the Sauce state turns it on.
        missionAnimator.enabled = false;
        // Shows the starting countdown on the bomb text and in the popup.
        updateTime();
    }

    // Update is called once per frame
    void Update()
    {
        setStateUpdate();
    }

    private Sequence npcHandsUpSeq;
    private NpcState npcState;
    public void NpcHandsUp()
    {
        // After a 3 s delay both hands turn to -45 and then to -90 degrees over 1 s in all; -1
        // loops forever, and Restart snaps the hands back at each loop.
        npcHandsUpSeq = DOTween.Sequence();
        npcHandsUpSeq.Insert(0, npc2HandTransform.DOLocalRotate(new Vector3(0, 0, -45), 0.5f));
        npcHandsUpSeq.Insert(0.5f, npc2HandTransform.DOLocalRotate(new Vector3(0, 0, -90), 0.5f));
        npcHandsUpSeq.Insert(0, npc3HandTransform.DOLocalRotate(new Vector3(0, 0, -45), 0.5f));
        npcHandsUpSeq.Insert(0.5f, npc3HandTransform.DOLocalRotate(new Vector3(0, 0, -90), 0.5f));
        npcHandsUpSeq.SetDelay(3);
        npcHandsUpSeq.SetLoops(-1,LoopType.Restart);
    }
    void NpcLeave()
    {
        Sequence seq = DOTween.Sequence();
        // The NPC group hops to x -587 in 10 jumps over 5 s; input is turned back on only when it
        // lands.
        seq.Append(m_npcObjectTransform.DOLocalJump(new Vector3(-587f,0f,0f), 40f, 10, 5).SetEase(Ease.Linear));
        seq.AppendCallback(delegate ()
        {
            isEnabled = true;
        });
    }
    public void OnClickNpc(int tag)
    {
        Debug.Log("OnClickNpc" + isEnabled);
        if (isEnabled)
        {
            if (m_bag.IsSelect("M11Money1") || m_bag.IsSelect("M11Money2"))
            {
                // Money only helps in the Wall state; in any other state the click falls through
                // to NpcAction.
                if (npcState == NpcState.NpcStateWall)
                {
                     NpcLeave();
                    m_bag.UseItem(true);
                    isNpcLeave = true;
                    isEnabled = false;
                    return;
                }
            }
            NpcAction();
        }
    }

    public void OnClickTimeBomb()
    {
        Debug.Log("OnClickTimeBomb");
        // Once the NPCs have left, the bomb opens its popup; before that, a click while enabled
        // triggers the NPCs just as clicking them does.
        if (isNpcLeave)
        {
            m_bombPop.Btn_Open();
        }
        else if (isEnabled)
        {
            NpcAction();
        }
    }

    public void OnClickBanner()
    {
        Debug.Log("OnClickBanner" + isEnabled);
        if (isEnabled)
        {
           
            // Input stays off until BannerEndAnimation turns it back on.
            isEnabled = false;
                        
             // Wraps after the last state: from Wall (4), adding 1 gives 5, which becomes Normal.
             npcState += 1;
            if (npcState > NpcState.NpcStateWall)
            {
                npcState = NpcState.NpcStateNormal; 
            }
            BannerAnimation();
        }
        Debug.Log("OnClickBanner " + npcState);
    }
   //文字的动画
   public void BannerAnimation()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        Sequence seq = DOTween.Sequence();
        // The banner squashes to 0.08 of its width over 0.5 s, swaps its text while narrow, then
        // grows back to full width.
        seq.Append(m_bannerImage.transform.DOScaleX(0.08f, 0.5f));
        seq.AppendCallback(delegate ()
        {
            //更换文字
            m_billboardTextImage.sprite = m_billboardTextSprite[((int)npcState)];
        });
        seq.Append(m_bannerImage.transform.DOScaleX(1f, 0.5f));
        seq.AppendCallback(delegate ()
        {
            BannerEndAnimation();
        });
    }
    public void BannerEndAnimation()
    {
        Debug.Log("BannerEndAnimation" + npcState);
        isEnabled = true;
        UpdateNpcDress();        
        // Hands are raised in the Normal, Gay and Wall states and paused in the other two; the Gay
        // state shows no tip.
        switch (npcState)
        {
            case NpcState.NpcStateNormal:

                {
                    UIRoot.Instance.ShowTop(((int)TextID.TipsParade).ToString());
                    npcHandsUpSeq.Play();
                    break;
                }
            case NpcState.NpcStateGay:
                {

                    npcHandsUpSeq.Play();
                    break;
                }
            case NpcState.NpcStateWhiteLivesMatter:
                {
                    UIRoot.Instance.ShowTop(((int)TextID.TipsWhiteLivesMatter).ToString());
                    npcHandsUpSeq.Pause();
                    break;
                }
            case NpcState.NpcStateSauce:
                {
                    UIRoot.Instance.ShowTop(((int)TextID.TipsSzechuanSauce).ToString());
                    npcHandsUpSeq.Pause();
                    break;
                }
            case NpcState.NpcStateWall:
                {
                    UIRoot.Instance.ShowTop(((int)TextID.TipsOccupyWallStreet).ToString());
                    npcHandsUpSeq.Play();
                    break;
                }
        }

        // Only the Sauce state runs an animation on its own here; ThrowMoneyEndAnimation then
        // shows the money buttons.
        if (npcState == NpcState.NpcStateSauce)
        {
            missionAnimator.enabled = true;
            missionAnimator.Play("ThrowMoneyAnimation");
        }
        else
        {
            missionAnimator.enabled = false;
        }
    }
    //  接吻结束动画
    public void KissEndAnimation()
    {
        OpenFailure();
    }
    //白左动画
    public void WhiteMatterEndAnimation()
    {
        OpenFailure();
    }
    //辣酱动画
    public void SauceEndAnimation()
    {
        OpenFailure();
    }
    //玩家移动结束动画
    public void PlayerMoveEndAnimation()
    {
        m_fightScript.PlayFightAnimation(1);
    }
    public void ThrowMoneyEndAnimation()
    {
        moneyButton.gameObject.SetActive(true);
        moneyButton2.gameObject.SetActive(true);
    }
    void UpdateNpcDress()
    {
        Debug.Log("UpdateNpcDress " + npcState);
        for (int i = 0; i < m_npcImage.Length; i++)
        {
            Image p_image = m_npcImage[i];
            Image p_nakedimage = m_npcNakedImage[i];
            // NpcStateGay swaps each NPC to its naked image, and clothing shows only in
            // NpcStateWhiteLivesMatter.
            if (npcState == NpcState.NpcStateGay)
            {
                p_nakedimage.gameObject.SetActive(true);
                p_image.gameObject.SetActive(false);
            }
            else
            {
                p_nakedimage.gameObject.SetActive(false);
                p_image.gameObject.SetActive(true);
            }
            m_clothingImage[i].gameObject.SetActive(npcState == NpcState.NpcStateWhiteLivesMatter);
        }
       
    }
    //获得金钱
    public void Btn_GetItem(string itemName)
    {
        Debug.Log("Btn_GetItem  itemName" + itemName);
        // The matching button is hidden, but any name is still added to the bag.
        if (itemName.Equals("M11Money1"))
        {
            moneyButton.interactable = false ;
            moneyButton.gameObject.SetActive(false) ;
        }
        else if (itemName.Equals("M11Money2"))
        {
            moneyButton2.interactable = false ;
            moneyButton2.gameObject.SetActive(false) ;
        }

        m_bag.GetItem(GameDataManager.GetItemInfo(itemName), true,false);
    }
    public override void updateTime()
    {
        // Either object may be unassigned, so each is checked before use.
        if (m_bombTimeText)
        {
            m_bombTimeText.text = Tools.Unit.Unit.getBombTime(countdownTime);
        }
        if (m_bombPop)
        {
            m_bombPop.bomeBigTime = countdownTime;
        }
    }
    public override void timeOver()
    {
        base.timeOver();

        // Disabling the animator stops any NPC animation still running when time runs out.
        missionAnimator.enabled = false;
    }
    public override void BombDismantle()
    {
        gameState = GameState.GameSucceed;
    }
    public void NpcAction()
    {
        isEnabled = false;
        Debug.Log("NpcAction" + npcState);
        // Turned back on because BannerEndAnimation turns it off in every state except Sauce.
        missionAnimator.enabled = true;
        switch (npcState)
        {
            // Normal and Wall play the same animation; every state also locks touch.
            case NpcState.NpcStateNormal:
                {
                    // npc举旗帜;
                    missionAnimator.Play("WallStreetAnimation");
                    setTouchLose(true, true);
                    break;
                }
            case NpcState.NpcStateGay:
                {
                    missionAnimator.Play("NpcKissAnimation");
                    setTouchLose(true, true);
                    break;
                }
            case NpcState.NpcStateWhiteLivesMatter:
                {
                    missionAnimator.Play("WhiteMatterAnimation");
                    //举横幅;
                    setTouchLose(true, true);
                    break;
                }
            case NpcState.NpcStateSauce:
                {
                    missionAnimator.Play("SauceAnimation");
                    setTouchLose(true, true);
                    break;
                }
            case NpcState.NpcStateWall:
                {
                    missionAnimator.Play("WallStreetAnimation");
                    setTouchLose(true, true);
                    break;
                }
        }
    }
}
