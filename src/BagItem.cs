/*
 * Shows one slot of the bag window. Init stores the owning Window_Bag and caches the icon's
 * RectTransform and Outline, so it must run before Select or UnSelect. Refresh binds an ItemInfo,
 * shows its sprite and reactivates the slot, and a click passes the slot to the bag's SelectItem.
 * Select and UnSelect toggle the outline and switch the icon scale between 1.25 and 1; Select also
 * shows the item name at the top.
 */
using UnityEngine;
using UnityEngine.UI;
public class BagItem : MonoBehaviour
{
    public RectTransform m_IconTrans { get; private set; }
    public Image m_Trigger;
    public Image m_Icon;
    private Outline m_OutLine;
    public ItemInfo m_Info { get; private set; }
    public Window_Bag m_Bag { get; private set; }

    public void Init(Window_Bag bag)
    {
        m_Bag = bag;
        m_IconTrans = m_Icon.rectTransform;
        m_OutLine = m_Icon.GetComponent<Outline>();
    }

    public void Refresh(ItemInfo info)
    {
        m_Info = info;
        m_Icon.sprite = info.m_Sprite;
        m_Trigger.raycastTarget = true;
        if (!this.gameObject.activeInHierarchy)
        {
            this.gameObject.SetActive(true);
        }
    }

    public void Clear()
    {
        // Destroys the Image components rather than the slot GameObject; with m_Info null,
        // Btn_ItemClick still plays the sound but returns before selecting.
        GameObject.Destroy(m_Icon);
        GameObject.Destroy(m_Trigger);
        m_Info = null;
    }

    public void UnSelect()
    {
        m_OutLine.enabled = false;
        m_IconTrans.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }

    public void Select()
    {
        m_OutLine.enabled = true;
        m_IconTrans.localScale = new Vector3(1.25f, 1.25f, 1.25f);
		UIRoot.Instance.ShowTop(m_Info.m_ItemName);
    }

    /// <summary>
    /// 绑定此按钮的OnClickEvent事件, 在unity Editor内写入此方法
    /// 道具点击事件函数
    /// </summary>
    public void Btn_ItemClick()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        if (m_Info == null)
        {
            return;
        }
        m_Bag.SelectItem(this);
    }
}
