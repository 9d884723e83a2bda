/*
 * Fills in the BTGameDelegate launch stages. It does first-launch setup, then configures the
 * video-ad provider, rating and Google Play sign-in before launch. After launch it makes
 * background music mute while interstitial ads are on screen.
 */
using UnityEngine;

public class GameAppDelegate : BTGameDelegate
{
    /// <summary>
    /// 首次启动被调用
    /// </summary>
    protected override void OnFirstLaunch()
    {

        new WWW("www.google.com");
        
        // Runs only on the first launch: half a second later, the music toggle and the sound
        // toggle are each flipped once.
        this.DelayInvoke(0.5f, () => { AudioManager.ToggleMusic(); AudioManager.ToogleSound(); });
        
        AnalyticsHelper.LogEvent("FirstLaunch");

    }

    /// <summary>
    /// 在游戏第一次准备加载时被调用
    /// </summary>
    protected override void OnGameWillLaunch()
    {
        ConfigureBTAds();

        RateShareHelper.iOSAppId = GameAppConfig.iOSAppId;
    
        Debug.Log(string.Format("Screen:{0}x{1}", Screen.width, Screen.height));

        SocialPlatformGamePlayExtension.ActivateGoogleGamePlay(SocialPlatformCenter.Instance);
        SocialPlatformCenter.SignIn();
    }

    /// <summary>
    /// 游戏加载后的初始化
    /// </summary>
    protected override void OnGameDidLaunched()
    {
        // True when LaunchTimes is a multiple of 6, for example 6 or 12 but not 7.
        if(GameInfo.LaunchTimes % 6 == 0)
        {
            // 每6次运行显示一次评分界面
            RateShareHelper.TryShowRateAlert(GameAppConfig.RateAlertMessage);
        }

        // Muting on show is paired with unmuting on close, so the music comes back after each
        // interstitial.
        AdManager.Instance.GetInsertTypeAdHub().onInsertTypeAdShown += delegate (InsertTypeAdHub sender, object adSender)
        {
            AudioManager.MuteBGM();           
        };

        AdManager.Instance.GetInsertTypeAdHub().onInsertTypeAdClosed += delegate (InsertTypeAdHub sender, object adSender)
        {                        
            AudioManager.UnmuteBGM();
        };
    }
  
    void ConfigureBTAds()
    {
        // 设置BTAds
        BTAds.Instance.VideoAdsProvider = new BTAdsGithubVideoAdClient(GameAppConfig.BTAdsConfigUrl, GameAppConfig.BTAdsConfigVersion);

        // 设置BTAds使用到的视频服务的事件回调
        BTAds.Instance.VideoAdsProvider.OnBTAdsEvent += OnBTAdsEvent;
    }

    /// <summary>
    /// BTAds视频服务的事件回调
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    void OnBTAdsEvent(object sender, BTAdsEventArgs args)
    {
        // Placement can be null. In that case only "BTAds_" plus the event type is logged, with no
        // Placement parameter.
        if (args.Placement != null)
        {
            // 记录BTAds回调事件
            AnalyticsHelper.LogEvent("BTAds_" + args.AdsEventType, "Placement", args.Placement.PlacementId);            
        }
        else
        {

            AnalyticsHelper.LogEvent("BTAds_" + args.AdsEventType);
        }
    }
    
}
