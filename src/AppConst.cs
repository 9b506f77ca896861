using UnityEngine;

/// <summary>
/// Static advertising and store settings read by the rest of the game.
/// </summary>
public class AppConst : MonoBehaviour
{
    /// <summary>  
    /// 正常广告的CD时间, 单位为秒  
    /// </summary>
    public static readonly int NormalAdCd = 180;
    //测试模式
    public static readonly bool AdTestMode = false;
    /// <summary>
    /// 中国版广告URL
    /// </summary>
    public static readonly string AdUrlCN = "http://api.games-cn.example/littlegame.php?gameid=78";

    /// <summary>
    /// 外国版广告URL
    /// </summary>
    public static readonly string AdUrl = "http://api.games-global.example/littlegame.php?gameid=78";
    /// <summary>  
    /// Unity reward PlaceId  
    /// </summary>  
    public static readonly string UnityRewardPlaceId = "rewardedVideo";

    /// <summary>
    /// 点赞的url
    /// </summary>
    public static readonly string LikeUrl = "https://store.example/developer/0";

    /// <summary>
    /// 更多url
    /// </summary>
    public static string MoreGameUrl = "https://store.example/developer/0";
    /// <summary>  
    /// Unity Ad Id  
    /// </summary> 
    public static readonly string UnityAdId = "YOUR_UNITY_GAME_ID";
    /// <summary>  
    /// Mob Banner Id  
    /// </summary>  
    public static readonly string MobBannerId = "YOUR_ADMOB_BANNER_ID";
    public static readonly string MobRectBannerId = "YOUR_ADMOB_RECT_BANNER_ID";
    /// <summary>  
    /// Mob Inter Id  
    /// </summary>  
    public static readonly string MobInterstitialId = "YOUR_ADMOB_INTERSTITIAL_ID";
    /// <summary>  
    /// Vungle Id  
    /// </summary>  
    public static readonly string VungleId = "YOUR_VUNGLE_APP_ID";

    /// <summary>
    /// Order matters: the default placement comes first, the reward placement second.
    /// </summary>
    public static readonly string[] VungleAdIds = { "YOUR_VUNGLE_DEFAULT_PLACEMENT_ID", "YOUR_VUNGLE_REWARD_PLACEMENT_ID" };
}
