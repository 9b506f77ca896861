/*
 * Runs a chemistry puzzle. The player pours selected bag items into a test tube, and the tube's
 * colour state decides between smoke, an explosion or a test paper. The paper is then burned at
 * the alcohol lamp and used on a box. Pour and smoke animations end in UtensilAnimationEnd and
 * smogAnimationEnd, relayed by UtensilStateScript and M8effectsScript. These apply the new state
 * and clear m_isTubeAction, the lock that stops a second tap while an animation runs. Dragging an
 * item to the lamp lights the fuse instead and leads to a blast.
 */
using DG.Tweening;
using Tools.Unit;
using UnityEngine;
using UnityEngine.UI;


public class Mission8 : MissionBase
{
    /// <summary>
    /// 试管的状态
    /// </summary>
    enum UtensilState
    {
        UtensilStateNull,
        UtensilStateRed,
        UtensilStateYellow,
        UtensilStateGreen,
        UtensilStateBlue,
        UtensilStateSprite
    }

    /// <summary>
    /// The tube's current contents; playUtensilAnimator compares this with the poured item to pick
    /// the reaction.
    /// </summary>
    private UtensilState utensilState;
    /// <summary>
    /// 试管
    /// </summary>
    public Image testTubeImage;

    public Image testTubeImage1;
    public Image testTubeImage2;

    /// <summary>
    /// 红试管
    /// </summary>
    public Image testTubeRed;

    /// <summary>
    /// 绿试管
    /// </summary>
    public Image testTubeGreen;

    /// <summary>
    /// 蓝试管
    /// </summary>
    public Image testTubeBlue;


    /// <summary>
    ///盒子
    /// </summary>
    public GameObject m_boxObject;

    /// <summary>
    /// 盒盖
    /// </summary>
    public Image m_capBoxImage;


    /// <summary>
    /// 雪碧
    /// </summary>
    public Image m_spriteImage;

    /// <summary>
    /// 试纸
    /// </summary>
    public Image m_testPaperImage;

    /// <summary>
    /// Made non-interactable once the yellow tube receives blue, which ends all further pours.
    /// </summary>
    public Button utensilImage;

    /// <summary>
    /// 引线
    /// </summary>
    public Image m_boxLineImage;

    /// <summary>
    /// 试管动画
    /// </summary>
    public Animator utensilAnimator;

    /// <summary>
    /// 冒烟
    /// </summary>
    public Animator m_smogAnimator;

    /// <summary>
    /// 引线烧尽爆炸动画
    /// </summary>
    public Animator m_boxBombAnimation;

    public Animator m_explodeAnimator;
    /// <summary>
    /// 爆炸
    /// </summary>
    public GameObject m_ExplodeObject;

    /// <summary>
    /// 炸弹爆炸点
    /// </summary>
    public GameObject explodeSite;

    /// <summary>
    /// 酒精灯
    /// </summary>
    public GameObject alcoholBurner;

    /// <summary>
    /// 试管红色加入黄色成功
    /// </summary>
    private bool isYellowSucceed;

    /// <summary>
    /// 试纸是否显示
    /// </summary>
    private bool isShowTestPaper;

    /// <summary>
    /// 线是否烧着
    /// </summary>
    private bool isBombFireLine;

    /// <summary>
    /// 盒子是否打开
    /// </summary>
    private bool isOpenBomb;

    public Text m_bombTimeText;
    // Use this for initialization
    void Start()
    {
        missionStart();
        setUtensilState(UtensilState.UtensilStateNull);

        m_bombTimeText.text = Unit.getBombTime(countdownTime);
    }

    // Update is called once per frame
    void Update()
    {
        setStateUpdate();
    }

    /// <summary>
    /// 试管点击事件
    /// </summary>
    public void TouchUtensilButton()
    {
        Debug.Log("TouchUtensilButton");
        // The lock is set before the item check and cleared again when nothing usable is selected.
        // Items are checked in the order green, red, blue, then sprite, and none is consumed here.
        if (!m_isTubeAction)
        {
            m_isTubeAction = true;
            if (m_bag.IsSelect("M8TestTubeGreen"))
            {
                playUtensilAnimator(UtensilState.UtensilStateGreen);
            }
            else if (m_bag.IsSelect("M8TestTubeRed"))
            {
                playUtensilAnimator(UtensilState.UtensilStateRed);
            }
            else if (m_bag.IsSelect("M8TestTubeBlue"))
            {
                playUtensilAnimator(UtensilState.UtensilStateBlue);
            }
            else if (m_bag.IsSelect("M8Sprite"))
            {
                playUtensilAnimator(UtensilState.UtensilStateSprite);
            }
            else
            {
                m_isTubeAction = false;
            }
        }
    }
    /// <summary>
    /// 三个红绿蓝试管点击事件
    /// </summary>
    public void TouchTestTubeButton()
    {
        // The three tubes are handed over together, and only while the red one is still showing,
        // so a second tap adds nothing.
        if (testTubeRed.gameObject.activeSelf)
        {
            testTubeRed.gameObject.SetActive(false);
            testTubeGreen.gameObject.SetActive(false);
            testTubeBlue.gameObject.SetActive(false);
            WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).GetItem(GameDataManager.GetItemInfo("M8TestTubeGreen"),
                true);
            WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).GetItem(GameDataManager.GetItemInfo("M8TestTubeRed"),
                true);
            WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).GetItem(GameDataManager.GetItemInfo("M8TestTubeBlue"),
                true);
        }
    }

    /// <summary>
    /// 盒子点击
    /// </summary>
    public void TouchBox()
    {
        Debug.Log("TouchBox" + m_capBoxImage.gameObject.activeSelf);

        // The first tap opens the box by showing its cap. Later taps need the burned test paper,
        // which is consumed, starts the box bomb animation and disables touch.
        if (!isOpenBomb)
        {
            isOpenBomb = true;
            m_capBoxImage.gameObject.SetActive(true);
        }
        else
        {
            if (m_bag.IsSelect("M8BurnTestPaper"))
            {
                m_boxBombAnimation.Play("BoxBombAnimation");
                m_bag.UseItem(true);
                setTouchLose(true, true);
			}
		}

    }

    /// <summary>
    /// 酒精灯
    /// </summary>
    public void TouchAlcoholBurner()
    {
       
        // Burning turns the selected test paper into M8BurnTestPaper through Btn_GetItem.
        if (m_bag.IsSelect("M8TestPaper"))
        {
            m_bag.UseItem(true);
            Btn_GetItem("M8BurnTestPaper");
        }
    }



    public void Btn_GetItem(string itemName)
    {
        Debug.Log("Btn_GetItem  itemName" + itemName);
		
        // The sprite and the test paper hide their scene image and then destroy that Image
        // component. Any name, including M8BurnTestPaper, is then passed to the bag window.
        if (itemName.Equals("M8Sprite"))
        {
            m_spriteImage.Hide();
            Destroy(m_spriteImage);
        }

        //获取试纸
        else if (itemName.Equals("M8TestPaper"))
        {
            m_testPaperImage.Hide();
            Destroy(m_testPaperImage);
        }

        WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag)
            .GetItem(GameDataManager.GetItemInfo(itemName), true);
    }


    /// <summary>
    /// 设置试管状态
    /// </summary>
    private void setUtensilState(UtensilState state)
    {
        // Fill resets to 1 for every state; only the empty state overrides it with 0.
        testTubeImage.fillAmount = 1;
        switch (state)
        {
            case UtensilState.UtensilStateNull:
                testTubeImage.color = Color.white;
                testTubeImage.fillAmount = 0;
                break;
            case UtensilState.UtensilStateRed:
                testTubeImage.color = Color.red;
                break;
            case UtensilState.UtensilStateYellow:
                testTubeImage.color = Color.yellow;
                break;
            case UtensilState.UtensilStateGreen:
                testTubeImage.color = Color.green;
                break;
            case UtensilState.UtensilStateBlue:
                // Colour channels are 0–1 floats, so 180/255f gives a green channel of about 0.71.
                testTubeImage.color = new Color(0, 180 / 255f, 1f, 1f);
                break;
            case UtensilState.UtensilStateSprite:
                testTubeImage.color = Color.green;
                break;
        }

        // The two extra tube images always mirror the main tube's colour.
        testTubeImage1.color = testTubeImage.color;
        testTubeImage2.color = testTubeImage.color;
        utensilState = state;
    }

    private bool m_isTubeAction = false;

    /// <summary>
    /// 播放试管动画
    /// </summary>
    private void playUtensilAnimator(UtensilState state)
    {
        Debug.Log("playUtensilAnimator" + state + "utensilState" + utensilState);
        // An empty tube accepts any poured item and plays the pour animation. Every later pour
        // falls into one of the reaction branches below.
        if (utensilState == UtensilState.UtensilStateNull)
        {
            setUtensilState(state);
            utensilAnimator.Play("UtensilAnimation");
        }
        else if (state == UtensilState.UtensilStateSprite)
        {
            //判断红色是否改变
            if (utensilState == UtensilState.UtensilStateRed)
            {
                Debug.Log("完成黄色");
                isYellowSucceed = true;
            }
            else
            {
                isYellowSucceed = false;
            }

            m_smogAnimator.Play("smogAnimation");
        }
        else if (utensilState == UtensilState.UtensilStateSprite)
        {
            //判断红色是否改变
            if (state == UtensilState.UtensilStateRed)
            {
                Debug.Log("完成黄色");
                isYellowSucceed = true;
            }
            else
            {
                isYellowSucceed = false;
            }

            m_smogAnimator.Play("smogAnimation");
        }
        else if (utensilState == UtensilState.UtensilStateYellow)
        {
            //判断黄色是否改变
            if (state == UtensilState.UtensilStateBlue)
            {
                Debug.Log("得到卷子");
                isShowTestPaper = true;
				utensilImage.interactable=false;
			}
            else
            {
                isYellowSucceed = false;
            }

            m_smogAnimator.Play("smogAnimation");
        }
        else
        {
            // Any other mix, such as red then green, explodes. m_isTubeAction stays set on this
            // path, so further taps on the tube do nothing.
            m_explodeAnimator.Play("ExplodeAnimation");
        }
    }

    /// <summary>
    /// 烧杯动画
    /// </summary>
    public void UtensilAnimationBegin()
    {
        Debug.Log("UtensilAnimationBegin");
    }

    /// <summary>
    /// 烧杯动画
    /// </summary>
    public void UtensilAnimationEnd()
    {
        Debug.Log("UtensilAnimationEnd");
        // The filled-tube animation follows the pour, and the lock is released so the next pour
        // can start.
        utensilAnimator.Play("UtensilFullAnimation");
        m_isTubeAction = false;
    }

    /// <summary>
    /// 冒烟动画开始
    /// </summary>
    public void smogAnimationStart()
    {
        Debug.Log("smogAnimationStart");
    }

    /// <summary>
    /// 冒烟动画结束
    /// </summary>
    public void smogAnimationEnd()
    {
        Debug.Log("smogAnimationEnd" + isYellowSucceed);

        //显示试纸
        if (isShowTestPaper)
        {
            m_testPaperImage.gameObject.SetActive(true);
        }
        //显示黄试管
        else if (isYellowSucceed)
        {
            setUtensilState(UtensilState.UtensilStateYellow);
        }
        //显示空试管
        else
        {
            // The tube is emptied with zero fill and the empty animation plays.
            setUtensilState(UtensilState.UtensilStateNull);
            utensilAnimator.Play("UtensilNullAnimation");
        }

        m_isTubeAction = false;
    }


    /// <summary>
    /// 引线烧尽爆炸动画走完
    /// </summary>
    public void burnoutBombLeadEnd()
    {
        Debug.Log("burnoutBombLeadEnd");
        gameState = GameState.GameSucceed;
    }

    /// <summary>
    /// 线拖动
    /// </summary>
    public override void itemPickMove(ItemPickUpBase itemBase)
    {
        RectTransform itemRect = itemBase.gameObject.GetComponent<RectTransform>();
        // The lamp is a fixed point at local (83, -141), tested against the dragged item's box
        // with 40 added to its height.
        bool isColl = Unit.isCollision(83, -141, itemRect.localPosition.x,
            itemRect.localPosition.y, itemRect.sizeDelta.x,
            itemRect.sizeDelta.y + 40);

        if (isColl)
        {
            Debug.Log("isCollision");
            // Fires once; the flag stops repeated drag frames from starting a second burn.
            if (!isBombFireLine)
            {
                isBombFireLine = true;
                AlcoholLampBurn();
            }
        }
    }

    /// <summary>
    /// 引线烧尽
    /// </summary>
    private void AlcoholLampBurn()
    {
        // Touch is disabled, the blast site is shown and the lamp object is destroyed. The
        // explosion follows 1.5 seconds later.
        setTouchLose(true, true);
        explodeSite.gameObject.SetActive(true);
        Destroy(alcoholBurner);
        Sequence mySequence = DOTween.Sequence();
        mySequence.InsertCallback(1.5f, delegate ()
        {
            // Unity's null check skips the blast if the animator was destroyed during the delay.
            if (m_explodeObjectAnimator)
            {
                m_explodeObjectAnimator.Play("ExplodeAnimation");
                m_explodeObjectAnimator.transform.localPosition = new Vector3(-101, -214, 0);
            }

        });


    }

    /// <summary>
    /// 土炸弹爆炸动画结束
    /// </summary>
    public void utensilBombEnd()
    {
        Debug.Log("utensilBombEnd");
        // The end of the tube blast animation is the failure condition.
        gameState = GameState.GameFailure;
    }


    /// <summary>
    /// 更新时间
    /// </summary>
    public override void updateTime()
    {
        // Unity's null check skips the update if the text object no longer exists.
        if (m_bombTimeText)
        {
            m_bombTimeText.text = Unit.getBombTime(countdownTime);

        }
    }

    /// <summary>
    /// 时间结了
    /// </summary>
    public override void timeOver()
    {
        // On timeout the popup closes and the blast plays. m_ExplodeObject is placed at (-101,
        // -214), the spot AlcoholLampBurn uses, and the box is hidden.
        MissionManager.Instance.ClosePop();
        if (m_explodeObjectAnimator)
        {
            m_explodeObjectAnimator.Play("ExplodeAnimation");
        }

        m_ExplodeObject.transform.localPosition = new Vector3(-101, -214, 0);
        m_boxObject.gameObject.SetActive(false);
    }
}
