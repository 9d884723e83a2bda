/*
 * Drives the home screen. Start refreshes the ballz badge, hides the HUD and prepares sprites,
 * then either auto-starts a game after 0.5 s or tries an opening video ad after 0.2 s. A static
 * flag limits the opening ad to once per process. The bottom AdMob banner is shown in its place,
 * or after it closes. StartGame hands control to MainGameController and destroys this panel once
 * the game is in its prepare state.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Firebase.Analytics;
using GoogleMobileAds.Api;

public class HomePanel : MonoBehaviour
{
    /// <summary>
    /// Static, so it counts games started across scene reloads in this process; BonusGenerator
    /// reads it too.
    /// </summary>
    public static int startedGames;
	/// <summary>
	/// Read and then cleared by Start, so each time it is set causes one auto-start.
	/// </summary>
	public static bool autoStart;
    public GameObject tipsPanelPrefab;

    public GameObject startButton;
    public GameObject topButtons;
    public GameObject bottomButtons;

    public GameObject ballzButton;

    [SerializeField]
    Button godmodeButton;
    [SerializeField]
    GodModePanel godModePanel;
    [SerializeField]
    bool openBallz = true;

    public int BallzBadgeNumber
    {
        get { return PlayerSettingRW.GetPlayerIntValue("HomeBallzBadge", 0); }
        // Persists the number and mirrors it on the button's Badge child: shown with the count
        // when positive, hidden for zero or less.
        set
        {
            PlayerSettingRW.SetPlayerValue("HomeBallzBadge", value);
            var badgeTransform = ballzButton.transform.Find("Badge");
            if (value > 0)
            {
                badgeTransform.gameObject.SetActive(true);
                badgeTransform.Find("Text").GetComponent<Text>().text = value.ToString();
            }
            else
            {
                badgeTransform.gameObject.SetActive(false);
            }
        }
    }

    private void Awake()
    {
        // Removes the god-mode button and panel on every Awake.
        godmodeButton.gameObject.SetActive(false);
        Destroy(godModePanel.gameObject);
        Destroy(godmodeButton.gameObject);
    }

    void Start()
    {
        UpdateSkinBadge();

        startButton.SetActive(!autoStart);
        topButtons.SetActive(!autoStart);
        bottomButtons.SetActive(!autoStart);

        var mainGame = MainGameController.Instance;
        mainGame.gameHUD.gameObject.SetActive(false);

        mainGame.PrepareGameSprites();
        if (autoStart)
        {
            this.DelayInvoke(0.5f, StartGame);
        }
        else
        {
            this.DelayInvoke(0.2f, TryShowOpeningAd);
        }

        // Cleared after use, so a later reload shows the normal home screen unless it is set
        // again.
        autoStart = false;
    }

    // 若已显示， 则不显示其他 广告内容
    static bool isOpeningBTAdsShown = false;
    void TryShowOpeningAd()
    {
        if (!isOpeningBTAdsShown)
        {
            var ad = BTAds.Instance.ShowVideoAd("Opening");
            if (ad.IsAdPresented)
            {
                // 隐藏 admob banner
                isOpeningBTAdsShown = true;

                // The banner is hidden while the video plays and restored by OnBTAdsEvent when the
                // ad closes.
                AdManager.Instance.CloseAdmobBanner();
                ad.OnBTAdsEvent += OnBTAdsEvent;
            }
            else
            {
                AdManager.Instance.ShowAdmobBanner(GoogleMobileAds.Api.AdPosition.Bottom);
            }
        }
        else
        {
            AdManager.Instance.ShowAdmobBanner(GoogleMobileAds.Api.AdPosition.Bottom);
        }
    }

    private void OnBTAdsEvent(object sender, BTAdsEventArgs args)
    {
        // Only the close event matters; the handler unsubscribes itself so it runs once per ad.
        if (args.AdsEventType == BTAdsEventArgs.EventType.OnCloseAd)
        {
            ((BTAdsVideoAd)sender).OnBTAdsEvent -= OnBTAdsEvent;
            AdManager.Instance.ShowAdmobBanner(GoogleMobileAds.Api.AdPosition.Bottom);
        }
    }

    private void UpdateSkinBadge()
    {
        var ballSkinsGot = SkinValueTaskFinishedChecker.GetValueTaskFinishedSkins(MainGameController.Instance.skinPanel.BallSkins);
        var stageSkinsGot = SkinValueTaskFinishedChecker.GetValueTaskFinishedSkins(MainGameController.Instance.skinPanel.StageSkins);
        // Counts the ball and stage skins whose value tasks are finished.
        BallzBadgeNumber = ballSkinsGot.Length + stageSkinsGot.Length;

        // The button needs openBallz and either a second launch or a played round; for example,
        // LaunchTimes 1 with 0 rounds hides it.
        if (openBallz &&
            (GameInfo.LaunchTimes > 1 || PlayerWarehouse.TotalGamePlayRounds > 0))
        {
            ballzButton.SetActive(true);
            // On the first launch right after the first round, a zero badge is raised to 1.
            if (BallzBadgeNumber <= 0 && GameInfo.LaunchTimes == 1 && PlayerWarehouse.TotalGamePlayRounds == 1)
            {
                BallzBadgeNumber = 1;
            }
        }
        else
        {
            ballzButton.SetActive(false);
        }
    }

    public void OnClickSkinPanel()
    {
        // The close callback refreshes the badge, since skins can change while the panel is open,
        // and brings the banner back.
        MainGameController.Instance.skinPanel.ShowPanel(()=>{
            UpdateSkinBadge();
            AdManager.Instance.ShowAdmobBanner(GoogleMobileAds.Api.AdPosition.Bottom);
        });
        // Hides the banner while the skin panel is open.
        AdManager.Instance.CloseAdmobBanner();
    }

    public void StartGame()
    {
        // Ignored outside the PrepareThings state.
        if (GameController.Instance.State == GameController.GameState.PrepareThings)
        {
            // startedGames counts per process, while TotalGamePlayRounds is kept in
            // PlayerWarehouse.
            startedGames++;
            this.enabled = false;
            Destroy(this.gameObject);

            PlayerWarehouse.TotalGamePlayRounds++;
            if (startedGames == 1 && GameInfo.LaunchTimes == 1)
            {
                MainGameController.Instance.Play();
            }
            else
            {
                MainGameController.Instance.Play();
            }
        }
    }
}
