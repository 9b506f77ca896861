/*
 * Runs an item-gated interaction on click. When m_NeedItemName is set, that bag item must be
 * selected; otherwise the optional hint text is shown and nothing else happens. After the check,
 * each name in m_GetItemName is passed to the bag's GetItem. The image groups are then switched,
 * and the current mission's method named m_OperationName is called through reflection, either at
 * once or after m_DelayStart seconds.
 */
using UnityEngine;
using System.Reflection;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class GetOrSetItem : OperationBase, IPointerClickHandler
{
    public Image[] m_HideImages;
    public Image[] m_RayCastFalseImages;
    public Image[] m_ShowImages;
    public Image[] m_RayCastTrueImages;
    public Image[] m_InVisiableImages;
    public Image[] m_VisiableImages;
    public string[] m_GetItemName;
    public float m_DelayStart;
    public override void Init()
    {
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (!string.IsNullOrEmpty(m_NeedItemName))
        {
            if (bag.IsSelect(m_NeedItemName))
            {
                if (m_ItemDestroy)
                {
                    // This line runs only when m_ItemDestroy is true, so UseItem always receives
                    // true here.
                    bag.UseItem(m_ItemDestroy);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(m_FloatingTextId))
                {
                    UIRoot.Instance.ShowTop(m_FloatingTextId);
                }
                return;
            }
        }

        for (int i = 0; i < m_GetItemName.Length; i++)
        {
            bag.GetItem(GameDataManager.GetItemInfo(m_GetItemName[i]), true, false);
        }
        // With a delay, the mission's "Pre" method runs now and SmoothHandle runs later. For
        // m_OperationName "Open", PreOpen runs immediately and Open runs after m_DelayStart
        // seconds.
        if (m_DelayStart > 0)
        {
            CoroutineManager.Instance.DelayStart(m_DelayStart, SmoothHandle);
            // GetMethod with only a name looks up public methods. A missing method gives null and
            // is skipped, so the mission does not have to define it.
            MethodInfo m = MissionManager.Instance.m_MissionNow.GetType().GetMethod("Pre" + m_OperationName);
            if (m != null)
            {
                m.Invoke(MissionManager.Instance.m_MissionNow, null);
            }
        }
        else
        {
            SmoothHandle();
        }
    }
    /// <summary>
    /// Groups are applied in field order, so an image listed in two groups ends with the later
    /// setting. For example, an image in both raycast arrays ends with raycastTarget false.
    /// </summary>
    public void SmoothHandle()
    {
        for (int i = 0; i < m_HideImages.Length; i++)
        {
            m_HideImages[i].Hide();
        }
        for (int i = 0; i < m_ShowImages.Length; i++)
        {
            m_ShowImages[i].Show();
        }
        for (int i = 0; i < m_VisiableImages.Length; i++)
        {
            m_VisiableImages[i].Visiable();
        }
        for (int i = 0; i < m_InVisiableImages.Length; i++)
        {
            m_InVisiableImages[i].InVisiable();
        }
        for (int i = 0; i < m_RayCastTrueImages.Length; i++)
        {
            m_RayCastTrueImages[i].raycastTarget = true;
        }
        for (int i = 0; i < m_RayCastFalseImages.Length; i++)
        {
            m_RayCastFalseImages[i].raycastTarget = false;
        }
        MethodInfo m = MissionManager.Instance.m_MissionNow.GetType().GetMethod(m_OperationName);
        if (m != null)
        {
            m.Invoke(MissionManager.Instance.m_MissionNow, null);
        }
    }
    /// <summary>
    /// Reaches the same end state using InVisiable and Visiable instead of Hide and Show, and calls
    /// no mission method.
    /// </summary>
    public void Handle()
    {
        for (int i = 0; i < m_HideImages.Length; i++)
        {
            m_HideImages[i].InVisiable();
        }
        for (int i = 0; i < m_ShowImages.Length; i++)
        {
            m_ShowImages[i].Visiable();
        }
        for (int i = 0; i < m_VisiableImages.Length; i++)
        {
            m_VisiableImages[i].Visiable();
        }
        for (int i = 0; i < m_InVisiableImages.Length; i++)
        {
            m_InVisiableImages[i].InVisiable();
        }
        for (int i = 0; i < m_RayCastTrueImages.Length; i++)
        {
            m_RayCastTrueImages[i].raycastTarget = true;
        }
        for (int i = 0; i < m_RayCastFalseImages.Length; i++)
        {
            m_RayCastFalseImages[i].raycastTarget = false;
        }
    }
}
