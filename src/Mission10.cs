/*
 * A claw-machine puzzle: the left and right buttons step the claw along four positions, and
 * confirm runs a DOTween grab that lifts the prize under the claw and carries it to the chute.
 * Input is gated by isAction, and m_isPickUp marks the window while the right-hand prize
 * (hulkTransform) is being carried. A knock with the selected M9Hammer shakes the machine and
 * counts up m_knockCount; a knock during that window kills seqPrizeClaw and diverts the prize onto
 * the bomb for success. The second knock shows screenBadImage, and the third brings the boss and
 * the fight.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Mission10 : MissionBase
{
    public Image tongsImage;//铲子
    public RectTransform tongsTransform;//铲子

    //枭雄角色
    public RectTransform pikachuTransform;
    public RectTransform bombTransform;
    public RectTransform hulkTransform;
    public RectTransform bossTransform;
    public RectTransform playerTransform;
    public RectTransform machineTransform;


    /// <summary>
    /// Positions ordered from None to Right; updateDirection maps them to local x -110, -25, 52 and
    /// 122, and None grabs nothing.
    /// </summary>
    enum DirectionState
    {
        directionNone,
        directionLeft,
        directionCentre,
        directionRight,

    }
    private DirectionState directionState;

    void Start()
    {
        missionStart();
        directionState = DirectionState.directionNone;
    }

    void Update()
    {
        setStateUpdate();
    }
    public void OnClickLeft()
    {
        Debug.Log("OnClickLeft");
        // The same isAction guard is in all three claw buttons, so they do nothing while a grab or
        // a shake sequence runs.
        if (isAction) return;
        SoundManager.Instance.PlayEffect(SoundName.button);
        // Left steps one position toward None; in None no branch matches, so the state stays and
        // updateDirection only re-issues the tween to -110.
        if (directionState == DirectionState.directionLeft)
        {
            directionState = DirectionState.directionNone;
        }
        else if (directionState == DirectionState.directionRight)
        {
            directionState = DirectionState.directionCentre;

        }
        else if (directionState == DirectionState.directionCentre)
        {
            directionState = DirectionState.directionLeft;
        }
        updateDirection();
    }
    public void OnClickRight()
    {
        Debug.Log("OnClickRight");
        if (isAction) return;
        SoundManager.Instance.PlayEffect(SoundName.button);
        // Right steps one position toward Right; already in Right, the state stays.
        if (directionState == DirectionState.directionNone)
        {
            directionState = DirectionState.directionLeft;
        }
        else if (directionState == DirectionState.directionLeft)
        {
            directionState = DirectionState.directionCentre;

        }
        else if (directionState == DirectionState.directionCentre)
        {
            directionState = DirectionState.directionRight;
        }
        updateDirection();
    }
    public void OnClickConfirm()
    {
        Debug.Log("OnClickConfirm");
        if (isAction) return;
        SoundManager.Instance.PlayEffect(SoundName.button);
        PrizeClawAnimation();
    }
    //点击机器
    public void OnClickMachine()
    {
        Debug.Log("OnClickmachine");
        // There is no isAction guard here, so knocks are accepted during a grab, which is the case
        // doKnockScene handles.
        if (m_bag.IsSelect("M9Hammer"))
        {
            SoundManager.Instance.PlayEffect(SoundName.hammer);
            //震动animation
            MachineShake();
            // MachineShake increments m_knockCount before doKnockScene reads it, so a knock that
            // makes the count 3 never appends the success callback.
            doKnockScene();


        }
    }
    void updateDirection()
    {
        switch (directionState)
        {
            case DirectionState.directionNone:
                {
                    tongsTransform.DOLocalMoveX(-110f, 1);
                    break;
                }
            case DirectionState.directionLeft:
                {
                    tongsTransform.DOLocalMoveX(-25f, 1);
                    break;
                }
            case DirectionState.directionCentre:
                {
                    tongsTransform.DOLocalMoveX(52f, 1f);
                    break;
                }

            case DirectionState.directionRight:
                {
                    tongsTransform.DOLocalMoveX(122f, 1);
                    break;
                }
        }
    }
    //抓娃娃动画
    void PrizeClawAnimation()
    {
        Debug.Log("PrizeClawAnimation");
        // Local y values: the claw goes down from about 305 to 166, and a grabbed prize rises to
        // 115; chuteX and chuteY are the drop point.
        float topHeight = 305;
        float bottomHeight = 166;
        float dropHeight = 115;
        isAction = true;
        float kickTime = 2;
        float chuteY = -212;
        float chuteX = -106;

        // Kept in seqPrizeClaw so doKnockScene can kill it and BossComing can pause it.
        Sequence seq = seqPrizeClaw = DOTween.Sequence();
        seq.Append(tongsTransform.DOLocalMoveY(bottomHeight, kickTime));

        // Inserting at kickTime starts the rise just as the 2 s descent ends; a prize inserted at
        // the same time rises with the claw, and both finish at 4 s.
        seq.Insert(kickTime, tongsTransform.DOLocalMoveY(topHeight, kickTime));
        float pickTime = 2f;
        if (directionState != DirectionState.directionNone)
        {
            switch (directionState)
            {
                case DirectionState.directionLeft:
                    {
                        // Once the prize at Left has been delivered it is not moved again, so
                        // later grabs there come up empty; the bomb at Centre has no such flag.
                        if (!m_isPikachuDroput)
                        {
                            seq.Insert(kickTime, pikachuTransform.DOLocalMoveY(dropHeight, kickTime));
                        }
                        pickTime = 2f;
                        break;
                    }
                case DirectionState.directionCentre:
                    {
                        seq.Insert(kickTime, bombTransform.DOLocalMoveY(dropHeight, kickTime));
                        // Farther positions take longer to carry back: 2, 2.5 or 3 s to chuteX
                        // -106.
                        pickTime = 2.5f;
                        break;
                    }

                case DirectionState.directionRight:
                    {

                        if (!m_isHulkDroput)
                        {
                            seq.Insert(kickTime, hulkTransform.DOLocalMoveY(dropHeight, kickTime));
                        }
                        pickTime = 3f;
                        break;
                    }
            }
            // m_isPickUp is true only during the carry from Right, which is the window
            // doKnockScene checks.
            seq.AppendCallback(delegate ()
            {
                if (directionState == DirectionState.directionRight)
                {
                    m_isPickUp = true;
                }
            });
            seq.Append(tongsTransform.DOLocalMoveX(chuteX, pickTime));
            seq.AppendCallback(delegate ()
            {
                if (directionState == DirectionState.directionRight)
                {
                    m_isPickUp = false;
                }
            });
            switch (directionState)
            {
                case DirectionState.directionLeft:
                    {
                        if (!m_isPikachuDroput)
                        {
                            // The sequence is 4 s long when the claw's X move is appended, so
                            // inserting at 4 with the same pickTime moves the prize in step; for
                            // Right, both run from 4 s to 7 s.
                            seq.Insert(4, pikachuTransform.DOLocalMoveX(chuteX, pickTime));
                            // Appended after the callback that clears m_isPickUp, so the 1 s fall
                            // to y -212 starts only once the carry ends.
                            seq.Append(pikachuTransform.DOLocalMoveY(chuteY, 1));
                        }
                        break;
                    }
                case DirectionState.directionCentre:
                    {
                        seq.Insert(4, bombTransform.DOLocalMoveX(chuteX, pickTime));
                        seq.Append(bombTransform.DOLocalMoveY(chuteY, 1));
                        break;
                    }
                case DirectionState.directionRight:
                    {
                        if (!m_isHulkDroput)
                        {
                            seq.Insert(4, hulkTransform.DOLocalMoveX(chuteX, pickTime));
                            seq.Append(hulkTransform.DOLocalMoveY(chuteY, 1));
                        }
                        break;
                    }
            }
            // Unlocks input, marks the prize as delivered and enables its button, or bursts the
            // bomb; directionState resets without updateDirection, so the claw rests at chuteX
            // -106, close to the None x of -110.
            seq.AppendCallback(delegate ()
            {
                isAction = false;
                Debug.Log("AppendCallback 111" );
                if (directionState == DirectionState.directionLeft)
                {
                    if (!m_isPikachuDroput)
                    {
                        m_isPikachuDroput = true;
                        m_pikachuButton.interactable = true;
                    }
                }
                else if (directionState == DirectionState.directionRight)
                {
                    if (!m_isHulkDroput)
                    {
                        m_isHulkDroput = true;
                        m_hulkButton.interactable = true;
                    }
                }
                else if (directionState == DirectionState.directionCentre)
                {
                    m_soilBomb.bursterBomb();
                }
                directionState = DirectionState.directionNone;

                
            });

        }
        else
        {
            seq.AppendCallback(delegate ()
            {
                isAction = false;
            });
        }
    }

    /// <summary>
    /// Counts every hammer knock for the whole mission and is never reset.
    /// </summary>
    private int m_knockCount;
    //点击机器的震动;
    void MachineShake()
    {
        m_knockCount++;
        // Blocks claw buttons for the one-second shake; the callback clears it only if no grab was
        // already running, whatever the count.
        bool wasAction = isAction;
        isAction = true;
        Sequence seq = DOTween.Sequence();
        // A 1 s shake with strength 10 on x and y, vibrato 10 and randomness 90.
        seq.Append(machineTransform.DOShakePosition(1, new Vector3(10, 10, 0), 10, 90));
        seq.AppendCallback(delegate ()
        {
            // A knock that makes the count 2 shows screenBadImage; 3 or more brings the boss and
            // uses the hammer, but only if it is still selected.
            if (m_knockCount == 2)
            {
                screenBadImage.gameObject.SetActive(true);
            }
            else if (m_knockCount >= 3)
            {
                if (m_bag.IsSelect("M9Hammer"))
                {
                    BossComing();
                    m_bag.UseItem(true);
                }
            }
            if (!wasAction)
            {
                isAction = false;
            }
        });
    }
    //震动三次 boss出现
    void BossComing()
    {
        setTouchLose(true ,true);
        m_bossSprite.gameObject.SetActive(true);
        // Freezes any running grab so nothing moves while the boss jumps to (107, -227) in 6 hops
        // over 2 s.
        seqPrizeClaw.Pause();
        Sequence seq = DOTween.Sequence();
        seq.Append(m_bossSprite.transform.DOLocalJump(new Vector3(107, -227, 0), 40, 6, 2).SetEase(Ease.Linear));
        seq.AppendCallback(delegate ()
        {
            Destroy(m_bossSprite);
            m_playerSprite.gameObject.SetActive(false);
            m_fightScript.PlayFightAnimation(1);
             
        });
    }
    //获得锤子
    public void Btn_GetItem(string itemName)
    {
        Debug.Log("Btn_GetItem  itemName" + itemName);
        // Only M9Hammer is handled; other names are ignored.
        if (itemName.Equals("M9Hammer"))
        {
            Destroy(m_hammerImage);
            m_bag.GetItem(GameDataManager.GetItemInfo(itemName), true, false);
        }
    }

    private Sequence seqPrizeClaw;
void doKnockScene()
    {
        if (directionState == DirectionState.directionRight)
        {
            if (m_isPickUp && isAction)
            {
                // Only while the prize is still right of x -21 on its way to -106, so late knocks
                // in the carry do nothing.
                if (hulkTransform.localPosition.x > -21)
                {
                    // Kill(false) drops the grab without completing it, so its final callback
                    // never runs: m_isHulkDroput stays false, and isAction stays set because
                    // MachineShake saw it set and will not clear it.
                    seqPrizeClaw.Kill(false);
                    seqPrizeClaw = DOTween.Sequence();
                    // Over 2 s the prize moves to (54, -34) while turning -90 degrees; then
                    // ExtinctBomb is called and, after a 2 s pause, success follows if the count
                    // was under 3, about 4 s after the knock.
                    seqPrizeClaw.Append(hulkTransform.DOLocalMove(new Vector3(54, -34, 0), 2f));
                    seqPrizeClaw.Join(hulkTransform.DOLocalRotate(new Vector3(0, 0, -90), 2f));
            seqPrizeClaw.AppendCallback(delegate ()
            {
                soilBombScript.ExtinctBomb();
            });
                    seqPrizeClaw.AppendInterval(2f);
                    Debug.Log("m_knockCount" + m_knockCount);
                    if (m_knockCount < 3)
                    {
                        seqPrizeClaw.AppendCallback(delegate ()
                        {
                            Debug.Log("GameState.GameSucceed");
                            gameState = GameState.GameSucceed;
                        });
                    }
                }
            }

        }
    }
    //胡克攻击结束动画
    public void HulkAttackOverAnimation()
    {
        // Ends the mission in failure; OnClickHulk starts the animation this follows.
        gameState = GameState.GameFailure;
    }
    public SoilBombScript soilBombScript;

    /// <summary>
    /// Set while a grab or shake runs, and checked by the claw buttons.
    /// </summary>
    private bool isAction;
    public Button m_pikachuButton;
    public Button m_hulkButton;
    /// <summary>
    /// Set when the prize reaches the chute; they stop further grabs of it and enable its button.
    /// </summary>
    private bool m_isHulkDroput;
    private bool m_isPikachuDroput;
    private bool m_isPickUp;
    private bool m_isBossComing;
    public Sprite playerStandSprite;
    public Image m_playerSprite;
    public Image m_bossSprite;
    public Image m_hammerImage;
    public Image[] m_pkImages;
    public FightScript m_fightScript;
    public Image screenBadImage;
    public Animator missionAnimator;
   public Animator m_explodeAnimator;

   

    public override void SoilBombExplode()
    {
        Debug.Log("SoilBombExplode");
       // The explosion is placed 100 left of and 150 below the bomb; a bomb at the chute (-106,
       // -212) puts it at (-206, -362).
       m_explodeAnimator.gameObject.transform.localPosition = new Vector3(bombTransform.localPosition.x-100,bombTransform.transform.localPosition.y-150,0);
        m_explodeAnimator.Play("ExplodeAnimation");
    }
    public void OnClickPikachu()
    {
        // Locks touch through setTouchLose before the animation, as OnClickHulk does.
        setTouchLose(true, true);
        missionAnimator.Play("ElectricityAnimation");
    }
    public void OnClickHulk()
    {
        setTouchLose(true, true);
        // The prize image is hidden so that only the animated attack shows.
        hulkTransform.gameObject.SetActive(false);
        missionAnimator.Play("HulkAttackAnimation");
    }
}
