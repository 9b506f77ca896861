/*
 * Makes the dragged object pick up the knife image. Once the dragged transform comes within 50
 * units of m_KnifeTrans, the knife follows it. Releasing below y -10 while holding the knife hides
 * this object's Image.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 拖动扫帚
/// </summary>
public class DragBroom : DragBase
{

    public RectTransform m_KnifeTrans;

    /// <summary>
    /// Latches true; nothing here resets it, so the knife keeps following on later drags.
    /// </summary>
    private bool m_GetKnife = false;

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        if (!m_GetKnife)
            if (Vector2.Distance(m_KnifeTrans.anchoredPosition, m_trans.anchoredPosition) < 50)
            {
                m_GetKnife = true;
            }

        if (m_GetKnife)
        {
            m_KnifeTrans.anchoredPosition = m_trans.anchoredPosition;

        }

    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        if (m_trans.anchoredPosition.y < -10 && m_GetKnife)
        {
            GetComponent<Image>().Hide(false);
        }
    }
}
