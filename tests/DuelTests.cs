/*
 * Plays whole duels in the built scene and checks the UI text, star cards, saved preferences and
 * log output afterwards. Each test rebuilds the scene with Scene.Build, starts a duel against a
 * named enemy, then steps frames or taps at chosen screen points and reads labels by object name.
 * DuelTests covers round results, stars, unlocking and the end of the campaign. DuelControlTests
 * covers pause, resume, restart, the main menu and which touches count as a shot.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Vision.Menu;
using Xunit;

public class DuelTests : SceneTest
{
    [Fact]
    public void BeatingAnEnemyFiveNilGivesThreeStarsAndUnlocksTheNext()
    {
        Scene.Build();
        Duel("Sammy Slow", 0);
        Assert.Equal("Player 1 Won!", TextOf("WhoWon"));
        Assert.Equal("5", TextOf("Player1Rounds"));
        Assert.Equal("0", TextOf("Player2Rounds"));
        // A five to nil win fills all three stars of the first card, and the second card becomes a
        // challenge button.
        Assert.Equal(3, FilledStars(Cards()[0]));
        Assert.Equal("Challenge him!", Label(Cards()[1]));
        Assert.Contains("Achievement unlocked: 1", output.ToString());
        Assert.Contains("Interstitial ad shown", output.ToString());
        Assert.NotNull(Scene.Find("NextEnemy"));
    }

    /// <summary>
    /// Each case maps the rounds the enemy took to stars on the first card: 2 rounds conceded give
    /// 2 stars, and 4 give 1.
    /// </summary>
    [Theory]
    [InlineData(2, 2)]
    [InlineData(4, 1)]
    public void RoundsConcededCostStars(int enemyRounds, int stars)
    {
        Scene.Build();
        Duel("Sammy Slow", enemyRounds);
        Assert.Equal(enemyRounds.ToString(), TextOf("Player2Rounds"));
        Assert.Equal(stars, FilledStars(Cards()[0]));
    }

    [Fact]
    public void TheEnemyWinsWhenThePlayerWaitsOrShootsBeforeBam()
    {
        Scene.Build();
        StartDuel("Sammy Slow");
        WaitFor("Ready");
        Tap(400);
        Round(true);
        Engine.Run(0.5f);
        Assert.Equal("sammy slow won the round", TextOf("Countdown"));
        // Four more rounds for the enemy end the duel in its favour, so there is no NextEnemy
        // button and the second card stays locked.
        for (int i = 0; i < 4; i++)
        {
            Game.BeginNextRound();
            Round(false);
        }
        Assert.Equal("sammy slow Won!", TextOf("WhoWon"));
        Assert.Null(Scene.Find("NextEnemy"));
        Assert.Equal("Locked", Label(Cards()[1]));
    }

    [Fact]
    public void ALockedEnemyOnlyClicks()
    {
        Scene.Build();
        Get<EnemyStats>("Ted Sleepy").ChallengeHim();
        Assert.Null(Scene.Find("GameUI"));
        // Tapping a locked card starts no duel, and the menu music keeps playing.
        Assert.True(Get<AudioManager>("Game").bkgSource.isPlaying);
    }

    [Fact]
    public void NextRoundThenNextEnemy()
    {
        Scene.Build();
        StartDuel("Sammy Slow");
        Round(true);
        Assert.NotNull(Scene.Find("Next"));
        Game.BeginNextRound();
        // BeginNextRound hides the Next button and clears the countdown before the next round is
        // played.
        Assert.Null(Scene.Find("Next"));
        Assert.Equal("", TextOf("Countdown"));
        Round(true);
        Assert.Equal("Player 1 won the round", TextOf("Countdown"));
        for (int i = 0; i < 3; i++)
        {
            Game.BeginNextRound();
            Round(true);
        }
        // The loop brings the player to five rounds (744, 749 and three more), so NextEnemy loads
        // the second enemy and saves its index, 1.
        Game.NextEnemy();
        Assert.Equal("ted sleepy", TextOf("Player2Name"));
        Assert.Equal("Ready?", Get<TMPro.TextMeshProUGUI>("StartText").text);
        Assert.Equal(1, PlayerPrefs.GetInt("currentEnemyNumber"));
    }

    [Fact]
    public void BeatingTheLastEnemyEndsTheDuelAndTheGameStartsAgain()
    {
        // The last enemy is unlocked in the saved preferences before the build, so its card can
        // start a duel.
        PlayerPrefs.SetInt("The Sharp Eye unlocked", 1);
        Scene.Build();
        Duel("The Sharp Eye", 0);
        Assert.Equal("Player 1 Won!", TextOf("WhoWon"));
        Assert.Equal("5", TextOf("Player1Rounds"));
        Assert.Contains("Achievement unlocked: 10", output.ToString());
        // There is no enemy after the tenth, so the next enemy stays The Sharp Eye and the saved
        // index stays 9.
        Assert.Equal("The Sharp Eye", Get<Vision.Gameplay.LevelManager>("Game").GetNextEnemy().name);
        Assert.Equal(9, PlayerPrefs.GetInt("currentEnemyNumber"));
        // Rebuilding the scene shows that the three stars for the last card were saved.
        Scene.Build();
        Assert.Equal(3, FilledStars(Cards()[9]));
    }

    [Fact]
    public void TheTimeScoreIsReportedInMilliseconds()
    {
        Scene.Build();
        StartDuel("Sammy Slow");
        WaitFor("BAM!");
        // Run(0.2f) takes ten frames of 0.02 s after BAM, so the regex allows a reported score
        // from 190 to 209 milliseconds.
        Engine.Run(0.2f);
        Tap(400);
        Assert.Matches(new Regex("Score reported to Fastest Draw: (19[0-9]|20[0-9])\\n"), output.ToString());
    }

    [Fact]
    public void TheShotBannerShowsEverySprite()
    {
        Scene.Build();
        StartDuel("Sammy Slow");
        HashSet<string> shown = new HashSet<string>();
        for (int i = 0; i < 5; i++)
        {
            if (i > 0)
                Game.BeginNextRound();
            Round(true);
            shown.Add(Game.P2ShotBanner.sprite.name);
        }
        // Over five rounds the enemy's shot banner shows exactly two different sprite names.
        Assert.Equal(2, shown.Count);
    }

    [Fact]
    public void ACardSetByNameReadsWhetherTheEnemyIsUnlocked()
    {
        Scene.Build();
        PlayerPrefs.SetInt("Ted Sleepy unlocked", 1);
        EnemyStats ted = Get<EnemyStats>("Ted Sleepy");
        ted.SetEnemyStats("Ted Sleepy", 0.31f, 0);
        ted.ChallengeHim();
        Assert.Equal("ted sleepy", TextOf("Player2Name"));
    }
}

public class DuelControlTests : SceneTest
{
    [Fact]
    public void PauseResumeRestartAndMainMenu()
    {
        Scene.Build();
        StartDuel("Sammy Slow");
        Game.PauseGame();
        Assert.NotNull(Scene.Find("PauseMenu"));
        // Ten seconds pass while paused and the countdown never starts.
        Engine.Run(10f);
        Assert.Equal("", TextOf("Countdown"));
        Game.ResumeGame();
        WaitFor("BAM!");
        Game.PauseGame();
        // A tap while paused does not shoot, so the countdown still reads BAM!
        Tap(400);
        Assert.Equal("BAM!", TextOf("Countdown"));
        Game.RestartGame();
        Engine.Run(10f);
        Assert.Equal("", TextOf("Countdown"));
        Assert.NotNull(Scene.Find("Start"));
        Assert.Null(Scene.Find("PauseMenu"));
        Assert.False(Get<AudioManager>("Game").bkgSource.isPlaying);
        Game.MainMenu();
        Assert.Null(Scene.Find("GameUI"));
        Assert.NotNull(Scene.Find("Menu"));
        Assert.True(Get<AudioManager>("Game").bkgSource.isPlaying);
    }

    [Fact]
    public void TouchesOverMenuButtonsOrOutsideThePlayBandDoNothing()
    {
        Scene.Build();
        StartDuel("Sammy Slow");
        WaitFor("BAM!");
        // A tap over the Pause button and taps at heights 100 and 900 leave the round running;
        // only the later tap at x 1500 wins it.
        Tap(400, 500, "Pause");
        Tap(400, 100);
        Tap(400, 900);
        Assert.Equal("BAM!", TextOf("Countdown"));
        Tap(1500);
        Assert.Equal("Player 1 won the round", TextOf("Countdown"));
    }
}
