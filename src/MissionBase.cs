using UnityEngine;
using DG.Tweening;

/// <summary>
/// Base of every mission: the countdown, the start and the end of the mission, the touch lock,
/// and the hooks that pops, operations and scene parts call on the current mission.
/// </summary>
public abstract class MissionBase : MonoBehaviour
{
    public MissionName m_MissionName { get; private set; }

    public GameState gameState;

    /// <summary>
    /// Seconds left on the bomb.
    /// </summary>
    public int countdownTime = 60;

    public bool isEnabled = true;

    /// <summary>
    /// Blocks touch on the mission while active.
    /// </summary>
    public GameObject m_TouchMask;

    /// <summary>
    /// The scene, wider than the screen, slid one screen at a time by ScroolPanel.
    /// </summary>
    public RectTransform m_ScenePanel;

    public Animator m_explodeObjectAnimator;

    public SoilBombScript m_soilBomb;

    protected Window_Bag m_bag;

    private float m_TimeCount;
    private bool m_IsDemolishBomb;
    private bool m_IsSucceed;
    private bool m_IsFailure;

    public virtual void Init(MissionName Name)
    {
        m_MissionName = Name;
    }

    /// <summary>
    /// Called from the mission's Start: takes the bag, starts the countdown and restores every
    /// operation under the mission from the saved data.
    /// </summary>
    public void missionStart()
    {
        m_bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        gameState = GameState.GameGame;
        m_TimeCount = 0;
        updateTime();
        OperationBase[] operations = GetComponentsInChildren<OperationBase>(true);
        for (int i = 0; i < operations.Length; i++)
        {
            operations[i].m_Value = GameDataManager.GetOperationData(operations[i].m_OperationName);
            operations[i].Init();
        }
    }

    /// <summary>
    /// Called from the mission's Update: counts the bomb down in GameGame and opens the end once
    /// the state says so.
    /// </summary>
    public void setStateUpdate()
    {
        switch (gameState)
        {
            case GameState.GameGame:
                if (countdownTime <= 0 || m_IsDemolishBomb)
                {
                    break;
                }
                m_TimeCount += Time.deltaTime;
                while (m_TimeCount >= 1 && countdownTime > 0)
                {
                    m_TimeCount -= 1;
                    countdownTime--;
                    updateTime();
                    if (countdownTime <= 0)
                    {
                        timeOver();
                    }
                }
                break;
            case GameState.GameSucceed:
                OpenSucceed();
                break;
            case GameState.GameFailure:
                OpenFailure();
                break;
        }
    }

    /// <summary>
    /// true: the bomb is out of play (Mission17's bomb thrown back), so its countdown stops.
    /// </summary>
    public void setDemolishBomb(bool demolish)
    {
        m_IsDemolishBomb = demolish;
    }

    /// <summary>
    /// Wins the mission, once: the next mission is opened and the congratulation shown.
    /// </summary>
    public void OpenSucceed()
    {
        if (m_IsSucceed || m_IsFailure)
        {
            return;
        }
        m_IsSucceed = true;
        gameState = GameState.GameSucceed;
        setTouchLose(true, true);
        SoundManager.Instance.PlayEffect(SoundName.succeed);
        int next = Mathf.Min((int)m_MissionName + 1, (int)MissionName.Mission20);
        if (GameDataManager.LastMission < next)
        {
            GameDataManager.LastMission = next;
        }
        WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowCongratulation(null);
    }

    /// <summary>
    /// Loses the mission, once: the failure panel offers retry and back to start.
    /// </summary>
    public void OpenFailure()
    {
        if (m_IsSucceed || m_IsFailure)
        {
            return;
        }
        m_IsFailure = true;
        gameState = GameState.GameFailure;
        setTouchLose(true, true);
        SoundManager.Instance.PlayEffect(SoundName.failure);
        WindowManager.Instance.OpenWindow<Window_Common>(WindowName.Window_Common);
    }

    /// <summary>
    /// lose true blocks touch on the mission, and with withBag on the bag too; false gives it back.
    /// </summary>
    public void setTouchLose(bool lose, bool withBag)
    {
        if (m_TouchMask)
        {
            m_TouchMask.SetActive(lose);
        }
        if (withBag)
        {
            Window_Bag bag = m_bag ? m_bag : WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
            if (bag && bag.m_TouchMask)
            {
                bag.m_TouchMask.SetActive(lose);
            }
        }
    }

    /// <summary>
    /// Slides the scene one screen width: 1 shows the next screen to the right, -1 goes back.
    /// </summary>
    public void ScroolPanel(int direction)
    {
        if (!m_ScenePanel)
        {
            return;
        }
        float x = m_ScenePanel.anchoredPosition.x - direction * UIRoot.Instance.m_FullScreenSize.x;
        m_ScenePanel.DOAnchorPosX(x, 1f);
    }

    void PlayExplode()
    {
        if (m_explodeObjectAnimator)
        {
            m_explodeObjectAnimator.gameObject.SetActive(true);
            m_explodeObjectAnimator.Play("ExplodeAnimation");
        }
    }

    /// <summary>
    /// Shows the countdown; the missions write countdownTime to their labels.
    /// </summary>
    public virtual void updateTime()
    {
    }

    /// <summary>
    /// The countdown reached 0: pops close and the bomb explodes; its clip ends in OpenFailure.
    /// </summary>
    public virtual void timeOver()
    {
        MissionManager.Instance.CloseAllPop();
        PlayExplode();
        setTouchLose(true, true);
    }

    /// <summary>
    /// The bomb was defused (BombPop's setSucceed).
    /// </summary>
    public virtual void BombDismantle()
    {
        OpenSucceed();
    }

    public virtual void TouchBomb()
    {
    }

    public virtual void itemPickDown(ItemPickUpBase itemBase)
    {
    }

    public virtual void itemPickMove(ItemPickUpBase itemBase)
    {
    }

    public virtual void MoveDirection(MoveDirectionButton moveButton)
    {
    }

    public virtual void TouchBatteryButton(RemotePop remotePop)
    {
    }

    public virtual void TouchRedButton(RemotePop remotePop)
    {
    }

    public virtual void TouchBatteryCoverButton(RemotePop remotePop)
    {
    }

    public virtual void OnPointerDown()
    {
    }

    public virtual void OnPointerUp()
    {
    }

    public virtual void SoilBombExplode()
    {
        PlayExplode();
    }

    /// <summary>
    /// A fight starts (FightScript): touch is locked and the pops close.
    /// </summary>
    public virtual void FightBeginAnimation()
    {
        setTouchLose(true, true);
        MissionManager.Instance.CloseAllPop();
    }
}
