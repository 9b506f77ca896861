using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Base for a UI element dragged by the finger: it follows the pointer while dragged.
/// </summary>
public class DragBase : MonoBehaviour, IDragHandler, IEndDragHandler
{
    protected RectTransform m_trans;

    protected virtual void Awake()
    {
        m_trans = transform as RectTransform;
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
        Vector3 globalMousePos;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_trans, eventData.position, eventData.pressEventCamera, out globalMousePos))
        {
            m_trans.position = globalMousePos;
        }
    }

    public virtual void OnEndDrag(PointerEventData eventData)
    {
    }
}
