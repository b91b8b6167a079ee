/*
 * Plays two-player duels through GameManager, where both players must be readied before each
 * countdown. Per the asserts, a tap at x 400 counts for player 1 and one at 1500 for player 2, and
 * SelectTwoMode(1) ends the duel on the first won round while 5 does not.
 */
using Xunit;

public class TwoPlayerTests : SceneTest
{
    private static void BothReady()
    {
        Game.ReadyPlayerOne();
        Game.ReadyPlayerTwo();
    }

    [Fact]
    public void FiveShotsLeftHalfIsPlayerOneRightHalfPlayerTwo()
    {
        Scene.Build();
        Game.SelectTwoMode(5);
        BothReady();
        WaitFor("BAM!");
        Tap(400);
        Assert.Equal("Player 1 won the round", TextOf("Countdown"));
        Game.BeginNextRound();
        // A new round asks for readiness again, so BothReady must be called before the next
        // countdown.
        Assert.NotNull(Scene.Find("ReadyOne"));
        BothReady();
        WaitFor("BAM!");
        Tap(1500);
        Assert.Equal("Player 2 won the round", TextOf("Countdown"));
    }

    [Fact]
    public void ARestartAfterAWonRoundLetsThePlayersShoot()
    {
        Scene.Build();
        Game.SelectTwoMode(5);
        BothReady();
        WaitFor("BAM!");
        Tap(1500);
        // Pausing and restarting after a won round must still let the next round be played.
        Game.PauseGame();
        Game.RestartGame();
        BothReady();
        WaitFor("BAM!");
        Tap(400);
        Assert.Equal("Player 1 won the round", TextOf("Countdown"));
    }

    [Fact]
    public void OneShotEndsTheDuel()
    {
        Scene.Build();
        Game.SelectTwoMode(1);
        BothReady();
        WaitFor("BAM!");
        Tap(1500);
        Assert.Equal("Player 2 Won!", TextOf("WhoWon"));
        Assert.Null(Scene.Find("NextEnemy"));
    }

    [Theory]
    [InlineData(400, 1500)]
    [InlineData(1500, 400)]
    public void BothShootingBeforeBamIsADraw(float first, float second)
    {
        Scene.Build();
        Game.SelectTwoMode(5);
        BothReady();
        // The test waits only for "Ready", so both taps land before BAM!; the two data rows try
        // both tap orders.
        WaitFor("Ready");
        Tap(first);
        Tap(second);
        Assert.Equal("Draw", TextOf("Countdown"));
        Assert.NotNull(Scene.Find("Next"));
    }
}
