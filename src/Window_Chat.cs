using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a story paragraph of the language table.
/// </summary>
public class Window_Chat : WindowBase
{
    /// <summary>
    /// PlayerPrefs key of the saved place: the id of the last paragraph started with isSave.
    /// </summary>
    public const string SaveParagraphKey = "ChatParagraphId";

    public Text m_ChatText;

    /// <summary>
    /// Opens the chat window on that paragraph; with isSave the paragraph is kept as the saved place.
    /// </summary>
    public static void ChargeStartChat(string paragraphId, bool isSave)
    {
        if (isSave)
        {
            PlayerPrefs.SetString(SaveParagraphKey, paragraphId);
        }

        Window_Chat tWindow = WindowManager.Instance.OpenWindow<Window_Chat>(WindowName.Window_Chat);
        tWindow.m_ChatText.text = LanguageManager.Instance.GetText(paragraphId);
    }
}
