using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Scene item dragged by the finger. Moving reports itemPickMove to the current mission, release
/// reports itemPickDown, and with isPickUpPoint the item then goes back to its stop point.
/// </summary>
public class ItemPickUpBase : MonoBehaviour, IDragHandler, IEndDragHandler
{
    public string itemName;
    /// <summary>
    /// False: the item can no longer be dragged.
    /// </summary>
    public bool isTouch = true;
    /// <summary>
    /// True: released, the item goes back to its stop point.
    /// </summary>
    public bool isPickUpPoint = true;

    private Vector3 m_StopPoint;
    private bool m_HasStopPoint;

    void Start()
    {
        if (!m_HasStopPoint)
        {
            setStopPoint(transform.position);
        }
    }

    /// <summary>
    /// World position the item goes back to when released.
    /// </summary>
    public void setStopPoint(Vector3 point)
    {
        m_StopPoint = point;
        m_HasStopPoint = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!isTouch)
        {
            return;
        }
        if (!m_HasStopPoint)
        {
            setStopPoint(transform.position);
        }
        RectTransform trans = transform as RectTransform;
        Vector3 globalMousePos;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(trans, eventData.position, eventData.pressEventCamera, out globalMousePos))
        {
            trans.position = globalMousePos;
        }
        MissionBase mission = MissionManager.Instance.m_MissionNow;
        if (mission)
        {
            mission.itemPickMove(this);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!isTouch)
        {
            return;
        }
        MissionBase mission = MissionManager.Instance.m_MissionNow;
        if (mission)
        {
            mission.itemPickDown(this);
        }
        // The mission may have placed the item for good (isPickUpPoint false) or moved its stop
        // point while handling the drop.
        if (isPickUpPoint)
        {
            transform.position = m_StopPoint;
        }
    }
}
