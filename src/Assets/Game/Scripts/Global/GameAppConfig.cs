using I2.Loc;

#pragma warning disable CS0169
public class GameAppConfig
{
    #region 分享和内购配置

    /// <summary>
    /// 这里就是AppStore分配的AppId， 如果上架需要填写这个参数
    /// </summary>
    public const string iOSAppId = "YOUR_IOS_APP_ID";

    /// <summary>
    /// 应用的相对应用市场的包名
    /// </summary>
    public const string androidPackageName = "com.example.game.skyjump";

    /// <summary>
    /// Rebuilt on every read from iOSAppId, so it follows that constant.
    /// </summary>
    public static string iOSLink { get { return "https://itunes.apple.com/app/id" + iOSAppId; } }
    public static string GooglePlayLink { get { return "market://details?id=" + androidPackageName; } }
    /// <summary>
    /// 应用名，用于生成分享出去的标题
    /// </summary>
    public static object LocalizedAppName
    {
        // Looked up on each read, so the current language applies.
        get { return I2LocalizationStringExtension.GetLocalizedString("AppName"); }
    }
    /// <summary>
    /// 应用标签，一般是@应用小编的账户，用于生成分享出去的标题
    /// </summary>
    public static object ShareTag
    {
        get { return I2LocalizationStringExtension.GetLocalizedString("ShareTag"); }
    }

    /// <summary>
    /// 默认需要分享的文本
    /// </summary>
    public static string shareText
    {
        // ShareTextFormat placeholders are {0} iOS link, {1} Play link and {2} tag. Translations
        // must keep these indices.
        get { return string.Format(I2LocalizationStringExtension.GetLocalizedString("ShareTextFormat"), iOSLink, GooglePlayLink, ShareTag); }
    }

    /// <summary>
    /// 需要分享的带有积分的文本
    /// </summary>
    public static string GetShareScoreText(int score)
    {
        // Here the tag moves to {3} and {2} is the score. Translations of ShareScoreTextFormat
        // must follow this order, not that of shareText.
        return string.Format(I2LocalizationStringExtension.GetLocalizedString("ShareScoreTextFormat"), iOSLink, GooglePlayLink, score, ShareTag);
    }

    /// <summary>
    /// 请求参加评分的对话框的消息
    /// </summary>
    public static string RateAlertMessage
    {
        get { return I2LocalizationStringExtension.GetLocalizedString("RateAskTapTapMarketTips"); }
    }

    /// <summary>
    /// 提交到 DreamloSocial 的最高分排行榜ID
    /// </summary>
    public static string DreamloLeaderboardIdTopScore = "YOUR_DREAMLO_TOP_SCORE_LEADERBOARD_ID";

    /// <summary>
    /// 提交到 DreamloSocial 的连击排行榜ID
    /// </summary>
    public static string DreamloLeaderboardIdCombo = "YOUR_DREAMLO_COMBO_LEADERBOARD_ID";

    /// <summary>
    /// 用于校验是否提交到了 GooglePlay 的排行榜ID， 在开发者平台可以看到
    /// </summary>
    public static string LeaderboardIdTopScore = "YOUR_TOP_SCORE_LEADERBOARD_ID";

    /// <summary>
    /// 用于校验是否提交到了 Google 的排行榜ID， 在开发者平台可以看到
    /// </summary>
    public static string LeaderboardIdCombo = "YOUR_COMBO_LEADERBOARD_ID";

    /// <summary>
    /// BTAds的配置文件的URL地址，一般BTAds中都会给出地址
    /// </summary>
    public static string BTAdsConfigUrl = "https://ads-config.example/AdsAssets/master/AdsConfigSkyJump_01.json";

    /// <summary>
    /// BTAds的配置文件的版本号， 只有这个版本号比本地大的时候才会下载配置文件去更新本地的配置。
    /// 重要，这个后期不会远程获取。
    /// 改配置文件的时候就返回到工程中把此数字加 1.
    /// </summary>
    public static int BTAdsConfigVersion = 1;
    /// <summary>
    /// 商品表中去广告服务的IAP ID配置, 设置了正确之后在买完去广告的IAP之后才会有生效的结果
    /// </summary>
    public static string NoAdInAppProductId = "com.example.game.skyjump.iap.no_ad";
    #endregion
}
