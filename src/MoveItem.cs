/*
 * MoveInfo describes one tween: a RectTransform, its target anchored position, a start delay and a
 * duration. MoveItem runs all of them on a click, behind the same bag-item check as the other
 * operations, and uses m_Value 1 to mean moved. With m_CanRewind, Init builds one reusable
 * sequence and clicks alternate between playing it forward and backward. Without it, the move
 * happens once and later clicks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
[System.Serializable]
public class MoveInfo
{
    public RectTransform m_Trans;
    public Vector2 m_TargetPos;
    public float m_Delay;
    public float m_Time = 1;
}
public class MoveItem : OperationBase, IPointerClickHandler
{
    public MoveInfo[] m_MoveInfos;
    private Sequence m_Sequence;
    public bool m_CanRewind = false;
    public override void Init()
    {
        if (m_CanRewind)
        {
            // SetAutoKill(false) keeps the sequence alive after it ends so it can be played
            // backwards later, and Pause stops it from starting by itself.
            m_Sequence = DOTween.Sequence().SetAutoKill(false).Pause();
            for (int i = 0; i < m_MoveInfos.Length; i++)
            {
                // Insert places each tween at its own delay, so tweens overlap: delays 0 and 0.5
                // with time 1 give a 1.5 second sequence.
                m_Sequence.Insert(m_MoveInfos[i].m_Delay, m_MoveInfos[i].m_Trans.DOAnchorPos(m_MoveInfos[i].m_TargetPos, m_MoveInfos[i].m_Time));
            }
            if (m_Value == 1)
            {
                // A restored moved state jumps straight to the end without animating.
                m_Sequence.Complete();
            }
        }
        else
        {
            if (m_Value == 1)
            {
                for (int i = 0; i < m_MoveInfos.Length; i++)
                {
                    m_MoveInfos[i].m_Trans.anchoredPosition = m_MoveInfos[i].m_TargetPos;
                }
            }
        }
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
        if (m_Value == 1)
        {
            if (!m_CanRewind)
            {
                return;
            }
            m_Sequence.PlayBackwards();
            m_Value = 0;
        }
        else
        {
            if (m_CanRewind)
            {
                m_Sequence.PlayForward();
            }
            else
            {
                Sequence sequence = DOTween.Sequence();
                for (int i = 0; i < m_MoveInfos.Length; i++)
                {
                    sequence.Insert(m_MoveInfos[i].m_Delay, m_MoveInfos[i].m_Trans.DOAnchorPos(m_MoveInfos[i].m_TargetPos, m_MoveInfos[i].m_Time));
                }
            }
            // m_Value flips when the move starts, not when the tweens finish.
            m_Value = 1;
        }
    }
}
