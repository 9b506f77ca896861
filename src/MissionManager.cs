using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the running mission and the stack of its open pops.
/// </summary>
public class MissionManager : MonoBehaviour
{
    public static MissionManager Instance;

    public MissionBase m_MissionNow;

    private List<PopBase> m_Pops = new List<PopBase>();

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Opens the pop and puts it on top of the open ones.
    /// </summary>
    public void OpenPop(PopBase pop)
    {
        m_Pops.Remove(pop);
        m_Pops.Add(pop);
        pop.Open();
    }

    /// <summary>
    /// Closes the pop on top.
    /// </summary>
    public void ClosePop()
    {
        while (m_Pops.Count > 0)
        {
            PopBase tPop = m_Pops[m_Pops.Count - 1];
            m_Pops.RemoveAt(m_Pops.Count - 1);
            // A pop of a mission already gone is only dropped.
            if (tPop != null)
            {
                tPop.Close();
                return;
            }
        }
    }

    public void CloseAllPop()
    {
        while (m_Pops.Count > 0)
        {
            ClosePop();
        }
    }

    /// <summary>
    /// Wipes the saved operations of every mission.
    /// </summary>
    public void ClearAll()
    {
        GameDataManager.ClearOperationData();
    }
}
