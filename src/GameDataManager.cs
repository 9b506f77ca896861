using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Saved game data, kept in PlayerPrefs, and the item table from gamedatas/Items.txt.
/// </summary>
public static class GameDataManager
{
    const string LastMissionKey = "LastMission";
    const string LanguageKey = "Language";
    const string OpenSoundKey = "IsOpenSound";
    const string BuyAdKey = "IsBuyAd";
    const string GetTipKey = "IsGetTip";
    const string AppriseKey = "IsApprise";
    /// <summary>
    /// The done operations, one string of "MissionN.operationName" entries split by '|'.
    /// </summary>
    const string OperationKey = "OperationData";

    private static Dictionary<string, ItemType> m_ItemTypes;

    /// <summary>
    /// The highest open mission index, -1 when none is saved (only mission 1 open).
    /// </summary>
    public static int LastMission
    {
        get { return PlayerPrefs.GetInt(LastMissionKey, -1); }
        set { PlayerPrefs.SetInt(LastMissionKey, value); }
    }

    /// <summary>
    /// The language column of the language table, 0 = English.
    /// </summary>
    public static int Language
    {
        get { return PlayerPrefs.GetInt(LanguageKey, 0); }
        set { PlayerPrefs.SetInt(LanguageKey, value); }
    }

    public static bool IsOpenSound
    {
        get { return PlayerPrefs.GetInt(OpenSoundKey, 1) == 1; }
        set { PlayerPrefs.SetInt(OpenSoundKey, value ? 1 : 0); }
    }

    public static bool IsBuyAd
    {
        get { return PlayerPrefs.GetInt(BuyAdKey, 0) == 1; }
        set { PlayerPrefs.SetInt(BuyAdKey, value ? 1 : 0); }
    }

    public static bool IsGetTip
    {
        get { return PlayerPrefs.GetInt(GetTipKey, 0) == 1; }
        set { PlayerPrefs.SetInt(GetTipKey, value ? 1 : 0); }
    }

    public static bool IsApprise
    {
        get { return PlayerPrefs.GetInt(AppriseKey, 0) == 1; }
        set { PlayerPrefs.SetInt(AppriseKey, value ? 1 : 0); }
    }

    /// <summary>
    /// The item of that name with its type from the item table (Normal when it is not listed) and
    /// its sprite from the textures bundle.
    /// </summary>
    public static ItemInfo GetItemInfo(string name)
    {
        if (m_ItemTypes == null)
        {
            LoadItems();
        }
        ItemType tType;
        if (!m_ItemTypes.TryGetValue(name, out tType))
        {
            Debug.Log("GetItemInfo: no item " + name + " in Items.txt");
            tType = ItemType.Normal;
        }
        Sprite tSprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, name);
        return new ItemInfo(name, tSprite, tType);
    }

    /// <summary>
    /// Items.txt: a line an item, "name TAB ItemType"; empty lines and lines starting with # are skipped.
    /// </summary>
    static void LoadItems()
    {
        m_ItemTypes = new Dictionary<string, ItemType>();
        TextAsset tAsset = AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, "Items");
        foreach (string tLine in tAsset.text.Split('\n'))
        {
            string tRow = tLine.Trim();
            if (tRow.Length == 0 || tRow.StartsWith("#"))
            {
                continue;
            }
            string[] tCols = tRow.Split('\t');
            ItemType tType = ItemType.Normal;
            if (tCols.Length > 1)
            {
                tType = (ItemType)System.Enum.Parse(typeof(ItemType), tCols[1].Trim());
            }
            m_ItemTypes[tCols[0].Trim()] = tType;
        }
    }

    static string OperationEntry(string operationName)
    {
        MissionBase tMission = MissionManager.Instance.m_MissionNow;
        return (tMission != null ? tMission.m_MissionName.ToString() : string.Empty) + "." + operationName;
    }

    /// <summary>
    /// Marks that operation of the current mission done; it comes back done when the mission starts again.
    /// </summary>
    public static void SaveOperationData(string operationName)
    {
        if (GetOperationData(operationName) == 1)
        {
            return;
        }
        string tData = PlayerPrefs.GetString(OperationKey, string.Empty);
        PlayerPrefs.SetString(OperationKey, tData + OperationEntry(operationName) + "|");
    }

    /// <summary>
    /// 1 when that operation of the current mission is saved done, else 0.
    /// </summary>
    public static int GetOperationData(string operationName)
    {
        string tData = PlayerPrefs.GetString(OperationKey, string.Empty);
        return ("|" + tData).Contains("|" + OperationEntry(operationName) + "|") ? 1 : 0;
    }

    /// <summary>
    /// Forgets every saved operation of every mission.
    /// </summary>
    public static void ClearOperationData()
    {
        PlayerPrefs.SetString(OperationKey, string.Empty);
    }
}
