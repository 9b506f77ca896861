/*
 * Starts a chat when this UI element is clicked, handing the configured paragraph id and save flag
 * to Window_Chat.ChargeStartChat.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class ComponentChargeChat : MonoBehaviour,IPointerClickHandler
{
    /// <summary>
    /// 段落ID
    /// </summary>
    public string m_ParagraphId;
    /// <summary>
    /// 是否保存位置
    /// </summary>
    public bool m_IsSave = true;
    public void OnPointerClick(PointerEventData eventData)
    {
        Window_Chat.ChargeStartChat(m_ParagraphId, m_IsSave);
    }
}
