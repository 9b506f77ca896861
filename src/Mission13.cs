/*
 * Runs a stage behind three curtains, with indexes 0, 1 and 2 mapped to left, center and right
 * through EntityDirection. Opening a curtain shows the entity behind it, and the center curtain
 * also shows the melon. Picking up the bat hides the center entity, and the selected bat decides
 * what taps on the melon, squid, blackboard and cannon do. isEnabled blocks blackboard and cannon
 * taps while their clips run, and the end callbacks turn it back on. Success needs the bomb
 * dropped on the cannon before a cannon tap.
 */
using Tools.Unit;
using UnityEngine;
using UnityEngine.UI;

public class Mission13 : MissionBase
{
    public Animator m_missionAnimator;
    public Image[] m_curtainImage;
    public Image[] m_shadowImage;

    public GameObject[] m_entityImage;

    public Image m_melonImage;
    public Image m_badMelonImage;
    public Image m_batImage;
    public GameObject m_squidObject;
    /// <summary>
    /// Lets the bat strike the melon once. Later taps with the bat do nothing.
    /// </summary>
    bool isFightMelon = false;


    public Image m_blackboardImage;
    public Image m_badBlackboardImage;

    public Image m_bombImage;

    public Image m_fireworksImage;
    public Sprite[] m_fireworksSprite;

    enum EntityDirection
    {
        EntityDirectionLeft,
        EntityDirectionCenter,
        EntityDirectionRight,
    }

    public Text m_bombTimeText;
    /// <summary>
    /// Set when the bomb is dropped on the cannon area. It changes what the cannon tap and the
    /// time-out do.
    /// </summary>
    private bool m_isMoveBomb;

    public GameObject m_ExplodeAnimation;

    private void Start()
    {
        missionStart();
        updateTime();
    }

    private void Update()
    {
        setStateUpdate();
    }

    public void OnClickCurtain(int index)
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        Debug.Log("OnClickCurtain index" + index);
        m_curtainImage[index].gameObject.SetActive(false);
        // The index must be 0 to 2 to match the arrays and EntityDirection. The curtain is only
        // hidden, while the shadow's Image component is destroyed outright.
        Destroy(m_shadowImage[index]);
        m_entityImage[index].gameObject.SetActive(true);
        // Only the center case does anything extra: it shows the melon beside the entity.
        switch ((EntityDirection)index)
        {
            case EntityDirection.EntityDirectionLeft:
                break;
            case EntityDirection.EntityDirectionCenter:
                {
                    m_melonImage.gameObject.SetActive(true);
                }
                break;
            case EntityDirection.EntityDirectionRight:
                break;
        }
    }

    public void OnClickBlackboard()
    {
        Debug.Log("OnClickBlackboard" + isEnabled);
        if (isEnabled)
        {
            if (m_bag.IsSelect("M13Bat"))
            {
                // Blocks blackboard and cannon taps until ClubBombEndAnimation swaps in the broken
                // blackboard and re-enables input.
                isEnabled = false;
                SoundManager.Instance.PlayEffect(SoundName.button);
                m_missionAnimator.Play("ClubBombAnimation");
            }
        }
    }

    public void OnClickCannonball()
    {
        Debug.Log("OnClickCannonball" + isEnabled);
        if (isEnabled)
        {
            SoundManager.Instance.PlayEffect(SoundName.button);
            // There are three outcomes. With the bomb moved, the fireworks sprite switches to
            // index 1 before the clip plays. With the bat selected, the cannon is struck and input
            // is locked. Otherwise the plain fireworks clip plays, and its end callback only
            // re-enables taps.
            if (m_isMoveBomb)
            {
                m_fireworksImage.sprite = m_fireworksSprite[1];
                m_missionAnimator.Play("CannonFireworksAnimation");
            }
            else
            {
                if (m_bag.IsSelect("M13Bat"))
                {
                    setTouchLose(true, true);
                    m_missionAnimator.Play("DrubCannonAnimation");
                }
                else
                {
                    m_missionAnimator.Play("CannonFireworksAnimation");
                }
            }
        }

    }

    public void OnClickSquid()
    {
        Debug.Log("OnClickSquid" + isEnabled);
        // Any squid tap locks input, whichever clip plays.
        setTouchLose(true, true);
        if (m_bag.IsSelect("M13Bat"))
        {
            m_missionAnimator.Play("DrubSquidAnimation");
        }
        else
        {
            SoundManager.Instance.PlayEffect(SoundName.kissShake);
            m_missionAnimator.Play("SquidShakeAnimation");
        }
    }

    public void OnClickMelon()
    {
        Debug.Log("OnClickMelon");
        if (m_bag.IsSelect("M13Bat"))
        {
            if (!isFightMelon)
            {
                isFightMelon = true;
                m_missionAnimator.Play("DrubMelonAnimation");
            }
        }
    }


    #region 动画结束回调
    public void StrikeMelonEndAnimation()
    {
        Debug.Log("StrikeMelonEndAnimation");
        m_badMelonImage.gameObject.SetActive(true);
        m_melonImage.gameObject.SetActive(false);
    }

    public void SquidFightEndAnimation()
    {
        Debug.Log("SquidFightEndAnimation");
        gameState = GameState.GameFailure;
    }

    /// <summary>
    /// Plays the fight clip instead of ending the mission here.
    /// </summary>
    public void StrikeSquidEndAnimation()
    {
        Debug.Log("StrikeSquidEndAnimation");
        m_missionAnimator.Play("SquidFightAnimation");
    }

    public void StrikeCannonballEndAnimation()
    {
        Debug.Log("StrikeCannonballEndAnimation");
        m_explodeObjectAnimator.Play("ExplodeAnimation");
    }

    public void ShootOffFireworksEndAnimation()
    {
        Debug.Log("ShootOffFireworksEndAnimation");
        isEnabled = true;
        // Only a fireworks run after the bomb was moved ends in success. The Animator is stopped
        // first, so the clip no longer advances.
        if (m_isMoveBomb)
        {
            m_missionAnimator.enabled = false;
            gameState = GameState.GameSucceed;
        }

    }
    public void ClubBombEndAnimation()
    {
        m_blackboardImage.gameObject.SetActive(false);
        m_badBlackboardImage.gameObject.SetActive(true);
        isEnabled = true;
    }
    #endregion


    public void Btn_GetItem(string itemName)
    {
        Debug.Log("Btn_GetItem  itemName" + itemName);
        if (itemName.Equals("M13Bat"))
        {
            m_entityImage[(int)EntityDirection.EntityDirectionCenter].gameObject.SetActive(false);
            m_bag.GetItem(GameDataManager.GetItemInfo(itemName));
        }
    }

    public override void itemPickDown(ItemPickUpBase itemBase)
    {
        var bombRect = itemBase.gameObject.GetComponent<RectTransform>();
        // The bomb's local position is tested against a fixed box with its corner at (150, -578)
        // and a size of 120 by 176.
        Vector2 cannonCorner = new Vector2(150, -578);
        Vector2 cannonSize = new Vector2(120, 176);


        Debug.Log("bombRect " + bombRect.localPosition);
        bool isCollision = Unit.isCollision(bombRect.localPosition.x, bombRect.localPosition.y, cannonCorner.x, cannonCorner.y, cannonSize.x, cannonSize.y);
        if (isCollision)
        {
            // The drop counts only once the right curtain has been opened, meaning its image is
            // inactive. A drop elsewhere or earlier leaves m_isMoveBomb unchanged.
            if (!m_curtainImage[(int)EntityDirection.EntityDirectionRight].gameObject.activeSelf)
            {
                m_bombImage.gameObject.SetActive(false);
                m_isMoveBomb = true;
                SoundManager.Instance.PlayEffect(SoundName.throwingThings);
                Debug.Log("itemPickDown isCollision");
            }
        }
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
        // Popups close first. Both branches then play the explosion and stop the mission Animator.
        // Only without the moved bomb is the RectTransform of m_ExplodeAnimation first placed at
        // the local origin.
        MissionManager.Instance.CloseAllPop();
        if (!m_isMoveBomb)
        {
            var explodeRect = m_ExplodeAnimation.gameObject.GetComponent<RectTransform>();
            explodeRect.localPosition = new Vector3(0, 0, 0);
            m_explodeObjectAnimator.Play("ExplodeAnimation");
            m_missionAnimator.enabled = false;
        }
        else
        {
            m_explodeObjectAnimator.Play("ExplodeAnimation");
            m_missionAnimator.enabled = false;
        }

    }
}
