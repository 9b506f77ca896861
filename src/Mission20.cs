/*
 * Runs a mission where direction buttons turn a head image and a power switch darkens the room;
 * switching off while the head is turned left wins, and probing a spot in the minesweeper view
 * sets off an explosion. MoveDirection stores the last direction in m_moveDirection, which
 * OnClickPowerOff reads. On time out the popup closes and the explosion plays.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Mission20 : MissionBase
{
	public Animator m_missionAnimator;

	/// <summary>
	/// 老公的头像
	/// </summary>
	public Image m_playerHeadImage;

	/// <summary>
	/// 红色的地雷，点按之后开始爆炸
	/// </summary>
	public Image m_redMineImage;

	/// <summary>
	/// 灯光变暗的遮罩
	/// </summary>
	public Image m_shadeImage;

	/// <summary>
	/// 拉闸合闸的灯光
	/// </summary>
	public Image m_switchLightImage;

	public GameObject m_minesweepeObject;
	public Image m_minesweepeImage;


	public Text m_bombTimeText;

	/// <summary>
	/// Holds its default value until MoveDirection is first called; power off only proceeds while
	/// it is left.
	/// </summary>
	MoveDirectionButton.MoveDirectionVector m_moveDirection;

	// Use this for initialization
	void Start()
	{
		missionStart();
	}

	// Update is called once per frame
	void Update()
	{
		setStateUpdate();
	}

	/// <summary>
	/// 点击打地雷按钮
	/// </summary>
	public void OnClickMineIconButton()
	{

		if (!m_minesweepeObject.gameObject.activeSelf)
		{
			SoundManager.Instance.PlayEffect(SoundName.button);
			m_minesweepeObject.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// 点击拉闸关灯，如果能通关了就通关
	/// </summary>
	public void OnClickPowerOff()
	{
		Debug.Log("OnClickPowerOff");
		if (m_moveDirection == MoveDirectionButton.MoveDirectionVector.left)
		{
			SoundManager.Instance.PlayEffect(SoundName.button);
			// Timeline: at 0 touch is set and the minesweeper view closes, at 0.5 s the shade
			// appears, at 1.0 s the switch light goes off, and at 1.5 s the mission succeeds.
			Sequence seq = DOTween.Sequence();
			seq.AppendCallback(() =>
			{
				setTouchLose(true, true);
				if (m_minesweepeObject.gameObject.activeSelf)
				{
					m_minesweepeObject.gameObject.SetActive(false);
				}

			});
			seq.AppendInterval(0.5f);
			seq.AppendCallback(() =>
			{
				m_shadeImage.gameObject.SetActive(true);
			});
			seq.AppendInterval(0.5f);
			seq.AppendCallback(() =>
			{
				m_switchLightImage.gameObject.SetActive(false);
			});
			seq.AppendInterval(0.5f);
			seq.AppendCallback(() =>
			{
				gameState = GameState.GameSucceed;
			});



		}
	}

	/// <summary>
	/// 推台灯
	/// </summary>
	public void OnClickPlayerHead()
	{
		Debug.Log("OnClickPlayerHead");
	}


	/// <summary>
	/// 点击小的扫雷探照灯界面，如果命中，就引爆地雷
	/// </summary>
	/// <param name="type"></param>
	public void OnClickMinesweepe(int type)
	{
		// The image stays active after the first probe, so later taps are ignored and at most one
		// explosion is started this way.
		if (!m_minesweepeImage.gameObject.activeSelf)
		{
			m_minesweepeImage.gameObject.SetActive(true);

			// Types 0 to 3 place the red mine; any other value leaves it where it was, and the
			// explosion still plays 0.5 s later.
			switch (type)
			{
				case 0:
					m_redMineImage.transform.localPosition = new Vector3(-112f, 47f, 0);
					break;
				case 1:
					m_redMineImage.transform.localPosition = new Vector3(114f, 14f, 0);
					break;
				case 2:
					m_redMineImage.transform.localPosition = new Vector3(-112, -81, 0);
					break;
				case 3:
					m_redMineImage.transform.localPosition = new Vector3(82f, -146f, 0);
					break;
			}
			Sequence seq = DOTween.Sequence();
			seq.AppendInterval(0.5f);
			seq.AppendCallback(() =>
			{
				m_explodeObjectAnimator.Play("ExplodeAnimation");
			});
		}
	}

	/// <summary>
	/// 用于处理老公头像的转动，方向按钮
	/// </summary>
	/// <param name="moveButton"></param>
	public override void MoveDirection(MoveDirectionButton moveButton)
	{
		Debug.Log("MoveDirection");
		m_moveDirection = moveButton.currentVector;
		// nullVector turns to 0°, left to +10° and right to -10°, each over 0.5 s; any other value
		// is stored but does not rotate the head.
		switch (moveButton.currentVector)
		{
			case MoveDirectionButton.MoveDirectionVector.nullVector:
				m_playerHeadImage.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.5f);
				break;
			case MoveDirectionButton.MoveDirectionVector.left:
				m_playerHeadImage.transform.DOLocalRotate(new Vector3(0, 0, 10f), 0.5f);
				break;
			case MoveDirectionButton.MoveDirectionVector.right:
				m_playerHeadImage.transform.DOLocalRotate(new Vector3(0, 0, -10f), 0.5f);
				break;

		}
	}

	public override void updateTime()
	{
		if (m_bombTimeText)
		{
			m_bombTimeText.text = Tools.Unit.Unit.getBombTime(countdownTime);
		}
	}

	public override void timeOver()
	{
		// Closes the popup first; the explosion is skipped when no animator is assigned.
		MissionManager.Instance.ClosePop();

		if (m_explodeObjectAnimator)
		{
			m_explodeObjectAnimator.Play("ExplodeAnimation");
		}

	}
}
