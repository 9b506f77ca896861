/*
 * Runs a scene puzzle as a chain of gated pickups and taps. Giving the picked-up money to the NPC
 * sets m_isGetMoney, which unlocks the fork. The fork used on the grass yields the grass. Grass
 * fed to the tub plays a grazing clip, and CowGrazeEndAnimation then sets m_isGetFeed, which lets
 * the tub be taken. Clips report back through the public end-callback methods, and several wrong
 * moves call setTouchLose or set gameState to GameFailure.
 */
using DG.Tweening;
using DG.Tweening.Core;
using Tools.Unit;
using UnityEngine;
using UnityEngine.UI;

public class Mission12 : MissionBase
{
    public Image m_moneyImage;
    public Image m_moneyTouch;
    public Image m_tubImage;
    public Image m_tubGrassImage;
    public Image m_grassImage;
    public Image m_forkImage;
    public Image m_radarImage;
    public Animator m_missionAnimator;

    /// <summary>
    /// Set when the money is given to the NPC. It gates the fork pickup and the NPC's failure walk.
    /// </summary>
    private bool m_isGetMoney = false;
    /// <summary>
    /// Set only by CowGrazeEndAnimation. It turns the tub from a feeding target into a pickup and
    /// lets cow taps count.
    /// </summary>
    private bool m_isGetFeed = false;

    /// <summary>
    /// Counts cow taps after feeding. Only the third tap triggers anything, and later taps do
    /// nothing more.
    /// </summary>
    private int m_touchCowCount = 0;


    public Image npcMoneyImage;
    public Image handImage;

    public Text m_bombTimeText;
    public GameObject m_npcObject;
    public GameObject m_grassObject;
    public Image m_playerImage;
    public BombPop m_bombPop;

    private void Start()
    {
        missionStart();
        updateTime();
    }

    private void Update()
    {
        setStateUpdate();
    }

    public void Btn_GetItem(string itemName)
    {
        Debug.Log("Btn_GetItem  itemName" + itemName);
        if (itemName.Equals("M12Tub"))
        {
            if (m_isGetFeed)
            {
                // Destroy on an Image removes only that component, so the GameObject stays in the
                // scene.
                Destroy(m_tubImage);
                m_bag.GetItem(GameDataManager.GetItemInfo(itemName));
            }
            else
            {
                if (m_bag.IsSelect("M12Grass"))
                {
                    m_bag.UseItem();
                    m_missionAnimator.Play("CowGrazeAnimation");
                }
                else
                {
                    m_missionAnimator.Play("CowTopAnimation");
                }
            }
        }
        else if (itemName.Equals("M12Money"))
        {
            Destroy(m_moneyImage);
            Destroy(m_moneyTouch);
            m_bag.GetItem(GameDataManager.GetItemInfo(itemName));
        }
        else if (itemName.Equals("M12Fork"))
        {
            if (m_isGetMoney)
            {
                Destroy(m_forkImage);
                m_bag.GetItem(GameDataManager.GetItemInfo(itemName));
            }
        }
        else if (itemName.Equals("M12Grass"))
        {
            // Picking the grass needs the fork selected. The fork is used up, and both
            // M12GrassFork and M12Grass go to the bag.
            if (m_bag.IsSelect("M12Fork"))
            {
                m_bag.UseItem();

                Destroy(m_grassImage);
                m_bag.GetItem(GameDataManager.GetItemInfo("M12GrassFork"), false);
                m_bag.GetItem(GameDataManager.GetItemInfo(itemName));
            }
        }
    }

    public void OnClickNpc()
    {
        if (m_bag.IsSelect("M12Money"))
        {
            m_isGetMoney = true;
            m_bag.UseItem();
            GetMoneyAnimation();
        }
        else
        {
            // Tapping the NPC again after paying, without the money selected, starts the sequence
            // that ends in failure.
            if (m_isGetMoney)
            {
                GrassShakeAnimation();
            }
        }
    }

    void GrassShakeAnimation()
    {
        // Input is shut off first. The NPC then walks to x -353, the player image appears, and the
        // NPC walks to x 291. Both are hidden, the grass shakes for 2 seconds, and only then is
        // failure set, about 6 seconds in all.
        setTouchLose(true, true);
        var sequence = DOTween.Sequence();
        sequence.Append(m_npcObject.transform.DOLocalMoveX(-353, 2));
        sequence.AppendCallback(delegate ()
        {
            handImage.transform.localRotation = Quaternion.identity;
            npcMoneyImage.gameObject.SetActive(false);
            m_playerImage.gameObject.SetActive(true);
        });
        sequence.Append(m_npcObject.transform.DOLocalMoveX(291, 2));
        sequence.AppendCallback(delegate ()
        {
            m_npcObject.gameObject.SetActive(false);
            m_playerImage.gameObject.SetActive(false);
            SoundManager.Instance.PlayEffect(SoundName.kissShake);
        });
        sequence.Append(m_grassObject.transform.DOShakePosition(2, new Vector3(10, 10, 10)));
        sequence.AppendCallback(delegate ()
        {
            gameState = GameState.GameFailure;
        });
    }

    public void OnClickCowe()
    {
        if (m_isGetFeed)
        {
            m_touchCowCount++;
            if (m_touchCowCount == 3)
            {
                SoundManager.Instance.PlayEffect(SoundName.moo);
                m_missionAnimator.Play("CowFartAnimation");
                setTouchLose(true, true);
            }
        }
        else
        {
            SoundManager.Instance.PlayEffect(SoundName.moo);
        }
    }

    public void OnClickRadar()
    {
        if (m_bag.IsSelect("M12Radar"))
        {
            m_bag.UseItem();
            m_radarImage.gameObject.SetActive(true);
            m_missionAnimator.Play("UfoAnimation");
            setTouchLose(true, true);
        }
    }
    #region 动画结束回调
    public void GameOverAnimation()
    {
        Debug.Log("GameOverAnimation");
        gameState = GameState.GameFailure;
    }
    public void CowGrazeEndAnimation()
    {
        Debug.Log("CowGrazeEndAnimation");
        m_tubGrassImage.gameObject.SetActive(false);
        m_isGetFeed = true;
    }
    #endregion
    void GetMoneyAnimation()
    {
        Debug.Log("GetMoneyAnimation");
        var sequence = DOTween.Sequence();
        // The hand turns to 90 degrees over 1 second before the NPC's money image appears.
        sequence.Append(handImage.rectTransform.DOLocalRotate(new Vector3(0, 0, 90), 1));
        sequence.AppendCallback(delegate ()
        {
            npcMoneyImage.gameObject.SetActive(true);
        });

    }

    public override void updateTime()
    {

        // Unity's object bool check skips the text and the bomb popup when either reference is
        // unset or destroyed.
        if (m_bombTimeText)
        {
            m_bombTimeText.text = Unit.getBombTime(countdownTime);
        }
        if (m_bombPop)
        {
            m_bombPop.bomeBigTime = countdownTime;
        }
    }

    public override void timeOver()
    {
        base.timeOver();
        // Disabling the Animator after the base time-out handling stops the running clip from
        // advancing.
        m_missionAnimator.enabled = false;
    }
}
