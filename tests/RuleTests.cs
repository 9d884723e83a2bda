/*
 * Checks the lower rules the job tests rely on. These cover when game state and player ready
 * events fire, how centre landings build the combo, recolour stages and place coins, and how the
 * roulette weighs prizes. They also cover the range of bonus door values, the reuse of recycled
 * items, buying with too little money, and StartGame before the ball exists.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests : GameTest
{
    [Fact]
    public void GameStateEventsComeOnlyOnAChangeAndThePlayerIsReadyOnceInPrepareThings()
    {
        var game = GameController.Instance;
        int changes = 0, ready = 0;
        game.onGameStateChanged += (sender, from, to) => changes++;
        game.onPlayerReady += (sender, player) => ready++;
        // Before any frame, SetPlayerReady and setting Inited raise nothing; the first state
        // change comes within 40 frames, and the second comes after StartGame, with the player
        // ready once.
        game.SetPlayerReady();
        game.SetGameState(GameController.GameState.Inited);
        Assert.Equal(0, changes + ready);
        Frames(40);
        Assert.Equal(1, changes);
        Send("HomePanel", "StartGame");
        Frames(120);
        Assert.Equal(1, ready);
        Assert.Equal(2, changes);
        // A further SetPlayerReady after the round has started raises nothing.
        game.SetPlayerReady();
        Assert.Equal(1, ready);
    }

    [Fact]
    public void CentreLandingsBuildTheComboChangeColourEveryFourthAndPutCoinsAhead()
    {
        Frames(40);
        var ballCollider = Ball.GetComponent<Collider>();
        var stage = All<RoadStage>().OrderBy(s => s.transform.position.z).First();
        var coins = new List<int>();
        for (int centre = 1; centre <= 9; centre++)
        {
            var color = stage.MainColor;
            var score = Main.gameHUD.Score;
            // The centre trigger is fired by hand with the ball's collider, and then the tap
            // counts the landing: the nth centre landing in a row must add n points, and every
            // fourth must change the stage colour.
            stage.GetComponentInChildren<RoadStageCenter>().SendMessage("OnTriggerEnter", ballCollider);
            stage.SendMessage("OnPlayerTapped");
            Assert.Equal(score + centre, Main.gameHUD.Score);
            Assert.Equal(centre % 4 == 0, stage.MainColor != color);
            coins.Add(All<Coin>().Length);
            stage = stage.nextStage;
        }
        // Coins appear after the fourth, eighth and ninth centre landings.
        Assert.Equal(new[] { 0, 0, 0, 1, 1, 1, 1, 2, 3 }, coins);

        var before = Main.gameHUD.Score;
        // Two taps without the centre trigger add 1 each and leave the HUD combo at 9; the next
        // centre landing then adds only 1, not 10.
        stage.SendMessage("OnPlayerTapped");
        stage.nextStage.SendMessage("OnPlayerTapped");
        Assert.Equal(before + 2, Main.gameHUD.Score);
        Assert.Equal(9, Main.gameHUD.Combo);
        stage.nextStage.nextStage.GetComponentInChildren<RoadStageCenter>().SendMessage("OnTriggerEnter", ballCollider);
        stage.nextStage.nextStage.SendMessage("OnPlayerTapped");
        Assert.Equal(before + 3, Main.gameHUD.Score);
    }

    [Fact]
    public void RouletteNeverPicksWeightZeroAndFavoursTheHeavier()
    {
        var prizes = new List<Prize> { new Prize { Key = "None", Poll = 0 }, new Prize { Key = "Light", Poll = 1 }, new Prize { Key = "Heavy", Poll = 9 } };
        // Over 2000 spins the weight 0 prize must never come, and weight 9 against weight 1 must
        // win more than three times as often, a loose bound on the expected nine to one.
        var picks = Enumerable.Range(0, 2000).Select(i => Prize.Roulette(prizes)).ToList();
        Assert.DoesNotContain("None", picks);
        Assert.True(picks.Count(k => k == "Heavy") > 3 * picks.Count(k => k == "Light"));
    }

    [Fact]
    public void BonusDoorsGetABonusWithinTheirRange()
    {
        var door = Object.Instantiate(ViewPrefab(1)).GetComponentInChildren<BonusDoor>();
        var seen = new HashSet<BonusDoor.BonusType>();
        // Each OnReset rolls the door again: GameOver carries 0 and the other types 1 to 99, and
        // in 300 rolls both Score and Money must appear.
        for (int i = 0; i < 300; i++)
        {
            door.SendMessage("OnReset");
            seen.Add(door.bonusType);
            if (door.bonusType == BonusDoor.BonusType.GameOver)
            {
                Assert.Equal(0, door.bonus);
            }
            else
            {
                Assert.InRange(door.bonus, 1, 99);
            }
        }
        Assert.Contains(BonusDoor.BonusType.Score, seen);
        Assert.Contains(BonusDoor.BonusType.Money, seen);
    }

    [Fact]
    public void ARecycledItemIsReusedInsteadOfANewOne()
    {
        // Two animations at once need two children; after 130 frames both are free, and a third
        // animation reuses one, so the count stays 2.
        Main.moneyAdditionAnim.ShowMoneyAddtionAnim();
        Main.moneyAdditionAnim.ShowMoneyAddtionAnim();
        Assert.Equal(2, Main.moneyAdditionAnim.transform.childCount);
        Frames(130);
        Main.moneyAdditionAnim.ShowMoneyAddtionAnim();
        Assert.Equal(2, Main.moneyAdditionAnim.transform.childCount);
    }

    [Fact]
    public void TooLittleMoneyBuysNothing()
    {
        // With 20 coins the 50 coin skin gets a plain message, and confirming it neither charges
        // nor unlocks.
        PlayerWarehouse.PlayerMoney = 20;
        Frames(1);
        Main.skinPanel.ShowPanel(null);
        Send("FireBall", "OnClick");
        Assert.Contains("Tips=It costs 50 coins and you have only 20: collect more coins.", Host.Screen());
        Send("AlertPanel", "OnConfirm");
        Assert.Equal(20, PlayerWarehouse.PlayerMoney);
        Assert.False(PlayerWarehouse.IsSkinUnlocked("FireBall"));
    }

    [Fact]
    public void StartGameDoesNothingBeforeTheBallIsPrepared()
    {
        // At 10 frames the ball is not ready, so StartGame is ignored: the state is still Inited,
        // no round is counted and the home panel is still showing.
        Frames(10);
        Send("HomePanel", "StartGame");
        Assert.Equal(GameController.GameState.Inited, GameController.Instance.State);
        Assert.Equal(0, PlayerWarehouse.TotalGamePlayRounds);
        Assert.Contains("HomePanel", Host.Screen());
    }
}
