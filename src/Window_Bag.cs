using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bag: a slot is made from the BagItem template for each item picked up. One slot at a time
/// is selected; the missions ask IsSelect and spend the selection with UseItem.
/// </summary>
public class Window_Bag : WindowBase
{
    /// <summary>
    /// Slot template, hidden; slots are copies of it under m_Content.
    /// </summary>
    public BagItem m_BagItem;
    public RectTransform m_Content;
    /// <summary>
    /// Blocks touch on the bag while active (MissionBase.setTouchLose).
    /// </summary>
    public GameObject m_TouchMask;

    private List<BagItem> m_Items = new List<BagItem>();
    private BagItem m_SelectItem;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        m_BagItem.gameObject.SetActive(false);
    }

    /// <summary>
    /// Opened when a mission starts: the bag starts empty.
    /// </summary>
    public override void Open()
    {
        base.Open();
        for (int i = 0; i < m_Items.Count; i++)
        {
            if (m_Items[i])
            {
                Destroy(m_Items[i].gameObject);
            }
        }
        m_Items.Clear();
        m_SelectItem = null;
        if (m_TouchMask)
        {
            m_TouchMask.SetActive(false);
        }
    }

    public void GetItem(ItemInfo info, bool playSound = true, bool select = true)
    {
        if (info == null)
        {
            return;
        }
        if (playSound)
        {
            SoundManager.Instance.PlayEffect(SoundName.pickup);
        }
        Transform parent = m_Content ? m_Content : m_BagItem.transform.parent;
        BagItem item = Instantiate(m_BagItem, parent);
        item.name = info.m_ItemName;
        item.Init(this);
        item.Refresh(info);
        m_Items.Add(item);
        if (select && m_SelectItem != item)
        {
            Select(item);
        }
    }

    /// <summary>
    /// A tap on a slot: selects it, or unselects it when it is the selected one. A BagPop item
    /// selected opens the pop of its name under the mission.
    /// </summary>
    public void SelectItem(BagItem item)
    {
        if (item == m_SelectItem)
        {
            item.UnSelect();
            m_SelectItem = null;
            return;
        }
        Select(item);
        if (item.m_Info.m_ItemType == ItemType.BagPop)
        {
            OpenBagPop(item.m_Info.m_ItemName);
        }
    }

    void Select(BagItem item)
    {
        if (m_SelectItem)
        {
            m_SelectItem.UnSelect();
        }
        m_SelectItem = item;
        item.Select();
    }

    void OpenBagPop(string popName)
    {
        MissionBase mission = MissionManager.Instance.m_MissionNow;
        if (!mission)
        {
            return;
        }
        BagPopBase[] pops = mission.GetComponentsInChildren<BagPopBase>(true);
        for (int i = 0; i < pops.Length; i++)
        {
            if (pops[i].gameObject.name == popName)
            {
                MissionManager.Instance.OpenPop(pops[i]);
                return;
            }
        }
    }

    public bool IsSelect(string itemName)
    {
        return m_SelectItem && m_SelectItem.m_Info != null && m_SelectItem.m_Info.m_ItemName == itemName;
    }

    /// <summary>
    /// Spends the selected item: with destroy it leaves the bag, else it stays selected.
    /// </summary>
    public void UseItem(bool destroy = false)
    {
        if (!m_SelectItem || !destroy)
        {
            return;
        }
        m_Items.Remove(m_SelectItem);
        Destroy(m_SelectItem.gameObject);
        m_SelectItem = null;
    }
}
