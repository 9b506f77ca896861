/*
 * Lets the player drag the fire bomb onto the time bomb. Start records the element's world
 * position. OnDrag moves the element under the pointer. While its local position lies inside a
 * small window, each drag event calls mission2.userFireBombForTimeBomb, so the call can repeat.
 * OnEndDrag snaps the element back to the saved position. Hovering scales it to 1.25 and leaving
 * scales it back to 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MisssionBomb2 : MonoBehaviour,  IDragHandler, IEndDragHandler, IPointerEnterHandler, IPointerExitHandler
{
    //火焰的位置，火焰拖到这
    private Vector3 bombPoint;

    public Mission2 mission2;

    public Image fireBombFire;

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("MisssionBomb2 Start ");
        RectTransform bombTrans = this.gameObject.GetComponent<RectTransform>();
        // Captured only once; OnEndDrag returns here, so if the parent moves later the return
        // point is stale.
        bombPoint=bombTrans.position;//获取到左下角火焰的位置
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 把Vector3转为Vector2
    /// </summary>
    /// <param name="postion"></param>
    /// <returns></returns>
    private Vector2 Vector3ToVector2(Vector3 postion)
    {
        return new Vector2(postion.x, postion.y);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        this.gameObject.SetActive(true);

        RectTransform bombTrans = this.gameObject.GetComponent<RectTransform>();
        // World position, matching how it was saved in Start.
        bombTrans.position = bombPoint;
        setNomalBomb();
    }

    public void OnDrag(PointerEventData data)
    {
        RectTransform bombTrans = this.gameObject.GetComponent<RectTransform>();
        Vector3 globalMousePos;
        // Projects the pointer onto the rect's plane using the camera that began the press; if
        // projection fails, the position stays put but the target check below still runs.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(bombTrans, data.position, data.pressEventCamera, out globalMousePos))
        {
            bombTrans.position = globalMousePos;
        }

        // The bounds are strict: local (80, -70) triggers the call, but (80, -50) or (100, -70)
        // does not.
        if (bombTrans.localPosition.y < -50)
        {
            if (bombTrans.localPosition.y > -100)
            {
                if (bombTrans.localPosition.x > 60)
                {
                    if (bombTrans.localPosition.x < 100)
                    {
                        if (mission2)
                        {
                            mission2.userFireBombForTimeBomb();
                        }

                    }
                }

            }
        }
    }


    private void setBigBomb()
    {
        RectTransform bombTrans = this.gameObject.GetComponent<RectTransform>();
        // Enlarged while the pointer is over it; OnPointerExit and OnEndDrag both reset the scale
        // to 1.
        bombTrans.localScale = new Vector3(1.25f, 1.25f, 1.25f);
    }

    private void setNomalBomb()
    {
        RectTransform bombTrans = this.gameObject.GetComponent<RectTransform>();
        bombTrans.localScale = new Vector3(1f, 1f, 1f);
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        setBigBomb();
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        setNomalBomb();
    }
}
