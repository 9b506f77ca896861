/*
 * Switches groups of images between two states and reports each switch to the current mission.
 * SmoothHandle applies the forward state and calls the mission method named m_OperationName plus
 * "1". SmoothFlip gives every group the opposite call and calls the method ending in "0". Handle
 * sets the forward state with InVisiable and Visiable and calls nothing. Init only caches the bag
 * window, and a click here triggers none of them.
 */
using UnityEngine;
using System.Reflection;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class GetSetItem : OperationBase, IPointerClickHandler
{
    public Image[] m_HideImages;
    public Image[] m_RayCastFalseImages;
    public Image[] m_ShowImages;
    public Image[] m_RayCastTrueImages;
    public Image[] m_InVisiableImages;
    public Image[] m_VisiableImages;
    public string m_ItemName;
    private Window_Bag m_Bag;
    public override void Init()
    {
        m_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
    }
    public void OnPointerClick(PointerEventData eventData)
    {
    }
    /// <summary>
    /// Later groups override earlier ones for an image listed twice, so the raycast-false group
    /// wins over raycast-true.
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
        // For m_OperationName "Door", this looks up Door1 on the current mission; if no public
        // method has that name, nothing is called.
        MethodInfo m = MissionManager.Instance.m_MissionNow.GetType().GetMethod(m_OperationName + "1");
        if (m != null)
        {
            m.Invoke(MissionManager.Instance.m_MissionNow, null);
        }
    }
    /// <summary>
    /// Each group gets the opposite of its SmoothHandle call. This undoes SmoothHandle only when
    /// the images started in the state SmoothFlip produces.
    /// </summary>
    public void SmoothFlip()
    {

        for (int i = 0; i < m_HideImages.Length; i++)
        {
            m_HideImages[i].Show();
        }
        for (int i = 0; i < m_ShowImages.Length; i++)
        {
            m_ShowImages[i].Hide();
        }
        for (int i = 0; i < m_VisiableImages.Length; i++)
        {
            m_VisiableImages[i].InVisiable();
        }
        for (int i = 0; i < m_InVisiableImages.Length; i++)
        {
            m_InVisiableImages[i].Visiable();
        }
        for (int i = 0; i < m_RayCastTrueImages.Length; i++)
        {
            m_RayCastTrueImages[i].raycastTarget = false;
        }
        for (int i = 0; i < m_RayCastFalseImages.Length; i++)
        {
            m_RayCastFalseImages[i].raycastTarget = true;
        }
        // For "Door" this calls Door0, so the mission can tell the two directions apart.
        MethodInfo m = MissionManager.Instance.m_MissionNow.GetType().GetMethod(m_OperationName + "0");
        if (m != null)
        {
            m.Invoke(MissionManager.Instance.m_MissionNow, null);
        }
    }
    /// <summary>
    /// Sets the forward state without Hide or Show and without any mission callback.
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
