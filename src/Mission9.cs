/*
 * Runs a living-room puzzle around an NPC, a cupboard, a DVD player and a soil bomb. Tap handlers
 * check the selected bag item, consume it and start NPC animations, and the animation-end handlers
 * below decide what happens next. m_isOpenCupboard, set only by playerWatchNpcOverAnimation,
 * switches OnClickCupboard from its first path to its second. The cupboard-shake and explosion
 * endings set failure, and several handlers disable touch with setTouchLose once an outcome is
 * under way.
 */
using DG.Tweening;
using Tools.Unit;
using UnityEngine;
using UnityEngine.UI;

public class Mission9 : MissionBase
{

    public Image m_waterGunImage;
    public Image m_hammerImage;

    public Image cupboardOpenImage;

    public Image opticalDisk1;

    public Image opticalDisk2;

    public Animator missionAnimator;

    public Animator explodeAnimator;

    public Animator npcAnimator;

    public SoilBombScript soilBomb;

    public Button m_dvdButton;

    public Image m_TVImage;

    public Image m_TV2Image;

    private bool m_isOpenCupboard = false;

    public Image m_candleImage;

    public Image m_cowhideImage;

    public Image m_candleItem;

    public Image m_cowhideItem;

    // Use this for initialization
    void Start()
    {
        missionStart();
		UIRoot.Instance.RefreshPanelBtns();
        // Stays disabled until npcCandleLashOverAnimation needs it for the cupboard shake.
        missionAnimator.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {

        setStateUpdate();

    }



    public void OnClickCandle()
    {
        Debug.Log("OnClickCandle");
    }
    public void OnClickCupboard()
    {

        // Once unlocked, the hammer leads to the candle-lash animation; without the hammer, a tap
        // only shows the open cupboard.
        if (m_isOpenCupboard == true)
        {
            if (m_bag.IsSelect("M9Hammer"))
            {
                m_bag.UseItem(true);
                OpenCupboard();
                npcAnimator.Play("NpcCandleLashAnimation");
                setTouchLose(true, true);
            }
            else
            {
                cupboardOpenImage.gameObject.SetActive(true);
            }
        }
        else
        {
            // Before that, only the hammer does anything: the NPC comes out and touch is disabled.
            if (m_bag.IsSelect("M9Hammer"))
            {
                m_bag.UseItem(true);
                OpenCupboard();
                npcAnimator.Play("NpcComingOutAnimation");
				SoundManager.Instance.PlayEffect(SoundName.hammer);
				setTouchLose(true, true);
			}
        }
    }
    public void OnClickDVD()
    {
        Debug.Log("OnClickDVD");
		// Disk 2 is checked first, and the NPC watches with touch left on. Disk 1 makes the player
		// watch with touch off, and playerWatchTVOverAnimation then triggers the bomb. Either way
		// the DVD button works only once.
		if (m_bag.IsSelect("M9OpticalDisk2"))
        {
            m_bag.UseItem(true);
            npcAnimator.Play("NpcWatchTVAnimation");
            m_dvdButton.interactable = false;
            m_TVImage.gameObject.SetActive(true);
        }
        else if (m_bag.IsSelect("M9OpticalDisk1"))
        {
            m_bag.UseItem(true);
            m_TV2Image.gameObject.SetActive(true);
            npcAnimator.Play("PlayerWatchTVAnimation");
            m_dvdButton.interactable = false;
            setTouchLose(true, true);
        }
    }


    public void OnClickBomb()
    {
        Debug.Log("OnClickBomb");
        // The two item checks are separate ifs, not else-if, so both can run on one tap.
        if (m_bag.IsSelect("M9WaterGun"))
        {
            SoundManager.Instance.PlayEffect(SoundName.button);
            m_bag.UseItem(true);
            npcAnimator.Play("UserWaterGunForBombAnimation");
        }

        if (m_bag.IsSelect("M9Hammer"))
        {
			SoundManager.Instance.PlayEffect(SoundName.hammer);
			m_bag.UseItem(true);
            // The hammer extinguishes the bomb, plays the explosion and hides the bomb, all in one
            // step.
            soilBomb.ExtinctBomb();
            explodeAnimator.Play("ExplodeAnimation");
			soilBomb.gameObject.SetActive(false);
			
        }

    }

    public void OnClickCandleLash(int item)
    {
        Debug.Log("OnClickCandleLash");
        // isEnabled is cleared first, so only one of candle or cowhide can be chosen. Values other
        // than 1 and 2 still play the lash animation and disable touch.
        if (isEnabled)
        {
            isEnabled = false;
            if (item == 1)
            {
                SoundManager.Instance.PlayEffect(SoundName.button);
                m_candleImage.gameObject.SetActive(true);
                Destroy(m_candleItem);
            }
            else if (item == 2)
            {
                SoundManager.Instance.PlayEffect(SoundName.button);
                Destroy(m_cowhideItem);
                m_cowhideImage.gameObject.SetActive(true);
            }
            npcAnimator.Play("NpcCandleLashAnimation");
            setTouchLose(true, true);
        }


    }

    public void OnClickNpc()
    {
        Debug.Log("OnClickNpc");
        if (m_bag.IsSelect("M9WaterGun"))
        {
            m_bag.UseItem(true);
            npcAnimator.Play("NpcUserWaterGunAnimation");
			UIRoot.Instance.HidePanelBtns();
			setTouchLose(true, true);
        }
    }

    public void Btn_GetItem(string itemName)
    {
        Debug.Log("Btn_GetItem  itemName" + itemName);

        // The water gun and hammer destroy their Image component, while the disks only deactivate
        // their GameObject. Unlisted names add nothing, and items go straight into m_bag.
        if (itemName.Equals("M9WaterGun"))
        {
            Destroy(m_waterGunImage);
            m_bag.GetItem(GameDataManager.GetItemInfo(itemName), true);
        }
        else if (itemName.Equals("M9Hammer"))
        {
            Destroy(m_hammerImage);
            m_bag.GetItem(GameDataManager.GetItemInfo(itemName),  true);
        }
        else if (itemName.Equals("M9OpticalDisk1"))
        {
            opticalDisk1.gameObject.SetActive(false);
            m_bag.GetItem(GameDataManager.GetItemInfo("M9OpticalDisk1"),  true);
        }
        else if (itemName.Equals("M9OpticalDisk2"))
        {
            opticalDisk2.gameObject.SetActive(false);
            m_bag.GetItem(GameDataManager.GetItemInfo("M9OpticalDisk2"),  true);
        }
    }

    public void playerWatchTVOverAnimation()
    {
        Debug.Log("playerWatchTVOverAnimation");
        soilBomb.bursterBomb();
    }

    public void playerWatchNpcOverAnimation()
    {
        Debug.Log("playerWatchNpcOverAnimation");
        // Unlocks the second path of OnClickCupboard.
        m_isOpenCupboard = true;
    }

    public void OpenCupboard()
    {
        Debug.Log("OpenCupboard");
        cupboardOpenImage.gameObject.SetActive(true);
    }

    public void OffCupboard()
    {
        Debug.Log("OpenCupboard");
        cupboardOpenImage.gameObject.SetActive(false);
    }

    public void CupboardShakeOverAnimation()
    {
        Debug.Log("CupboardShakeOverAnimation");
        // The end of the shake is failure, and the mission animator is disabled again.
        gameState = GameState.GameFailure;
        OffCupboard();
        missionAnimator.enabled = false;
    }

    public void npcCandleLashOverAnimation()
    {
        Debug.Log("npcCandleLashOverAnimation");
        SoundManager.Instance.PlayEffect(SoundName.kissShake);
        OffCupboard();
        // The shake can play only after the mission animator is re-enabled; the NPC is then hidden
        // and its animator disabled.
        missionAnimator.enabled = true;
        missionAnimator.Play("CupboardShakeAnimation");
        npcAnimator.enabled = false;
        npcAnimator.gameObject.SetActive(false);
    }

	

    public override void SoilBombExplode()
    {
        Debug.Log("SoilBombExplode");
        explodeAnimator.Play("ExplodeAnimation");
        soilBomb.gameObject.SetActive(false);
    }

    public void explodeOverAnimation()
    {
        Debug.Log("explodeOverAnimation");
        gameState = GameState.GameFailure;
    }

    public void UserWaterGunForBombStartAnimation()
    {
        Debug.Log("UserWaterGunForBombStartAnimation");
        SoundManager.Instance.PlayEffect(SoundName.blowing);
        // Extinguishes the bomb when the water-gun animation starts.
        soilBomb.ExtinctBomb();
    }
}
