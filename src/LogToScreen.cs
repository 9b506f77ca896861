/*
 * Stores each log message received while enabled in a list capped at m_MaxLines, and Update
 * rebuilds a hidden Text child from those lines only when they changed or the window was just
 * shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the last log lines and, while m_DrawWindow is on, shows them in a text on screen.
/// </summary>
public class LogToScreen : MonoBehaviour
{
    public bool m_DrawWindow;
    public int m_MaxLines = 50;
    public Text m_LogText;

    private List<string> m_Lines = new List<string>();
    private bool m_Changed;

    void Awake()
    {
        GameObject tGo = new GameObject("LogText");
        tGo.transform.SetParent(transform);
        m_LogText = tGo.AddComponent<Text>();
        tGo.SetActive(false);
    }

    void OnEnable()
    {
        Application.logMessageReceived += HandleLog;
    }

    void OnDisable()
    {
        Application.logMessageReceived -= HandleLog;
    }

    void HandleLog(string condition, string stackTrace, LogType type)
    {
        // Plain logs keep their text; other types are prefixed, e.g. "Warning: low disk".
        m_Lines.Add(type == LogType.Log ? condition : type + ": " + condition);
        if (m_Lines.Count > m_MaxLines)
        {
            // Drops the oldest line, so the list never exceeds m_MaxLines.
            m_Lines.RemoveAt(0);
        }
        m_Changed = true;
    }

    void Update()
    {
        if (m_LogText.gameObject.activeSelf != m_DrawWindow)
        {
            m_LogText.gameObject.SetActive(m_DrawWindow);
            // Forces a rebuild on show, since lines logged while hidden were only stored.
            m_Changed = true;
        }
        if (m_DrawWindow && m_Changed)
        {
            m_LogText.text = string.Join("\n", m_Lines.ToArray());
            m_Changed = false;
        }
    }
}
