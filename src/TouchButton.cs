using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Forwards touch press and release on this UI element to the assigned mission, so a mission can
/// react to holding down.
/// </summary>
public class TouchButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    // 添加 IPointerDownHandler 和 IPointerUpHandler 接口后
    // 必须继承以下2个方法：
    // public void OnPointerDown(PointerEventData eventData){}
    // public void OnPointerUp(PointerEventData eventData){}

    public MissionBase mission;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    //接收OnPointerDown
    public void OnPointerDown(PointerEventData eventData)
    {
        print("按下！！！！");
        // A press or release with no mission assigned is logged and otherwise ignored.
        if (mission)
        {
            mission.OnPointerDown();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        print("抬起！！！！");
        if (mission)
        {
            mission.OnPointerUp();
        }
    }
}
