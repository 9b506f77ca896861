/*
 * An athletics scene run by a per-frame state machine on gameState that watches how far each
 * animator has played. Shooting the referee makes the sportsman jump, and the jump succeeds only
 * if the advertising board was placed on the mine; otherwise the mine explodes. Shooting the
 * sportsman instead leads to GameFailure. isMoveScene makes the panel scroll once, while
 * isShooting and m_isGameFaile make their one-off effects fire once despite being checked every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Mission5 : MissionBase
{
    public Image advertisingNike;
    public Image advertisinImage;
    public Image pistolImage;
    public Animator refereeAnimator;
    public Animator sportsmanAnimator;
    public Text timeText;
    bool isMoveScene;
    bool isShooting;
    public GameObject m_mineObject;
    bool m_isGameFaile;
    void Start()
    {
        missionStart();
        // Panel buttons are refreshed on start; TouchRefereeButton hides them once the referee is
        // shot.
        UIRoot.Instance.RefreshPanelBtns();
    }

    // Update is called once per frame
    void Update()
    {
        setStateUpdate();
        // setStateUpdate runs first, then this mission's own states; GameGame and GameNomal need
        // no per-frame work here.
        switch (gameState)
        {
            case GameState.GameGame:
                break;
            case GameState.GameNomal:
                break;
            case GameState.GameMotion:
                AnimatorStateInfo motionStateInfo = sportsmanAnimator.GetCurrentAnimatorStateInfo(0);
                // normalizedTime above 1 means the clip has played past its end; at 1.5 the panel
                // scrolls once.
                if (motionStateInfo.normalizedTime > 1.0f)
                {
                    if (motionStateInfo.normalizedTime > 1.5f && !isMoveScene)
                    {
                        isMoveScene = true;
                        ScroolPanel(1);
                    }
                    if (motionStateInfo.IsName("SportsmanJumpSucceedAnimation"))
                    {
                        gameState = GameState.GameSucceed;
                    }
                }
                break;
            case GameState.Mission5SportsmanShooting:
                AnimatorStateInfo shootingStateInfo = sportsmanAnimator.GetCurrentAnimatorStateInfo(0);
                // At 6% into the shooting clip the referee dies once, guarded by isShooting; at
                // 70% the mission fails.
                if (shootingStateInfo.normalizedTime > 0.06f && shootingStateInfo.IsName("SportsmanShootingAnimation")
                    && !isShooting)
                {
                    isShooting = true;
                    refereeAnimator.Play("RefereeDieAnimator");
                    SoundManager.Instance.PlayEffect(SoundName.policeArrest);
                }
                if (shootingStateInfo.normalizedTime > 0.7f && shootingStateInfo.IsName("SportsmanShootingAnimation"))
                {
                    gameState = GameState.GameFailure;
                }
                break;
            case GameState.Mission5RefereeShooting:
                AnimatorStateInfo refereeStateInfo = refereeAnimator.GetCurrentAnimatorStateInfo(0);
                // Once the referee's shooting clip passes its end, he returns to idle and the
                // sportsman jumps, succeeding only if the advertising board is showing.
                if (refereeStateInfo.normalizedTime > 1.0f && refereeStateInfo.IsName("RefereeShootingAnimation"))
                {
                    refereeAnimator.Play("RefereeAnimator");
                    if (advertisinImage.gameObject.activeSelf)
                    {
                        sportsmanAnimator.Play("SportsmanJumpSucceedAnimation");
                    }
                    else
                    {
                        sportsmanAnimator.Play("SportsmanJumpAnimation");
                    }
                    gameState = GameState.Mission5SportsmanRunning;
                }
                break;
            case GameState.Mission5SportsmanRunning:
                AnimatorStateInfo runningStateInfo = sportsmanAnimator.GetCurrentAnimatorStateInfo(0);
                // Both jump clips scroll the panel once at 30% progress; only the succeed clip
                // sets GameSucceed at 70%.
                if (runningStateInfo.IsName("SportsmanJumpSucceedAnimation"))
                {
                    if (runningStateInfo.normalizedTime > 0.3 && !isMoveScene)
                    {
                        isMoveScene = true;
                        ScroolPanel(1);
                    }
                    if (runningStateInfo.normalizedTime > 0.7f)
                    {
                        gameState = GameState.GameSucceed;
                    }
                }
                if (runningStateInfo.IsName("SportsmanJumpAnimation"))
                {
                    if (runningStateInfo.normalizedTime > 0.3 && !isMoveScene)
                    {
                        isMoveScene = true;
                        ScroolPanel(1);
                    }
                    // At 70% of the plain jump the explosion plays once at the mine position and
                    // the mine is destroyed; gameState itself is left as Mission5SportsmanRunning
                    // here.
                    if (runningStateInfo.normalizedTime > 0.7f && !m_isGameFaile)
                    {
                        m_isGameFaile = true;
                        m_explodeObjectAnimator.Play("ExplodeAnimation");
                        m_explodeObjectAnimator.gameObject.transform.localPosition = new Vector3(-80, -216, 0);
                        Destroy(m_mineObject);
                    }
                }
                break;
        }
    }

    public void TouchMineButton()
    {
        Debug.Log("TouchMineButton");
        // Any touch without the board selected explodes the mine, even after the board has been
        // placed.
        if (m_bag.IsSelect("M5AdvertisingNike"))
        {
            m_bag.UseItem();
            advertisinImage.gameObject.SetActive(true);
            SoundManager.Instance.PlayEffect(SoundName.throwingThings);
        }
        else
        {
            mineBombExplode();
        }
    }

    public void TouchRefereeButton()
    {
        Debug.Log("TouchRefereeButton");
        // Both pistol handlers act only in GameGame and move gameState away from it, so only the
        // first of the two shots takes effect.
        if (gameState == GameState.GameGame && m_bag.IsSelect("M5Pistol"))
        {
            m_bag.UseItem();
            gameState = GameState.Mission5RefereeShooting;
            SoundManager.Instance.PlayEffect(SoundName.shoot);
            refereeAnimator.Play("RefereeShootingAnimation");
            setTouchLose(true, true);
            UIRoot.Instance.HidePanelBtns();
        }
    }

    public void TouchSportsmanButton()
    {
        Debug.Log("TouchSportsmanButton");
        if (gameState == GameState.GameGame && m_bag.IsSelect("M5Pistol"))
        {
            m_bag.UseItem();
            gameState = GameState.Mission5SportsmanShooting;
            SoundManager.Instance.PlayEffect(SoundName.shoot);
            sportsmanAnimator.Play("SportsmanShootingAnimation");
            setTouchLose(true, true);
        }
    }

    public void BtnGetItem(string itemName)
    {
        // The matching scene image is hidden and its Image component destroyed before the item is
        // added to the bag.
        if (itemName.Equals("M5AdvertisingNike"))
        {
            advertisingNike.Hide();
            Destroy(advertisingNike);
        }
        else if (itemName.Equals("M5Pistol"))
        {
            pistolImage.Hide();
            Destroy(pistolImage);
        }
        Debug.Log("Btn_GetItem  itemName" + itemName);
        WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).GetItem(GameDataManager.GetItemInfo(itemName), true);
    }

    public override void updateTime()
    {
        if (timeText)
        {
            timeText.text = Tools.Unit.Unit.getBombTime(countdownTime);
        }
    }

    /// <summary>
    /// Closes any popup, removes the mine and plays the explosion at (-80, -216), the same spot the
    /// failed jump uses.
    /// </summary>
    public void mineBombExplode()
    {
        //Do explode
        MissionManager.Instance.ClosePop();
        Destroy(m_mineObject);
        m_explodeObjectAnimator.gameObject.transform.localPosition = new Vector3(-80, -216, 0);
        m_explodeObjectAnimator.Play("ExplodeAnimation");
        setTouchLose(true, true);
    }
}
