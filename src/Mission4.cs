/*
 * A bomb room driven by button handlers: scissors cut a cord so the key falls, the key opens the
 * iron cupboard, and the salver has to be set on the mine first. An active salverImage marks the
 * mine as covered. Both KeyDropOut and TouchMineButton blow up the mine when it is not covered.
 * BtnGetItem moves scene items into the bag, BombDismantle ends in success, and updateTime mirrors
 * the countdown into the text and the bomb popup.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Mission4 : MissionBase
{
	public Animator ironCupboardAnimator;
	public Image salverImage;
    public Image salverItem;
    public Image scissorItem;
    public Image cupboardBg;
    public Image keyItem;
    public Image keyImage;
    public Image breakCordImage;
	public BombPop bombPop;
    /// <summary>
    /// Guards TouchCordButton so the cord can be cut only once.
    /// </summary>
    bool isScissorCord;
    public GameObject m_mineObject;
    public Text bombTimeText;

    void Start()
	{
		missionStart();
    }

    // Update is called once per frame
    void Update () {
        setStateUpdate();
    }

    void KeyDropOut()
    {
        // When the salver is not yet down, the fall is fatal, so touch is locked before the tween
        // starts.
        if (!salverImage.gameObject.activeSelf)
        {
            setTouchLose(true,true);
        }
        SoundManager.Instance.PlayEffect(SoundName.blowing);
        Sequence sequence = DOTween.Sequence();
        breakCordImage.gameObject.SetActive(false);
        // The key falls to y -122 over 1 s and is then swapped for the pickable keyItem; the
        // salver is checked again 0.5 s later.
        sequence.Append(keyImage.transform.DOLocalMoveY(-122, 1.0f).SetEase(Ease.InFlash));
        sequence.AppendCallback(delegate ()
        {
            keyImage.gameObject.SetActive(false);
            keyItem.gameObject.SetActive(true);
        });
        sequence.AppendInterval(0.5f);
        sequence.AppendCallback(delegate ()
        {
            if (!salverImage.gameObject.activeSelf)
            {
                mineBombExplode();
            }
        });
    }

    public void TouchCordButton()
    {
        Debug.Log("TouchCordButton");
        // Needs the scissors selected in the bag, and works only on the first cut.
        if (m_bag.IsSelect("M1Scissor") && !isScissorCord)
        {
            isScissorCord = true;
            KeyDropOut();
        }
    }

    public void TouchLockButton()
    {
        Debug.Log("TouchLockButton");
        if (m_bag.IsSelect("M4Key"))
        {
            Debug.Log("user M4Key");
            m_bag.UseItem();
            ironCupboardAnimator.Play("IronCupboardAnimation");
        }
    }

    public void TouchcupBoardButton()
    {
        Debug.Log("TouchcupBoardButton");
        if (cupboardBg.gameObject.activeSelf)
        {
            SoundManager.Instance.PlayEffect(SoundName.button);
            cupboardBg.gameObject.SetActive(false);
        }
    }
    public void TouchMineButton()
    {
        Debug.Log("TouchMineButton");
        // With the salver selected the mine gets covered; without it, touching an uncovered mine
        // explodes it, and once it is covered other touches do nothing.
        if (m_bag.IsSelect("M4Salver"))
        {
            m_bag.UseItem();
            salverImage.gameObject.SetActive(true);
            SoundManager.Instance.PlayEffect(SoundName.throwingThings);
        }
        else if (!salverImage.gameObject.activeSelf)
        {
            mineBombExplode();
        }
    }

    public void mineBombExplode()
    {
        //Do explode
        Destroy(m_mineObject);
        // Any open popup is closed before the explosion plays at the mine's position (227, -41).
        MissionManager.Instance.ClosePop();
        m_explodeObjectAnimator.gameObject.transform.localPosition = new Vector3(227, -41, 0);
        m_explodeObjectAnimator.Play("ExplodeAnimation");
        setTouchLose(true,true);
    }
    public void TouchBombButton()
	{
		Debug.Log("TouchBombButton");
		bombPop.Btn_Open();
	}

    public void BtnGetItem(string itemName)
    {
        // The matching scene image is hidden and its Image component destroyed; unmatched names
        // skip this step but are still added to the bag.
        if (itemName.Equals("M4Salver"))
        {
            salverItem.Hide();
            Destroy(salverItem);
        }
        else if (itemName.Equals("M1Scissor"))
        {
            scissorItem.Hide();
            Destroy(scissorItem);
        }
        else if (itemName.Equals("M4Key"))
        {
            keyItem.Hide();
            Destroy(keyItem);
        }
        Debug.Log("Btn_GetItem  itemName" + itemName);
        WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).GetItem(GameDataManager.GetItemInfo(itemName), true);
    }

    public override void BombDismantle()
    {
        OpenSucceed();
    }

    public override void updateTime()
    {
        // Unity's null checks let either field stay unassigned in the scene.
        if (bombTimeText)
        {
            bombTimeText.text = Tools.Unit.Unit.getBombTime(countdownTime);
        }
        if (bombPop)
        {
            bombPop.bomeBigTime = countdownTime;
        }

    }
}
