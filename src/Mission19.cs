/*
 * Runs a mission in which the Xian object rises from a well, either holding a soil bomb or holding
 * three branches, and the player must beat it with a branch or pick what it holds. UI callbacks
 * (TouchTree, OnClickWellButton, itemPickDown, OnClickXianButton, OnClickBomb, OnClickBranch)
 * start DOTween sequences that move images and finally set gameState, while Update calls the base
 * setStateUpdate every frame. Shared flags keep the order: m_isShowXian stops the two rising paths
 * from both starting, m_isAttackXian keeps a beaten Xian's bomb from restarting, and isEnabled
 * blocks a second pick until the current throw finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Mission19 : MissionBase
{
	public Animator m_missionAnimator;

	public GameObject m_ExplodeObject;

	/// <summary>
	/// 树枝
	/// </summary>
	public Image m_branchImage;

	/// <summary>
	/// 仙鼠
	/// </summary>
	public GameObject m_XianObject;
	/// <summary>
	/// 仙鼠拿着完好整齐的炸弹
	/// </summary>
	public GameObject m_xianBombOjbect;
	/// <summary>
	/// 仙鼠拿着树枝
	/// </summary>
	public GameObject m_xianBranchOjbect;
	/// <summary>
	/// Bomb held by the Xian object; paused in Start, and given m_bomb's remaining time and fire
	/// position before it starts in XianUpBombAnimtion.
	/// </summary>
	public SoilBombScript m_xianSoillBomb;
	/// <summary>
	/// 仙鼠身后有三种炸弹
	/// </summary>
	public GameObject[] m_xianBombAllObject;


	public Image m_crackImage;
	/// <summary>
	/// 丢炸弹时，遮罩看到的炸弹
	/// </summary>
	public GameObject m_throwBombObject;
	public Image m_throwItemImage;
	public Sprite m_goldBombSprite;


	public GameObject m_throwSoillBombObject;
	public SoilBombScript m_throwSoillBomb;

	public GameObject m_throwBranchObject;
	public Image m_throwBranchItemImage;
	/// <summary>
	/// 仙鼠手上的树枝
	/// </summary>
	public Image[] m_xianBranchImage;
	public Sprite[] m_branchSprite;

	/// <summary>
	/// Scene bomb whose current time and fire position are copied to m_xianSoillBomb when the Xian
	/// object takes it, after which it is paused and hidden.
	/// </summary>
	public SoilBombScript m_bomb;

	public Button m_wellButton;


	public Image m_ItemBranchImage;

	public Image m_treeImage;
	public Image m_bgImage;

	/// <summary>
	/// Counts tree taps, capped at 2; only the second tap grants the branch item.
	/// </summary>
	private int touchTreeCount = 0;

	/// <summary>
	/// Set once the Xian object rises with the bomb; SoilBombExplode then moves m_ExplodeObject to
	/// the origin.
	/// </summary>
	private bool m_isXianBomb = false;
	private bool m_isShowXian = false;

	/// <summary>
	/// Set by BranchBeatAnimation so the end-of-rise callback in XianUpBombAnimtion does not start
	/// m_xianSoillBomb if the beat landed while the Xian object was still rising.
	/// </summary>
	bool m_isAttackXian = false;

	/// <summary>
	/// Values double as indexes into m_xianBombAllObject and m_xianBranchImage and as the int
	/// passed to OnClickBomb and OnClickBranch, so array order must follow this order.
	/// </summary>
	enum BombType
	{
		BombTypeSilver = 0,
		BombTypeNormal = 1,
		BombTypeGold = 2,

	}

	// Use this for initialization
	void Start()
	{
		missionStart();
		// Keeps the held bomb from counting down before XianUpBombAnimtion copies the scene bomb's
		// time into it.
		m_xianSoillBomb.PauseBomb();
	}

	// Update is called once per frame
	void Update()
	{
		setStateUpdate();
	}

	/// <summary>
	/// 拿树枝打击仙鼠
	/// </summary>
	public void BranchBeatAnimation()
	{
		// Set before anything else so a rise sequence still running sees it in its final callback.
		m_isAttackXian = true;
		setTouchLose(true, true);
		m_xianSoillBomb.PauseBomb();
		Sequence seq = DOTween.Sequence();
		m_branchImage.transform.localPosition = new Vector3(82f, 61f, 0f);
		m_branchImage.transform.rotation = Quaternion.identity;
		m_branchImage.gameObject.SetActive(true);
		// Three 0.4 s swings (45°, 0°, 45°), a 0.5 s pause, a 1.5 s drop to -450 and a 1 s
		// background shake put success about 4.2 s after the tap.
		seq.Append(m_branchImage.transform.DORotate(new Vector3(0, 0, 45f), 0.4f));
		seq.Append(m_branchImage.transform.DORotate(new Vector3(0, 0, 0f), 0.4f));
		seq.Append(m_branchImage.transform.DORotate(new Vector3(0, 0, 45f), 0.4f));
		seq.AppendInterval(0.5f);
		seq.AppendCallback(() =>
		{
			m_branchImage.gameObject.SetActive(false);
		});
		seq.Append(m_XianObject.transform.DOLocalMoveY(-450f, 1.5f));
		seq.Append(m_bgImage.transform.DOShakePosition(1, new Vector3(10f, 10f, 10f)));

		seq.AppendCallback(() =>
		{
			gameState = GameState.GameSucceed;
		});
	}

	/// <summary>
	/// 地鼠升起
	/// </summary>
	public void XianRiseAnimation()
	{
		// Always restarts from -618, so each call replays the whole 450-unit rise to -168 over 1
		// s.
		m_XianObject.transform.localPosition = new Vector3(0f, -618f, 0f);
		Sequence seq = DOTween.Sequence();
		seq.Append(m_XianObject.transform.DOLocalMoveY(-168f, 1f));


	}

	/// <summary>
	/// 点击丢炸弹
	/// </summary>
	public void ThrowBombAnimation()
	{
	}

	public void ThrowBranchAnimation()
	{
		SoundManager.Instance.PlayEffect(SoundName.throwingThings);
		Sequence seq = DOTween.Sequence();

		// Path: (444,-585) to (218,-188) in 0.5 s while shrinking to 0.8, then to (0,-101) by 1.0
		// s with the 0.4 shrink inserted at 0.5 s for 0.3 s, then a 0.1 s drop to (0,-120); at 1.1
		// s the image hides and the branch rise begins.
		m_branchImage.transform.localPosition = new Vector3(444f, -585f, 0f);
		m_branchImage.transform.rotation = Quaternion.identity;
		m_branchImage.gameObject.SetActive(true);
		seq.Append(m_branchImage.transform.DOLocalMove(new Vector3(218f, -188f, 0f), 0.5f));
		// Insert at time 0 runs the scale alongside the first move instead of after it.
		seq.Insert(0, m_branchImage.transform.DOScale(new Vector3(0.8f, 0.8f, 0), 0.5f));

		seq.Append(m_branchImage.transform.DOLocalMove(new Vector3(0f, -101f, 0f), 0.5f));
		seq.Insert(0.5f, m_branchImage.transform.DOScale(new Vector3(0.4f, 0.4f, 0), 0.3f));

		seq.Append(m_branchImage.transform.DOLocalMove(new Vector3(0f, -120f, 0f), 0.1f));
		seq.AppendCallback(() =>
		{
			m_branchImage.gameObject.SetActive(false);
			XianUpBranchAnimtion();
		});

	}


	void XianThrowBombAnimation(BombType type)
	{
		setTouchLose(true, true);
		m_xianSoillBomb.PauseBomb();
		SoundManager.Instance.PlayEffect(SoundName.throwingThings);

		Sequence seq = DOTween.Sequence();

		// The enum cast is used directly as the index, so the int from OnClickBomb must be 0, 1 or
		// 2.
		m_xianBombAllObject[(int)type].gameObject.SetActive(false);

		if (type == BombType.BombTypeNormal)
		{
			m_throwSoillBombObject.gameObject.SetActive(true);
			seq.Append(m_throwSoillBombObject.transform.DOLocalMove(new Vector3(28f, -198f, 0f), 0.5f));
			seq.Insert(0, m_throwSoillBombObject.transform.DOScale(new Vector3(3f, 3f, 0), 0.5f));
		}
		else
		{
			m_throwBombObject.gameObject.SetActive(true);

			if (type == BombType.BombTypeGold)
			{
				m_throwItemImage.sprite = m_goldBombSprite;
				m_throwBombObject.transform.localPosition = new Vector3(135f, 88f, 0);
			}

			seq.Append(m_throwBombObject.transform.DOLocalMove(new Vector3(28f, -198f, 0f), 0.5f));
			seq.Insert(0, m_throwBombObject.transform.DOScale(new Vector3(3f, 3f, 0), 0.5f));
		}
		seq.AppendCallback(() =>
		{

			if (type == BombType.BombTypeNormal)
			{
				m_throwSoillBombObject.gameObject.SetActive(false);
				m_explodeObjectAnimator.gameObject.transform.localPosition = new Vector3(0, 0, 0);
				m_explodeObjectAnimator.Play("ExplodeAnimation");
			}
			else
			{
				m_crackImage.gameObject.SetActive(true);
				m_throwBombObject.gameObject.SetActive(false);
			}
		});

		seq.AppendInterval(1f);
		seq.AppendCallback(() =>
		{
			if (type != BombType.BombTypeNormal)
			{
				gameState = GameState.GameFailure;
			}
		});

	}

	/// <summary>
	/// One image stands in for all three branches, so its sprite, position and rotation are set per
	/// type. Every pick ends in failure about 1.5 s later, after which input is enabled again and
	/// the hand branch shown again.
	/// </summary>
	void XianThrowBranchAnimation(BombType type)
	{
		Sequence seq = DOTween.Sequence();
		SoundManager.Instance.PlayEffect(SoundName.throwingThings);
		m_xianBranchImage[(int)type].gameObject.SetActive(false);

		m_throwBranchItemImage.gameObject.SetActive(true);
		// Reset here so the 90° turn set for Normal does not carry over to a later Silver or Gold
		// throw.
		m_throwBranchItemImage.transform.rotation = Quaternion.identity;
		if (type == BombType.BombTypeSilver)
		{
			m_throwBranchItemImage.sprite = m_branchSprite[0];
			m_throwBranchItemImage.transform.localPosition = new Vector3(-119f, 6f, 0f);
		}
		else if (type == BombType.BombTypeNormal)
		{
			m_throwBranchItemImage.sprite = m_branchSprite[1];
			m_throwBranchItemImage.transform.localPosition = new Vector3(19f, 182f, 0f);
			m_throwBranchItemImage.transform.rotation = Quaternion.Euler(0, 0, 90f);
		}
		else
		{
			m_throwBranchItemImage.transform.localPosition = new Vector3(133f, 6f, 0);
			m_throwBranchItemImage.sprite = m_branchSprite[2];
		}

		// Every type flies to (28,-198) while scaling to 3 over 0.5 s, the same target as the bomb
		// throws.
		if (type == BombType.BombTypeNormal)
		{
			seq.Append(m_throwBranchItemImage.transform.DOLocalMove(new Vector3(28f, -198f, 0f), 0.5f));
			seq.Insert(0, m_throwBranchItemImage.transform.DOScale(new Vector3(3f, 3f, 0), 0.5f));
		}
		else
		{
			seq.Append(m_throwBranchItemImage.transform.DOLocalMove(new Vector3(28f, -198f, 0f), 0.5f));
			seq.Insert(0, m_throwBranchItemImage.transform.DOScale(new Vector3(3f, 3f, 0), 0.5f));
		}

		seq.AppendCallback(() =>
		{
			m_throwBranchItemImage.gameObject.SetActive(false);
			m_crackImage.gameObject.SetActive(true);
		});

		seq.AppendInterval(1f);
		seq.AppendCallback(() =>
		{
			m_bomb.PauseBomb();
			gameState = GameState.GameFailure;
		});
		// Runs after failure is set, giving isEnabled back so OnClickBranch and OnClickBomb accept
		// input again.
		seq.AppendCallback(() =>
		{
			isEnabled = true;
			m_xianBranchImage[(int)type].gameObject.SetActive(true);
		});

	}

	public void TouchTree()
	{
		// Example: taps 1 and 2 shake the tree, tap 2 also adds M19Branch to the bag, and tap 3
		// does nothing.
		if (touchTreeCount < 2)
		{
			touchTreeCount++;
			m_treeImage.transform.DOShakePosition(1, new Vector3(10f, 10f, 10f));

			if (touchTreeCount == 2)
			{
				m_bag.GetItem(GameDataManager.GetItemInfo("M19Branch"));
			}
		}
	}

	public void Btn_GetItem(string itemName)
	{
		Debug.Log("Btn_GetItem  itemName" + itemName);
		// Any other item name is logged and ignored.
		if (itemName.Equals("M19Branch"))
		{
			m_ItemBranchImage.gameObject.SetActive(false);
			m_bag.GetItem(GameDataManager.GetItemInfo(itemName));
		}
	}

	public void OnClickWellButton()
	{
		// m_isShowXian is set before the throw, so a second tap during the 1.1 s flight does not
		// throw again.
		if (m_bag.IsSelect("M19Branch"))
		{
			if (!m_isShowXian)
			{
				m_isShowXian = true;
				m_bag.UseItem();
				ThrowBranchAnimation();
			}
		}
	}

	public void OnClickXianButton()
	{
		// Needs only the branch selected; it does not check whether the Xian object has risen.
		if (m_bag.IsSelect("M19Branch"))
		{
			m_bag.UseItem();
			BranchBeatAnimation();
		}
	}

	public void OnClickBranch(int type)
	{
		if (isEnabled)
		{
			isEnabled = false;
			XianThrowBranchAnimation((BombType)type);
		}
	}

	public void OnClickBomb(int type)
	{
		if (isEnabled)
		{
			isEnabled = false;
			XianThrowBombAnimation((BombType)type);
		}

	}

	public override void itemPickDown(ItemPickUpBase itemBase)
	{
		RectTransform wellRect = m_wellButton.gameObject.GetComponent<RectTransform>();

		RectTransform itemRect = itemBase.gameObject.GetComponent<RectTransform>();

		Debug.Log("itemRect.localPosition" + itemRect.localPosition + "wellRect" + wellRect.localPosition + "wellRect.sizeDelta" + wellRect.sizeDelta);
		// The item's local position is a point tested against a box built as the well's centre
		// minus half its size, e.g. well at (0,-200) sized 200×100 gives a box from (-100,-250),
		// 200 wide and 100 high. This holds only for a centred pivot and for both rects in the
		// same parent space.
		bool isColl = Tools.Unit.Unit.isCollision(itemRect.localPosition.x, itemRect.localPosition.y, wellRect.localPosition.x - wellRect.sizeDelta.x / 2f, wellRect.localPosition.y - wellRect.sizeDelta.y / 2f, wellRect.sizeDelta.x, wellRect.sizeDelta.y);

		if (isColl)
		{
			// The dropped item is not checked; anything dropped on the well raises the
			// bomb-holding Xian object if it has not risen yet.
			if (!m_isShowXian)
			{
				SoundManager.Instance.PlayEffect(SoundName.throwingThings);
				XianUpBombAnimtion();
			}
		}
	}

	/// <summary>
	/// 仙鼠开着土炸弹上来
	/// </summary>
	public void XianUpBombAnimtion()
	{
		m_isShowXian = true;
		m_isXianBomb = true;
		m_bomb.PauseBomb();
		m_bomb.gameObject.SetActive(false);
		m_xianBranchOjbect.gameObject.SetActive(false);
		// Carries over the remaining time and fuse position so the countdown continues from where
		// the scene bomb stopped.
		m_xianSoillBomb.setCurTime(m_bomb.getCurTime(), m_bomb.fireTransform.anchoredPosition);

		Sequence seq = DOTween.Sequence();
		m_xianBombOjbect.gameObject.SetActive(true);
		seq.InsertCallback(0.2f, () =>
		{
		});

		// Rises from the current Y to 0 over 1.5 s, then starts the held bomb unless a beat
		// happened in the meantime.
		seq.Append(m_XianObject.transform.DOLocalMoveY(0f, 1.5f));
		seq.AppendCallback(() =>
		{
			if (!m_isAttackXian)
			{
				m_xianSoillBomb.StartBomb();

			}
		});

	}

	/// <summary>
	/// 仙鼠开着树枝上来
	/// </summary>
	public void XianUpBranchAnimtion()
	{
		// Sets no flag itself; OnClickWellButton has already set m_isShowXian. Index 1 (Normal) is
		// the hand branch shown at first.
		m_xianBombOjbect.gameObject.SetActive(false);
		m_xianBranchOjbect.gameObject.SetActive(true);
		m_xianBranchImage[1].gameObject.SetActive(true);


		Sequence seq = DOTween.Sequence();
		seq.Append(m_XianObject.transform.DOLocalMoveY(0f, 1.5f));
		seq.AppendCallback(() =>
		{
		});
	}

	/// <summary>
	/// The explosion animator plays in every case; the explosion object is recentred only when the
	/// Xian object holds the bomb.
	/// </summary>
	public override void SoilBombExplode()
	{
		if (m_isXianBomb)
		{
			m_ExplodeObject.transform.localPosition = new Vector3(0, 0, 0);
		}

		m_explodeObjectAnimator.Play("ExplodeAnimation");
	}

}
