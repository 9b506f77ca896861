using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts of the language table gamedatas/Language.txt: a line a key, "key TAB text of language 0
/// TAB text of language 1 ..."; "\n" in a text is a line break.
/// </summary>
public class LanguageManager : MonoBehaviour
{
    public static LanguageManager Instance;

    private Dictionary<string, string[]> m_Texts;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The text of key in the current language (English where that language has none); an unknown
    /// key gives the key itself.
    /// </summary>
    public string GetText(string key)
    {
        if (m_Texts == null)
        {
            LoadTexts();
        }
        string[] tTexts;
        if (key == null || !m_Texts.TryGetValue(key, out tTexts))
        {
            return key;
        }
        int tLanguage = GameDataManager.Language;
        if (tLanguage >= 0 && tLanguage < tTexts.Length && tTexts[tLanguage].Length > 0)
        {
            return tTexts[tLanguage];
        }
        return tTexts[0];
    }

    void LoadTexts()
    {
        m_Texts = new Dictionary<string, string[]>();
        TextAsset tAsset = AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, "Language");
        foreach (string tLine in tAsset.text.Split('\n'))
        {
            string tRow = tLine.TrimEnd('\r');
            if (tRow.Trim().Length == 0 || tRow.StartsWith("#"))
            {
                continue;
            }
            string[] tCols = tRow.Split('\t');
            string[] tTexts = new string[tCols.Length - 1];
            for (int i = 1; i < tCols.Length; i++)
            {
                tTexts[i - 1] = tCols[i].Replace("\\n", "\n");
            }
            if (tTexts.Length > 0)
            {
                m_Texts[tCols[0].Trim()] = tTexts;
            }
        }
    }
}
