/*
 * Shows and drives the bomb popup. Update rewrites the countdown text from bomeBigTime every frame
 * until isLineBreak becomes true, and Mission1 keeps that field in step with its own timer.
 * useScissor acts on whichever bag item is selected. It then plays the scissor or shower animation
 * and calls missionBase.setTouchLose(true, false). setBreakImageShow swaps the intact lead image
 * for the broken one. OpenBombPop shows the popup and applies that swap again when mision2 reports
 * the time bomb removed.
 */
using Tools.Unit;
using UnityEngine;
using UnityEngine.UI;

public class BombPop : PopBase
{
    // Start is called before the first frame update

    private Window_Bag m_bag;

    public Text timeText;
    public MissionBase missionBase;
    public Mission1 mision1;
    public Mission2 mision2;
    /// <summary>
    /// Countdown value that Update formats each frame; Mission1.updateTime copies its countdownTime
    /// here, so both displays show the same time.
    /// </summary>
    public int bomeBigTime;
    public Image leadImage;
    public Image breakLeadImage;
    bool isSucceed;
    public Animator scissorAnimator;

    public Animator showerAnimator;

    /// <summary>
    /// While false, Update keeps refreshing the time text and the shower branch of useScissor stays
    /// usable; once true, both stop.
    /// </summary>
    public bool isLineBreak = false;

    //-------------------
    void Start()
    {
        // m_bag is looked up only here, so useScissor relies on Start having run first.
        m_bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        timeText.text = Unit.getBombTime(bomeBigTime);
        breakLeadImage.gameObject.SetActive(false);
        timeText.fontSize = 29;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isLineBreak)
        {
            BombTime();
        }
    }

    private void BombTime()
    {
        timeText.text = Unit.getBombTime(bomeBigTime);
    }

    public void useScissor()
    {
        Debug.Log("useScissor");

        // Unlike the shower branch below, the scissor branch does not check isLineBreak.
        if (m_bag.IsSelect("M1Scissor"))
        {
            m_bag.UseItem(true);
            SoundManager.Instance.PlayEffect(SoundName.scissorMove);
            scissorAnimator.Play("TimeBombAnimation");

            if (missionBase)
            {
                missionBase.setTouchLose(true, false);
            }

        }
        else if (m_bag.IsSelect("M2Shower"))
        {
            // Once the line is broken, selecting the shower does nothing.
            if (!isLineBreak)
            {
                m_bag.UseItem(true);
                showerAnimator.gameObject.SetActive(true);
                showerAnimator.Play("ShowerAnimator");
                if (missionBase)
                {
                    missionBase.setTouchLose(true, false);
                }
            }

        }
    }

    /// <summary>
    /// 动画结束后调动调整等
    /// </summary>
    public void setBreakImageShow()
    {
        Debug.Log("setBreakImageShow");
        breakLeadImage.gameObject.SetActive(true);
        leadImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// 拆除定时炸弹
    /// </summary>
    public void setSucceed()
    {
        // Forwards to the mission; Mission1's override responds by opening the success screen.
        if (missionBase)
        {
            missionBase.BombDismantle();
        }
    }

    public void OpenBombPop()
    {
        MissionManager.Instance.OpenPop(this);
        // When the popup is reopened after Mission2 has recorded the bomb as removed, this
        // restores the broken-lead look.
        if (mision2)
        {
            if (mision2.isRemoveTimeBomb)
            {
                setBreakImageShow();
            }
        }

    }

    public void TouchBomb()
    {
        if (missionBase)
        {
            missionBase.TouchBomb();
        }
    }
}
