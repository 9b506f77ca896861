/*
 * Drives a clock puzzle fed by ClockPop. When both hands reach 360 the NPC fires, and
 * NpcOpenFireEndAnimation marks the NPC dead and re-enables input. After that the cap can be taken
 * and put on the mine. A timebomb tap then plays a clip, and the outcome depends on whether the
 * mine has the cap. Meanwhile a newspaper loops across the screen with a three-frame sprite flip
 * until it is picked up.
 */
using DG.Tweening;
using DG.Tweening.Core;
using Tools.Unit;
using UnityEngine;
using UnityEngine.UI;

public class Mission15 : MissionBase
{
    public Image m_hourImage;
    public Image m_minuteImage;
    public Image m_newspaperImage;
    public Animator m_missionAnimator;
    public Image m_capImage;
    public Image m_mineCapImage;

    /// <summary>
    /// Set by NpcOpenFireEndAnimation. It unlocks the cap pickup, blocks a second NPC shot and
    /// chooses the timebomb clip.
    /// </summary>
    bool m_isNpcDie = false;

    public Text m_bombTimeText;
    public Image m_mineImage;
    public Sprite[] newspaperSprite;


    private void Start()
    {
        missionStart();
        Sequence sequence = DOTween.Sequence();
        // Slides from the current x to 380 over 5 seconds, then snaps to -380 in zero time, and
        // restarts forever.
        sequence.Append(m_newspaperImage.transform.DOLocalMoveX(380, 5).SetEase(Ease.Linear));
        sequence.Append(m_newspaperImage.transform.DOLocalMoveX(-380, 0).SetEase(Ease.Linear));
        // Both loops target the newspaper image, so the DOKill in Btn_GetItem stops them before
        // the image is destroyed.
        sequence.SetLoops(-1, LoopType.Restart).SetTarget(m_newspaperImage);


        Sequence frameSequence = DOTween.Sequence();
        frameSequence.AppendCallback(delegate ()
        {
            m_newspaperImage.sprite = newspaperSprite[0];
        });
        frameSequence.AppendInterval(0.15f);
        frameSequence.AppendCallback(delegate ()
        {
            m_newspaperImage.sprite = newspaperSprite[1];
        });
        frameSequence.AppendInterval(0.15f);
        frameSequence.AppendCallback(delegate ()
        {
            m_newspaperImage.sprite = newspaperSprite[2];
        }); frameSequence.AppendInterval(0.15f);
        frameSequence.SetLoops(-1, LoopType.Restart).SetTarget(m_newspaperImage);
        // Starts at 90 and 270, the same angles ClockPop begins with.
        updateClockTime(90,270);
    }

    private void Update()
    {
        setStateUpdate();
    }

    public void updateClockTime(int hour,int minute)
    {
        m_hourImage.transform.DOLocalRotate(new Vector3(0, 0, hour), 0);
        m_minuteImage.transform.DOLocalRotate(new Vector3(0, 0, minute), 0);

        // Fires at most once. isEnabled is cleared here and m_isNpcDie is set when the shot ends,
        // so later 360/360 calls are ignored.
        if ( hour == 360 && minute == 360 && isEnabled && !m_isNpcDie)
        {
            isEnabled = false;
            MissionManager.Instance.CloseAllPop();
            m_missionAnimator.Play("NpcOpenFireAnimation");
            SoundManager.Instance.PlayEffect(SoundName.shoot);
        }
    }


    public void Btn_GetItem(string itemName)
    {
        Debug.Log("Btn_GetItem  itemName" + itemName);
        if (itemName.Equals("M15Cap"))
        {
            if (m_isNpcDie)
            {
                m_capImage.gameObject.SetActive(false);
                m_bag.GetItem(GameDataManager.GetItemInfo(itemName));
            }
        }

        if (itemName.Equals("M15Newspaper"))
        {
            m_newspaperImage.DOKill();
            Destroy(m_newspaperImage);
            m_bag.GetItem(GameDataManager.GetItemInfo(itemName));
        }
    }

    public void OnClickMine()
    {
        if (m_bag.IsSelect("M15Cap"))
        {
            SoundManager.Instance.PlayEffect(SoundName.throwingThings);
            m_mineCapImage.gameObject.SetActive(true);
            m_bag.UseItem();
        }
        else
        {
            // Tapping the mine without the cap selected locks input and blows the mine up at once.
            setTouchLose(true, true);
            m_explodeObjectAnimator.Play("ExplodeAnimation");
            Destroy(m_mineImage);
        }
    }

    public void OnClickTimebomb()
    {
        if (isEnabled)
        {
            isEnabled = false;
            if (m_isNpcDie)
            {
                m_missionAnimator.Play("PlayerMineNpcDieAnimation");
            }
            else
            {
                m_missionAnimator.Play("PlayerDefBombAnimation");
            }
            setTouchLose(true, true);
        }
    }

    public void OnClickNewspape()
    {
        Debug.Log("OnClickNewspape");
    }

    public void NpcOpenFireEndAnimation()
    {
        isEnabled = true;
        m_isNpcDie = true;
    }

    public void PlayerMineEndAnimation()
    {
        // An uncapped mine explodes, and a capped one means success. Either way input returns and
        // the Animator stops.
        if (!m_mineCapImage.gameObject.activeSelf)
        {
            Destroy(m_mineImage);
            m_explodeObjectAnimator.Play("ExplodeAnimation");
        }
        else
        {
            gameState = GameState.GameSucceed;
        }
        isEnabled = true;
        m_missionAnimator.enabled = false;
    }

    public void PlayerDefBombShootAnimation()
    {
        SoundManager.Instance.PlayEffect(SoundName.shoot);
    }

    public void PlayerDefBombEndAnimation()
    {
        gameState = GameState.GameFailure;
        m_missionAnimator.enabled = false;
    }

    public override void updateTime()
    {

        if (m_bombTimeText)
        {
            m_bombTimeText.text = Unit.getBombTime(countdownTime);
        }
    }

    public override void timeOver()
    {
        base.timeOver();
        // Keeps the explosion's x and moves it to y 86 after the base time-out handling.
        m_explodeObjectAnimator.gameObject.transform.localPosition = new Vector3(m_explodeObjectAnimator.gameObject.transform.localPosition.x, 86, 0);
    }

}
