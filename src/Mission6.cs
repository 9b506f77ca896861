/*
 * A scene with a child, an aunt and a toy, driven by a ChildState machine plus remote-control
 * popup callbacks. Taking the remote makes the child cry, and three seconds later the aunt chases
 * the player unless the child got sugar first. Only with sugar given does the battery cover open,
 * and the battery button dismantles the bomb and reports success one second later. The red button,
 * timeOver or SoilBombExplode fire the toy instead. m_isSendBomb and m_showAunt stop the chase
 * from starting twice and block sugar once it has begun.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Mission6 : MissionBase {
   
    public Image childImage;
    public Image propImage;
    public Image sugarImage;
    public Image drawerOnImage;
    public Image drawerOffImage;
    public Animator childAnimator;
    public Animator auntAnimator;
    public Animator playmobileAnimator;

    public Image m_playerImage;
    public Image m_auntImage;
    /// <summary>
    /// Set when the chase starts; useSugar refuses sugar from then on.
    /// </summary>
    public bool m_showAunt;
    public Text m_timeText;
    public FightScript m_fightScript;
    /// <summary>
    /// Set by the chase or by the toy firing; auntEnter does nothing once it is true.
    /// </summary>
    public bool m_isSendBomb;

    private bool m_isGetSugar;
	/// <summary>
	/// Starts holding the remote; Start sets this state again so the matching animation plays.
	/// </summary>
	private ChildState childState = ChildState.ChildStateRemote;

    enum ChildState
    {
        ChildStateStand,ChildStateRemote,ChildStateCry,ChildStateSugar
    }
	// Use this for initialization
	void Start ()
	{
        missionStart();
        setChildState(ChildState.ChildStateRemote);
	}
	
	// Update is called once per frame
	void Update () {
        setStateUpdate();
	}

	void setChildState(ChildState state)
	{
		childState = state;
		switch (state) 
		{
		case ChildState.ChildStateStand:
			childAnimator.Play("ChildStandAnimation");
			break;
		case ChildState.ChildStateRemote:
			childAnimator.Play("ChildRemoteAnimation");
			break;
		case ChildState.ChildStateCry:
			childAnimator.Play("ChildCryAnimation");
                Sequence sequence = DOTween.Sequence();
                // The delayed auntEnter re-checks the state, so giving sugar within the 3 s leaves
                // the child in ChildStateSugar and prevents the chase.
                sequence.InsertCallback(3, () => { auntEnter(); });
                break;
		case ChildState.ChildStateSugar:
			childAnimator.Play("ChildSugarAnimation");
                break;
		default:
			break;

		}
	}

	public void TouchChildButton()
	{
		switch (childState) 
		{
		case ChildState.ChildStateStand:
			
			break;
		case ChildState.ChildStateRemote:
			// With sugar selected nothing happens in this state; otherwise the remote is taken
			// into the bag and the child starts crying.
			if (m_bag.IsSelect("M6Sugar")) 
			{

			}else
			{
				Btn_GetItem ("M6Remote");
				setChildState (ChildState.ChildStateCry);
			}
			break;
		case ChildState.ChildStateCry:
            // While crying, a touch tries to give the selected sugar.
            useSugar();
            break;
		case ChildState.ChildStateSugar:

			break;
		default:
			break;
		}
	}

    public void useSugar()
    {
        // Sugar is accepted only while it is selected and the aunt has not appeared; m_isGetSugar
        // then unlocks the battery cover.
        if (m_bag.IsSelect("M6Sugar") && !m_showAunt)
        {
            m_bag.UseItem();
            setChildState(ChildState.ChildStateSugar);
            m_isGetSugar = true;
        }
    }

    public void auntEnter()
    {
        // Chases only if the child is still crying and neither the chase nor the toy has fired
        // yet.
        if(childState == ChildState.ChildStateCry && !m_isSendBomb)
        {
            m_isSendBomb = true;
            AuntpursuePlayer();
            childAnimator.Play("ChildBigCryAnimation");

        }
       
    }

    public override void timeOver()
    {
        playmobileShoot();
    }

    public void TouchDrawerButon()
    {
        Debug.Log("TouchDrawerButon");
        if (!drawerOnImage.gameObject.activeSelf)
        {
            SoundManager.Instance.PlayEffect(SoundName.button);
            drawerOnImage.gameObject.SetActive(true);
        }
    }

    //m6 
    public void Btn_GetItem(string itemName)
    {
        Debug.Log ("Btn_GetItem  itemName" + itemName);
		if (itemName.Equals ("M6Sugar")) {
            sugarImage.Hide();
            Destroy(sugarImage);
		} 
		else if(itemName.Equals ("M6Remote"))
		{
        }
		WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).GetItem(GameDataManager.GetItemInfo(itemName),true);
    }

    public void playmobileShoot()
    {
        // Marks the bomb as sent so a later auntEnter cannot start the chase.
        m_isSendBomb = true;
        setTouchLose(true,true);
        playmobileAnimator.Play("PlaymobileAnimator");
    }

    public override void TouchBatteryButton(RemotePop remotePop)
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        remotePop.batteryImage1.gameObject.SetActive(false);
        remotePop.batteryImage2.gameObject.SetActive(false);
        BombDismantle();
        MissionManager.Instance.ClosePop();
    }

    public override void TouchRedButton(RemotePop remotePop)
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        playmobileShoot();
    }

    public override void TouchBatteryCoverButton(RemotePop remotePop)
    {
        // Without sugar, opening the cover calls auntEnter instead, which chases only if the child
        // is still crying.
        if (m_isGetSugar)
        {
            SoundManager.Instance.PlayEffect(SoundName.button);
            remotePop.remoteBackImage.gameObject.SetActive(true);
        }
        else
        {
            SoundManager.Instance.PlayEffect(SoundName.button);
            auntEnter();
        }
    }

    public override void BombDismantle()
    {
        //show the bomb disinfect succeed.
        Debug.Log("BombDismantle");
        m_bag.UseItem();
        // gameState leaves play for the 1 s before OpenSucceed runs.
        gameState = GameState.GameNomal;
        Sequence sequence = DOTween.Sequence();
        sequence.InsertCallback(1, delegate ()
        {
            Debug.Log("showerPutOutBombAction InsertCallback");
            OpenSucceed();
        });
    }

    public override void SoilBombExplode()
    {
        //show the bomb explode. game failed.
        Debug.Log("SoilBombExplode");
        playmobileShoot();
    }

    public void AuntpursuePlayer()
    {
        setTouchLose(true,true);
        m_showAunt = true;
        Sequence pursueTween = DOTween.Sequence();

        // The player jumps to (-27, -8) over 3.1 s while the aunt, inserted at time 0, jumps to
        // (46, 0) over 3.0 s; the callback waits for the longer 3.1 s.
        pursueTween.Append(m_playerImage.transform.DOLocalJump(new Vector3(-27, -8, 0), 40, 8, 3.1f).SetEase(Ease.Linear));
        pursueTween.Insert(0, m_auntImage.transform.DOLocalJump(new Vector3(46, 0, 0), 40, 8, 3.0f).SetEase(Ease.Linear));
        pursueTween.AppendCallback(delegate ()
        {
            // Both fields are Images, so their components are destroyed before fight animation 0
            // plays.
            Destroy(m_playerImage);
            Destroy(m_auntImage);
            m_fightScript.PlayFightAnimation(0);
        });
    }

    public override void updateTime()
    {
        if (m_timeText)
        {
            m_timeText.text = Tools.Unit.Unit.getBombTime(countdownTime);
        }
    }
}
