/*
 * Runs the first mission on top of MissionBase. It starts the mission in Start and advances its
 * state every frame. updateTime pushes the countdown both to its own text and to BombPop.
 * Dismantling the bomb opens the success screen. Btn_GetItem removes the scissor image and adds
 * the named item to the bag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mission1 : MissionBase
{

    public Image m_ScissorImage;

    public BombPop bombPop;

    public Text bombTimeText;



    public void Btn_GetItem(string itemName)
    {
        Debug.Log("Btn_GetItem  itemName" + itemName);
        // Destroy on a component removes only the Image component, not its GameObject.
        Destroy(m_ScissorImage);
        WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).GetItem(GameDataManager.GetItemInfo(itemName), true, false);
    }

    public override void updateTime()
    {
        if (bombTimeText)
        {
            bombTimeText.text = Tools.Unit.Unit.getBombTime(countdownTime);
        }
        if (bombPop)
        {
            // Keeps BombPop's per-frame display in step with this mission's timer.
            bombPop.bomeBigTime = countdownTime;
        }
    }

    void Start()
    {
        missionStart();
    }
    void Update()
    {
        setStateUpdate();
    }

    public override void BombDismantle()
    {
        Debug.Log("BombDismantle");
        OpenSucceed();
    }
}
