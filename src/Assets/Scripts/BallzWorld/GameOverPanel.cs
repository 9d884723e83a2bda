/*
 * Runs the game-over screen. ShowPanel fills in the scores, sets the reward marks and tries an ad
 * after 0.2 s; the buttons then open leaderboards, share, rate, or reload the scene. The share
 * reward depends on a persisted flag: ShowPanel sets it on a new record and OnShareCompleted
 * clears it. The rate reward is paid two seconds after the click, but only while its mark is
 * showing. Both rewards go through ShowGotStarRewards, which adds stars to PlayerMoney and pulses
 * the money label.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOverPanel : MonoBehaviour
{
    public Button rankButton;
    public Button replayButton;
    public Button shareButton;
    public Button rateButton;

    public GameObject newRecordLabel;
    public Text scoreText;
    public Text topScoreText;
    public GameObject moneyLabel;

    public GameObject shareRewardMark;
    public GameObject rateRewardMark;

    /// <summary>
    /// Copied into the persisted new-record flag by ShowPanel and also gates the rate mark, so
    /// false turns off both star rewards.
    /// </summary>
    public bool enabledReward = false;

    public int rateShareRewardStars = 100;

    /// <summary>
    /// Stored through PlayerSettingRW, so an unclaimed share reward stays available on later game
    /// overs until a share succeeds.
    /// </summary>
    public bool IsNewRecordRewardAvailable
    {
        get { return PlayerSettingRW.GetPlayerBoolValue("IsNewRecordRewardAvailable", false); }
        set { PlayerSettingRW.SetPlayerValue("IsNewRecordRewardAvailable", value); }
    }

    /// <summary>
    /// Static, so it spans scene reloads; it starts at the first use of the type and is reset
    /// whenever TryShowAd gets an ad on screen.
    /// </summary>
    static DateTime adTime = DateTime.Now;

    private void TryShowAd()
    {
        bool isNormalInsertAdShown = false;

        // Video ads are tried only when the count from GetTryShowInsertAdTimes is even.
        bool isNormalAdFirst = AdManagerExtensionNormalInsertAds.GetTryShowInsertAdTimes(AdManager.Instance) % 2 == 0;

        // More than five minutes since the last shown ad picks the (4, 2) arguments, otherwise (8,
        // 4).
        if (DateTime.Now - adTime > TimeSpan.FromMinutes(5))
        {
            isNormalInsertAdShown = AdManager.Instance.ShowNormalInsertAd(4, 2);
        }
        else
        {
            isNormalInsertAdShown = AdManager.Instance.ShowNormalInsertAd(8, 4);
        }

        // The || short-circuits: the video ad is requested only if no insert ad was shown and the
        // count is even.
        if (isNormalInsertAdShown || (isNormalAdFirst && BTAds.Instance.ShowVideoAd("GameOver").IsAdPresented))
        {
            this.enabled = false;
            adTime = DateTime.Now;
        }
    }

    public void ShowPanel(bool newRecord)
    {
        if (newRecord)
        {
            // Only a new record writes the flag, and it takes enabledReward's value; without a new
            // record the stored value is kept.
            IsNewRecordRewardAvailable = enabledReward;
        }

        rateRewardMark.SetActive(!RateShareHelper.Rated && enabledReward);
        shareRewardMark.SetActive(IsNewRecordRewardAvailable);

        var mainGame = MainGameController.Instance;
        mainGame.gameHUD.gameObject.SetActive(false);
        scoreText.text = mainGame.gameHUD.Score.ToString();
        topScoreText.text = PlayerWarehouse.BestScoreRecord.ToString();
        newRecordLabel.gameObject.SetActive(newRecord);
        gameObject.SetActive(true);

        this.DelayInvoke(0.2f, TryShowAd);
    }

    public void OnClickRank()
    {
        DreamloSocialPlatform.Instance.ShowLeaderboardUI(GameAppConfig.DreamloLeaderboardIdTopScore);
    }

    public void OnClickScore()
    {
        DreamloSocialPlatform.Instance.ShowLeaderboardUI(GameAppConfig.DreamloLeaderboardIdCombo);
    }

    public void OnClickShare()
    {
        // The mark works as the claim token: hiding it and subscribing only here means a share can
        // earn the reward once per panel.
        if (shareRewardMark.activeSelf)
        {
            shareRewardMark.SetActive(false);
            // Static event; OnShareCompleted and OnDestroy both unsubscribe, so the handler does
            // not outlive the share or the panel.
            RateShareHelper.onShareCompleted += OnShareCompleted;
        }
        RateShareHelper.ShareScreenshot(GameAppConfig.GetShareScoreText(PlayerWarehouse.BestScoreRecord));
    }

    public void OnClickReplay()
    {
        // A new screenshot is taken when a record was set or no default share image exists yet;
        // the buttons are hidden first, and the reload waits one second after the texture is
        // stored.
        if (newRecordLabel.activeSelf || !RateShareHelper.IsDefaultShareImageExists)
        {
            rateButton.gameObject.SetActive(false);
            replayButton.gameObject.SetActive(false);
            shareButton.gameObject.SetActive(false);

            Action<Texture2D> action = tex =>
            {
                RateShareHelper.SetDefaultShareTexture(tex);
                this.DelayInvoke(1, ReloadScene);
            };

			StartCoroutine (ImageUtil.CreateScreenshotTexture2D (action));
        }
        else
        {
            ReloadScene();
        }
    }

	private void ReloadScene(){
		AudioManager.StopBGM();
		// Reloads the scene this panel belongs to, by its name.
		SceneManager.LoadScene(gameObject.scene.name);
	}

    public void OnClickRate()
    {
        // Hiding the mark and scheduling the stars makes this a one-time payout; the rate page
        // opens either way.
        if (rateRewardMark.activeSelf)
        {
            rateRewardMark.SetActive(false);
            this.DelayInvoke(2, () =>
            {
                ShowGotStarRewards("RateUsRewards".GetLocalizedString(), rateShareRewardStars);
            });
        }
        RateShareHelper.OpenRatePage();
    }

    void OnDestroy()
    {
        RateShareHelper.onShareCompleted -= OnShareCompleted;
    }

    private void OnShareCompleted(bool suc, object args)
    {
        // Unsubscribes before checking the result, so a failed share also ends this claim; the
        // persisted flag then stays true and the mark returns at the next ShowPanel.
        RateShareHelper.onShareCompleted -= OnShareCompleted;
        if (suc)
        {
            ShowGotStarRewards("ShareAppRewards".GetLocalizedString(), rateShareRewardStars);
            IsNewRecordRewardAvailable = false;
        }
    }

    private void ShowGotStarRewards(string title, int stars)
    {
        PlayerWarehouse.PlayerMoney += stars;
        // Scales the label to 1.5 over 0.3 s, then plays its AudioSource and scales back to 1 over
        // another 0.3 s.
        moneyLabel.transform.DOScale(Vector3.one * 1.5f, 0.3f).onComplete = delegate
        {
            AudioManager.PlayEffect(moneyLabel.GetComponent<AudioSource>());
            moneyLabel.transform.DOScale(Vector3.one, 0.3f);
        };
    }
}
