/// <summary>
/// Bundle names used when loading assets; Window_Tips loads its tip sprites from the textures
/// bundle.
/// </summary>
public enum AssetBundleNames
{
    gamedatas,
    textures,
    prefabs,
    sounds,
    others,
}

public enum CursorDirection
{
    Down,
    Up,
    Left,
    Right,
}

/// <summary>
/// Type of WindowBase.m_Depth, each window's public depth setting.
/// </summary>
public enum Depth
{
    Down,
    Mid,
    Top,
}

public enum ItemType
{
    Normal,
    BagPop,
    Tip,
    Combi,
    Split,
}

public enum LocalBannerPosition
{
    Top,
    Center,
    Bottom,
}

public enum LocalBannerType
{
    Banner,
    CubeBanner,
}

/// <summary>
/// Window_Start casts mission indices straight to this enum, so index 0 is Mission1 and index 19 is
/// Mission20; sprite and button arrays indexed by mission follow the same order.
/// </summary>
public enum MissionName
{
    Mission1,
    Mission2,
    Mission3,
    Mission4,
    Mission5,
    Mission6,
    Mission7,
    Mission8,
    Mission9,
    Mission10,
    Mission11,
    Mission12,
    Mission13,
    Mission14,
    Mission15,
    Mission16,
    Mission17,
    Mission18,
    Mission19,
    Mission20,
}

public enum NotificationName
{
    RefreshGlod,
    RefreshLanguage,
}

/// <summary>
/// Has exactly the same members as NotificationName.
/// </summary>
public enum NotificationNameEx
{
    RefreshGlod,
    RefreshLanguage,
}

public enum PlayFrameEndType
{
    None,
    Disable,
    Destroy,
}

public enum PlayFrameType
{
    Forward,
    PingPong,
}

public enum PlayType
{
    Once,
    Loop,
    PingPong,
}

/// <summary>
/// Window_Store reads these values as ints and puts the value at each title's index into the
/// buy-gold text, so there must be at least as many values as product titles.
/// </summary>
public enum ProductName
{
    r21_removead,
}

public enum PropsType
{
    Props,
    Material,
    Whole,
}

public enum SoundName
{
    bgm,
    button,
    pickup,
    scream,
    shoot,
    bomb,
    moo,
    succeed,
    failure,
    policeArrest,
    throwingThings,
    scissorMove,
    hammer,
    kissShake,
    bathing,
    childCry,
    blowing,
    fight,
}

/// <summary>
/// Numeric text IDs in groups: general texts from 100, button labels from 200, tips from 400.
/// Window_Store looks up text with the number turned into a string, for example BtnBuyGold as
/// "204", so these values must match the language data's keys.
/// </summary>
public enum TextID
{
    Language = 100,
    SettingTitle = 101,
    PurchaseSuccess = 102,
    PurchaseFailed = 103,
    TrapedTitle = 104,
    UseGoldContent = 105,
    AdRewardGold = 106,
    AdEnough = 107,
    AdNotReady = 108,
    SkipContent = 109,
    RewardGold = 110,
    GoldNotEnough = 111,
    ConnectionFailedTitle = 112,
    ConnectionFailedContent = 113,
    CongratulationTitle = 114,
    CongratulationContent = 115,
    RestoreSuccess = 116,
    RestoreFailed = 117,
    ApriseContent = 118,
    LanguageTitle = 119,
    SoundTitle = 120,
    StoreTitle = 121,
    DeleteSaveContent = 122,
    TipTitle = 123,
    Build = 124,
    TipText = 125,

    BtnRestorePurchase = 200,
    BtnRemoveAd = 201,
    BtnYes = 202,
    BtnCancel = 203,
    BtnBuyGold = 204,
    BtnFreeGold = 205,
    BtnGetGold = 206,
    BtnWatchAd = 207,
    BtnSkip = 208,
    BtnAppraise = 209,
    BtnRestry = 210,
    BtnBackToStart = 211,
    BtnMoreGame = 212,
    BtnTip = 213,

    TipsParade = 400,
    TipsWhiteLivesMatter = 401,
    TipsSzechuanSauce = 402,
    TipsOccupyWallStreet = 403,
}

public enum WindowName
{
    Window_Start,
    Window_Bag,
    Window_Tips,
    Window_Select,
    Window_Chat,
    Window_CW,
    Window_Common,
    Window_Setting,
    Window_Store,
    Window_Pause,
    Window_Aprise,
    Window_Hint,
    Window_BackUI,
    Window_AdRemove,
}
