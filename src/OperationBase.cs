/*
 * Shared fields for scene operations (name, required item, hint text id, consume flag, int state)
 * plus an abstract Init; ChapterOperationDatas wraps an array of them.
 */
using UnityEngine;
public abstract class OperationBase : MonoBehaviour
{
    public string m_OperationName;
    public string m_NeedItemName;
    public string m_FloatingTextId;
    public bool m_ItemDestroy;
    public int m_Value;
    public abstract void Init();
}
[System.Serializable]
public class ChapterOperationDatas { 
public OperationBase[] m_ChapterOperationDatas;
}
