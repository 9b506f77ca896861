/*
 * Runs a mission with a time bomb and a burning soil bomb, where the shower item is picked up and
 * then used. Using the shower on the fire bomb plays an animator clip whose event scripts call
 * wateringBegin, wateringSoilBombOver and wateringOver here. To win, the time bomb's line must be
 * broken with the fire (userFireBombForTimeBomb) while the soil bomb still burns, and the soil
 * bomb must then be watered; touching the time bomb with the shower selected fails.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mission2 : MissionBase
{
	public Image m_Shower;

	public Animator m_ShowerAnimator;


	public bool isRemoveTimeBomb = false;
	public Image timeBombLine;
	public Image timeBombBreakLine;
	public BombPop bombPop;


	public Text bombTimeText;

	public GameObject showerForFireBombAnimator;

	public SoilBombScript soilBomb;

	/// <summary>
	/// Stays true until wateringSoilBombOver; userFireBombForTimeBomb only works while it is true.
	/// </summary>
	bool m_soilbombFire = true;
	void Start()
	{
		missionStart();
	}
	// Update is called once per frame
	void Update()
	{
		setStateUpdate();
	}

	public void Btn_GetItem(string itemName)
	{
		Debug.Log("Btn_GetItem  itemName" + itemName);
		Extension.Hide(m_Shower);
		// Hidden and destroyed so the shower cannot be picked up a second time.
		Destroy(m_Shower);
		WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).GetItem(GameDataManager.GetItemInfo(itemName));
	}

	public void useShower()
	{
		Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
		if (bag.IsSelect("M2Shower"))
		{
			bag.UseItem();
		}
		else
		{
			Debug.Log("find no  M1Scissor");
		}
	}



	//用了花洒
	public override void TouchBomb()
	{
		Debug.Log("TouchBomb1");
		useShower();
	}

	public void TouchTimeBomb()
	{
		Debug.Log("TouchBomb1");
		// Touching the time bomb with the shower selected fails the mission at once.
		if (m_bag.IsSelect("M2Shower"))
		{
			Debug.Log("game over");
			OpenFailure();
		}

	}

	public void TouchFireBomb()
	{
		Debug.Log("TouchFireBomb");
		if (m_bag.IsSelect("M2Shower"))
		{
			m_bag.UseItem();
			showerPutOutBombAction();
		}
	}

	public void wateringBegin()
	{
		soilBomb.ExtinctBomb();
	}

	public void wateringSoilBombOver()
	{
		// Success needs the line broken first; either way the soil bomb's fire is marked out.
		if (isRemoveTimeBomb)
		{
			OpenSucceed();
		}
		m_soilbombFire = false;
	}

	public void wateringOver()
	{
		Debug.Log("wateringOver");
		soilBomb.ExtinctBomb();
		timeOver();
	}


	public void showerPutOutBombAction()
	{
		Debug.Log("showerPutOutBombAction");
		if (m_bag.IsSelect("M2Shower"))
		{
			m_bag.UseItem();
			SoundManager.Instance.PlayEffect(SoundName.blowing);
			m_ShowerAnimator.Play("ShowerForFireBombAnimator");
		}
	}


	public void userFireBombForTimeBomb()
	{
		// Order matters: this must happen before watering ends, or the break can never happen.
		if (!isRemoveTimeBomb)
		{
			if (m_soilbombFire)
			{
				isRemoveTimeBomb = true;
				timeBombLine.gameObject.SetActive(false);
				timeBombBreakLine.gameObject.SetActive(true);
				bombPop.isLineBreak = true;
				gameState = GameState.GameRemoveBomb;
				SoundManager.Instance.PlayEffect(SoundName.blowing);
			}
		}
	}


	public override void updateTime()
	{
		if (bombTimeText)
		{
			bombTimeText.text = Tools.Unit.Unit.getBombTime(countdownTime);
		}
		if (bombPop)
		{
			bombPop.bomeBigTime = countdownTime;
		}
	}

	public override void timeOver()
	{
		base.timeOver();
		soilBomb.PauseBomb();


		// The time-out explosion sits at (72,13), apart from the soil bomb's (-127,24).
		m_explodeObjectAnimator.gameObject.transform.localPosition = new Vector3(72, 13f, 0);

	}


	public override void SoilBombExplode()
	{
		Debug.Log("Mission3 SoilBombExplode");

		MissionManager.Instance.ClosePop();

		m_explodeObjectAnimator.gameObject.transform.localPosition = new Vector3(-127f, 24f, 0);
		m_explodeObjectAnimator.Play("ExplodeAnimation");
	}
}
