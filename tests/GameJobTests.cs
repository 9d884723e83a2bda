/*
 * Plays the game through one test per job, each starting from the fresh install that GameTest
 * builds. A test advances frames, sends messages to objects found by name, then reads the
 * singletons, the values saved in PlayerWarehouse, the captured console log and Host.Screen's
 * text. Ads, leaderboards, sharing and analytics are checked only through the lines their classes
 * write to the log. The base constructor has already launched once, so calling Launch inside a
 * test acts as a later run over the same saved data, while the log keeps growing across launches.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job of the game, numbered as in the list of jobs.
public class GameJobTests : GameTest
{
    [Fact]
    public void Job01_LaunchCountsRunsAndShowsTheRateAlertEverySixth()
    {
        // Forty frames is the settle time these tests use before the home screen is ready; the
        // first launch must count 1, log FirstLaunch and leave sound on.
        Frames(40);
        Assert.Equal(1, GameInfo.LaunchTimes);
        Assert.Contains("Analytics event: FirstLaunch", log.ToString());
        Assert.True(AudioManager.IsSoundOn);
        Assert.DoesNotContain("Rate alert", log.ToString());
        // Five relaunches bring the count from 1 to 6, and only after the sixth is the rate alert
        // expected.
        for (int i = 2; i <= 6; i++)
        {
            Launch();
            Frames(1);
        }
        Assert.Equal(6, GameInfo.LaunchTimes);
        // Splitting the whole log on the event name and dropping the first piece leaves one piece
        // per occurrence, so Single proves FirstLaunch was logged once across all six launches.
        Assert.Single(log.ToString().Split("FirstLaunch").Skip(1));
        Assert.Contains("Rate alert: " + GameAppConfig.RateAlertMessage, log.ToString());
    }

    [Fact]
    public void Job02_HomeSpawnsTheBallAndBadgesTheSkinsThatTheMoneyCovers()
    {
        // At 30 frames no ball exists yet and at 40 the default one does, which is why StartRound
        // waits 40 frames.
        Frames(30);
        Assert.Null(GameController.Instance.player);
        Frames(10);
        Assert.Equal("DefaultBall(Clone)", Ball.name);
        Assert.Contains("video ad asked for Opening, no fill", log.ToString());
        Assert.True(AdManager.Instance.IsBannerShown);
        Assert.False(Main.homePanel.ballzButton.activeSelf);

        // Money is saved before a relaunch so the home panel reads 50 as it starts; with 0 the
        // badge button was hidden, with 50 it shows and the panel text reads 1.
        PlayerWarehouse.PlayerMoney = 50;
        Launch();
        Frames(1);
        Assert.True(Main.homePanel.ballzButton.activeSelf);
        Assert.Contains("HomePanel: Text=1", Host.Screen());
    }

    [Fact]
    public void Job03_StartingARoundDropsTheBallOnTheRoadAndShowsTheHud()
    {
        Frames(40);
        // StartGame switches to PrepareThings at once, without a frame passing, and 40 frames
        // later the round is in Gaming with the HUD first on screen.
        Send("HomePanel", "StartGame");
        Assert.Equal(GameController.GameState.PrepareThings, GameController.Instance.State);
        Frames(40);
        Assert.Equal(GameController.GameState.Gaming, GameController.Instance.State);
        Assert.StartsWith("GameHUD: Score=", Host.Screen());
        Assert.Equal(1, PlayerWarehouse.TotalGamePlayRounds);
    }

    [Fact]
    public void Job04_EachLandingScores()
    {
        StartRound();
        var score = Main.gameHUD.Score;
        // The score must rise by at least 3 over 120 frames of play.
        Frames(120);
        Assert.True(Main.gameHUD.Score >= score + 3);
        Assert.Contains("GameHUD: Score=" + Main.gameHUD.Score, Host.Screen());
    }

    [Fact]
    public void Job05_KeysTouchesAndSwitchModeSteerTheBall()
    {
        StartRound();
        // Ten frames of A must move the ball left of -0.1; twenty frames of D must undo that and
        // end right of 0.1.
        Hold(KeyCode.A, 10);
        Assert.True(Ball.position.x < -0.1f);
        Hold(KeyCode.D, 20);
        Assert.True(Ball.position.x > 0.1f);

        var x = Ball.GetComponent<Playermovement>().deltaXToSplineController;
        // A 50 pixel swipe to the left (Began at 300, Moved to 250, Ended at 250), one phase a
        // frame, must lower deltaXToSplineController by exactly 1.
        foreach (var (phase, at) in new[] { (TouchPhase.Began, 300), (TouchPhase.Moved, 250), (TouchPhase.Ended, 250) })
        {
            Engine.SetTouches(new Touch { phase = phase, position = new Vector2(at, 500), deltaTime = Host.FrameTime });
            Frames(1);
        }
        // SetTouches with no arguments clears the touches, so later frames see no finger.
        Engine.SetTouches();
        Assert.Equal(x - 1, Ball.GetComponent<Playermovement>().deltaXToSplineController, 3);

        // switchMode is set through Engine.SetField rather than assigned; with a switch width of
        // 0.5, each Space tap must flip the offset between 0.5 and -0.5, with ten frames between
        // taps.
        Engine.SetField(Ball.GetComponent<Playermovement>(), "switchMode", true);
        Ball.GetComponent<Playermovement>().switchModeDeltaX = 0.5f;
        Frames(10);
        Hold(KeyCode.Space, 1);
        Assert.Equal(0.5f, Ball.GetComponent<Playermovement>().deltaXToSplineController);
        Frames(10);
        Hold(KeyCode.Space, 1);
        Assert.Equal(-0.5f, Ball.GetComponent<Playermovement>().deltaXToSplineController);
    }

    [Fact]
    public void Job06_TheRoadIsGeneratedAheadRecycledBehindAndFloatsAfterThirty()
    {
        // floaterRatio is set before StartRound so that the road built for the round uses it.
        Main.roadPath.floaterRatio = 0;
        StartRound();
        // After 900 frames fewer than 30 stages may exist, so old ones were recycled, yet one must
        // lie over 90 units ahead and some active floater must have moved off local x 0.
        Frames(900);
        var stages = Engine.components.OfType<RoadStage>().ToArray();
        Assert.True(stages.Length < 30);
        Assert.Contains(stages, s => s.transform.position.z > Ball.position.z + 90);
        Assert.Contains(All<ReverseFloater>(), f => f.enabled && f.transform.localPosition.x != 0);
    }

    [Fact]
    public void Job07_ViewsAreGeneratedAheadAndRecycledBehind()
    {
        // recycleDistance on the views generator is shortened to 20 before the round starts.
        Engine.SetField(Main.viewsGenerators.GetComponentInChildren<ViewsGenerator>(), "recycleDistance", 20f);
        StartRound();
        Frames(240);
        // Views are the auto-recycled objects that are neither road stages nor coins; one must be
        // active more than 60 units ahead of the ball.
        var views = Engine.components.OfType<AutoRecycleBehindGameObject>().Where(r => r.GetComponent<RoadStage>() == null && r.GetComponent<Coin>() == null).ToArray();
        Assert.Contains(views, v => v.gameObject.activeSelf && v.transform.position.z > Ball.position.z + 60);
        // Each view's z is kept by index, so after 1200 more frames a view counts as reused if it
        // is inactive or sits more than 20 beyond its earlier z.
        var first = views.Select(v => v.transform.position.z).ToArray();
        Frames(1200);
        Assert.Contains(views, v => !v.gameObject.activeSelf || v.transform.position.z > first[System.Array.IndexOf(views, v)] + 20);
    }

    [Fact]
    public void Job08_ColourDoorsScoreOneOrTheRunningCentreCombo()
    {
        StartRound();
        // A door passed at x 0 scores the running centre combo, 2 and then 3 here, while one
        // passed 2.5 off centre scores 1.
        Assert.Equal(2, PassView(0, 0));
        Assert.Equal(3, PassView(0, 0));
        Assert.Equal(1, PassView(0, 2.5f));
    }

    [Fact]
    public void Job09_BonusDoorsGiveScoreMoneyOrEndTheRound()
    {
        // PassView broadcasts OnReset, which rolls a random type and bonus, before it calls
        // prepare, so the values SetBonus writes are the ones the door uses.
        StartRound();
        Assert.Equal(7, PassView(1, 0, door => SetBonus(door, BonusDoor.BonusType.Score, 7)));
        PassView(1, 0, door => SetBonus(door, BonusDoor.BonusType.Money, 9));
        // A fresh install starts with 0 money, so a door worth 9 money leaves exactly 9.
        Assert.Equal(9, PlayerWarehouse.PlayerMoney);
        PassView(1, 0, door => SetBonus(door, BonusDoor.BonusType.GameOver, 0));
        Assert.Equal(GameController.GameState.Over, GameController.Instance.State);
    }

    /// <summary>
    /// Overwrites the type and amount of the bonus door inside a view.
    /// </summary>
    static void SetBonus(GameObject view, BonusDoor.BonusType type, int bonus)
    {
        var door = view.GetComponentInChildren<BonusDoor>();
        door.bonusType = type;
        door.bonus = bonus;
    }

    [Fact]
    public void Job10_BlockDoorsEndTheRound()
    {
        StartRound();
        PassView(2, 0);
        Assert.Equal(GameController.GameState.Over, GameController.Instance.State);
    }

    [Fact]
    public void Job11_ACollectedCoinAddsMoney()
    {
        StartRound();
        // Picks the stage 8 to 18 units ahead of the ball that lies closest to x 0, puts a coin on
        // it and allows 150 frames for the ball to reach it.
        var stage = Engine.components.OfType<RoadStage>().Where(s => s.transform.position.z > Ball.position.z + 8 && s.transform.position.z < Ball.position.z + 18)
            .OrderBy(s => System.Math.Abs(s.transform.position.x)).First();
        Main.roadPath.CreateNewCoinAt(stage);
        Frames(150);
        // One coin must add exactly 1 to both the saved money and the shown money.
        Assert.Equal(1, PlayerWarehouse.PlayerMoney);
        Assert.Contains("Money=1", Host.Screen());
    }

    [Fact]
    public void Job12_AFallEndsTheRoundSavesTheRecordsAndShowsTheGameOverPanel()
    {
        StartRound();
        Frames(120);
        SteerOff();
        // On a fresh install the first round's score is both the best and the total score, and its
        // combo is the best combo.
        var score = Main.gameHUD.Score;
        Assert.Equal(score, PlayerWarehouse.BestScoreRecord);
        Assert.Equal(score, PlayerWarehouse.PlayerTotalScore);
        Assert.Equal(Main.gameHUD.Combo, PlayerWarehouse.BestComboRecord);
        Assert.Contains("Dreamlo: reported " + score + " to " + GameAppConfig.DreamloLeaderboardIdTopScore, log.ToString());
        // The game over panel must show the round's score as the best, with the new record mark
        // and both reward marks, and an interstitial must have been requested.
        Assert.Contains("GameOverPanel: Score=" + score + ", BestScore=" + score + ", NewRecord=New record!, ShareRewardMark=Share +100, RateRewardMark=Rate +100", Host.Screen());
        Assert.Contains("insert ad asked", log.ToString());
    }

    [Fact]
    public void Job13_GameOverButtonsShowBoardsRewardSharingAndRatingOnceAndReplay()
    {
        StartRound();
        SteerOff();
        // Rank and Score each open a leaderboard, top score and combo, as the two log lines show.
        Send("GameOverPanel", "OnClickRank");
        Send("GameOverPanel", "OnClickScore");
        Assert.Contains("leaderboard " + GameAppConfig.DreamloLeaderboardIdTopScore, log.ToString());
        Assert.Contains("leaderboard " + GameAppConfig.DreamloLeaderboardIdCombo, log.ToString());
        // Sharing twice pays 100 only once.
        Send("GameOverPanel", "OnClickShare");
        Send("GameOverPanel", "OnClickShare");
        Assert.Contains("Share: " + GameAppConfig.GetShareScoreText(PlayerWarehouse.BestScoreRecord), log.ToString());
        Assert.Equal(100, PlayerWarehouse.PlayerMoney);
        // Rating twice and waiting 130 frames pays 100 once more, 200 in all, and marks the game
        // as rated.
        Send("GameOverPanel", "OnClickRate");
        Send("GameOverPanel", "OnClickRate");
        Frames(130);
        Assert.Equal(200, PlayerWarehouse.PlayerMoney);
        Assert.True(RateShareHelper.Rated);

        // Replay returns to the home panel within 70 frames with a default share image set, and 40
        // frames later the game is in PrepareThings without StartGame being sent.
        Send("GameOverPanel", "OnClickReplay");
        Frames(70);
        Assert.True(RateShareHelper.IsDefaultShareImageExists);
        Assert.StartsWith("HomePanel: Text=", Host.Screen());
        Frames(40);
        Assert.Equal(GameController.GameState.PrepareThings, GameController.Instance.State);
    }

    [Fact]
    public void Job14_ASkinIsBoughtPutOnAndRemembered()
    {
        // With 60 coins the 50 coin FireBall is offered; confirming and waiting 20 frames leaves
        // 10 coins and closes the alert.
        PlayerWarehouse.PlayerMoney = 60;
        Frames(40);
        Send("HomePanel", "OnClickSkinPanel");
        Send("FireBall", "OnClick");
        Assert.Contains("Tips=Unlock it for 50 coins? You have 60.", Host.Screen());
        Send("AlertPanel", "OnConfirm");
        Frames(20);
        Assert.Equal(10, PlayerWarehouse.PlayerMoney);
        Assert.DoesNotContain("AlertPanel", Host.Screen());
        // A second click on the now unlocked skin puts it on, replacing the ball object.
        Send("FireBall", "OnClick");
        Assert.Equal("FireBall(Clone)", Ball.name);
        Send("SkinPanel", "ClosePanel");
        Assert.DoesNotContain("SkinPanel", Host.Screen());

        // After a relaunch the FireBall is still worn, so the choice is saved.
        Launch();
        Frames(40);
        Assert.Equal("FireBall(Clone)", Ball.name);
    }

    [Fact]
    public void Job15_TheMoneyTextFollowsTheSavedMoney()
    {
        PlayerWarehouse.PlayerMoney = 12;
        // ShowPanel with null opens the skin panel; the shown money then follows a change to
        // PlayerMoney without a frame passing.
        Main.skinPanel.ShowPanel(null);
        Assert.Contains("Money=12", Host.Screen());
        PlayerWarehouse.PlayerMoney += 5;
        Assert.Contains("Money=17", Host.Screen());
    }

    [Fact]
    public void Job16_SavedDataIsKeptAcrossLaunchesAndRecordsOnlyRise()
    {
        // Records only rise: writing 40 then 30 keeps 40, and writing 5 then 2 keeps 5.
        PlayerWarehouse.PlayerMoney = 3;
        PlayerWarehouse.BestScoreRecord = 40;
        PlayerWarehouse.BestScoreRecord = 30;
        PlayerWarehouse.BestComboRecord = 5;
        PlayerWarehouse.BestComboRecord = 2;
        PlayerWarehouse.PlayerTotalScore = 70;
        PlayerWarehouse.TotalGamePlayRounds = 2;
        PlayerWarehouse.UnlockItemSkin("FireBall");
        PlayerWarehouse.UnlockItemSkin("Stage2");
        // Launch clears the cached list of unlocked skins, so the checks below read the saved
        // data.
        Launch();
        Assert.Equal(new[] { 3, 40, 5, 70, 2 }, new[] { PlayerWarehouse.PlayerMoney, PlayerWarehouse.BestScoreRecord,
            PlayerWarehouse.BestComboRecord, PlayerWarehouse.PlayerTotalScore, PlayerWarehouse.TotalGamePlayRounds });
        Assert.True(PlayerWarehouse.IsSkinUnlocked("FireBall") && PlayerWarehouse.IsSkinUnlocked("Stage2"));
        // DefaultBall is not in the unlocked list, even though a fresh install plays with it.
        Assert.False(PlayerWarehouse.IsSkinUnlocked("DefaultBall"));
    }

    [Fact]
    public void Job17_ShareAndRateTextsAreLocalized()
    {
        // The texts are compared whole, so any change to the translated terms must be matched
        // here.
        Assert.Equal("Hop along the endless road in Sky Jump! iOS: " + GameAppConfig.iOSLink + " Android: " + GameAppConfig.GooglePlayLink + " #SkyJump", GameAppConfig.shareText);
        Assert.Contains("I scored 42 in Sky Jump!", GameAppConfig.GetShareScoreText(42));
        Assert.Equal("Enjoying Sky Jump? Rate it and get a reward!", GameAppConfig.RateAlertMessage);
    }
}
