/*
 * Checks the menu scene: the enemy cards in campaign order, the menu parts, and progress that is
 * saved in preferences and read back. The menu parts are the panel button, the links, the
 * scrollbar buttons, the menu tween and the clouds. Each test builds the scene and acts through a
 * component found by object name. It then steps frames with Engine.Run or Engine.Step and asserts
 * on texts, positions, preference values or the logged output.
 */
using System.Linq;
using DG.Tweening;
using SimpleUI.ScrollExtensions;
using UnityEngine;
using UnityEngine.UI;
using Vision.Gameplay;
using Vision.Menu;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void StartUpShowsTheEnemiesInCampaignOrder()
    {
        // With a saved index of 3, the focus controller starts on the fourth card, jimmy lee.
        PlayerPrefs.SetInt("currentEnemyNumber", 3);
        Scene.Build();
        EnemyStats[] cards = Cards();
        Assert.Equal(new[] { "sammy slow", "ted sleepy", "bob rusty", "jimmy lee", "billy wild", "eawly rogers",
            "eddie smokes", "lucky sly", "tony xander", "the sharp eye" }, cards.Select(c => c.NameText.text));
        Assert.Equal("0.350", cards[0].SpeedText.text);
        Assert.Equal("Challenge him!", Label(cards[0]));
        Assert.All(cards.Skip(1), c => Assert.Equal("Locked", Label(c)));
        // Each card has three star images, and none is filled before any win.
        Assert.Equal(3, cards[0].stars.transform.GetComponentsInChildren<Image>().Length);
        Assert.Equal(0, FilledStars(cards[0]));
        Assert.Same(cards[3].GetComponent<ScrollPoint>(), Get<ScrollFocusController>("Enemies").current);
        Assert.Contains("Banner ad shown at Bottom", output.ToString());
        Assert.True(Get<AudioManager>("Game").bkgSource.isPlaying);
    }
}

public class MenuPartsTests : SceneTest
{
    [Fact]
    public void TheGpgPanelButtonOpensAndClosesThePanel()
    {
        Scene.Build();
        DOTweenAnimation panel = Get<DOTweenAnimation>("GPGPanel");
        Get<GPGButton>("GPGButton").GPGBButtonPressed(panel);
        Engine.Run(1f);
        // The first press slides the panel to y -400 within a second, and the second press sends
        // it back to -800.
        Assert.Equal(-400, panel.transform.localPosition.y);
        Get<GPGButton>("GPGButton").GPGBButtonPressed(panel);
        Engine.Run(1f);
        Assert.Equal(-800, panel.transform.localPosition.y);
    }

    [Fact]
    public void LinksOpenTheFacebookAndStorePages()
    {
        Scene.Build();
        Get<GotoWeborApp>("Links").OpenPage(0);
        Get<GotoWeborApp>("Links").OpenPage(1);
        Assert.Contains("OpenURL: https://www.facebook.com/ObvoLix\nOpenURL: https://play.google.com/store/apps/dev?id=", output.ToString());
    }

    [Fact]
    public void ScrollbarButtonsStepAndTheFarOneIsDisabledAtAnEnd()
    {
        Scene.Build();
        // Six steps up reach the top value of 1 and disable Up; one step down gives 0.9, so each
        // step is 0.1 and Up works again.
        for (int i = 0; i < 6; i++)
            Get<ScrollbarIncrementer>("Up").Increment();
        Assert.Equal(1f, Get<Scrollbar>("Scrollbar").value);
        Assert.False(Get<Button>("Up").interactable);
        Get<ScrollbarIncrementer>("Down").Decrement();
        Assert.Equal(0.9f, Get<Scrollbar>("Scrollbar").value, 0.001f);
        Assert.True(Get<Button>("Up").interactable);
    }

    [Fact]
    public void AnUnassignedScrollbarButtonThrows()
    {
        Scene.Build();
        // With its Target cleared, Decrement throws a plain Exception carrying this message.
        Get<ScrollbarIncrementer>("Down").Target = null;
        Assert.Equal("Setup ScrollbarIncrementer first!", Assert.Throws<System.Exception>(() => Get<ScrollbarIncrementer>("Down").Decrement()).Message);
    }

    [Fact]
    public void TheMenuTweenMovesItsTargetToTheCentre()
    {
        Scene.Build();
        Get<Vision.Menu.Tweener>("Tweener").DoIt(null, null);
        // Half a second in, the target is between 300 and 500 on y; after 1.1 s in all, it rests
        // at 0.
        Engine.Run(0.5f);
        Assert.InRange(Scene.Find("TweenTarget").transform.position.y, 300, 500);
        Engine.Run(0.6f);
        Assert.Equal(0, Scene.Find("TweenTarget").transform.position.y);
    }

    [Fact]
    public void CloudsDriftAndLoop()
    {
        Scene.Build();
        Transform cloud = Scene.Find("Cloud").transform;
        Engine.Run(40f);
        float drifted = cloud.localPosition.x;
        Assert.InRange(drifted, -1000, 1000);
        Engine.Run(60f);
        // After 40 s the cloud is within 1000 of x 0; after 60 s more it is at least 100 further
        // left but not past -1200.
        Assert.InRange(cloud.localPosition.x, -1200, drifted - 100);
    }
}

public class ProgressTests : SceneTest
{
    [Fact]
    public void StarsAndUnlocksSurviveARestart()
    {
        Scene.Build();
        Duel("Sammy Slow", 0);
        Scene.Build();
        Assert.Equal(3, FilledStars(Cards()[0]));
        Assert.Equal("Challenge him!", Label(Cards()[1]));
        // After a five to nil win and a rebuild, the focus goes to the newly unlocked second card.
        Assert.Same(Cards()[1].GetComponent<ScrollPoint>(), Get<ScrollFocusController>("Enemies").current);
    }

    [Fact]
    public void StarsOnlyGoUp()
    {
        Scene.Build();
        Enemy sammy = Cards()[0]._enemy;
        // Setting 2 stars and then 1 keeps 2, because a lower star count does not overwrite a
        // higher one.
        sammy.SetStars(2);
        sammy.SetStars(1);
        Assert.Equal(2, sammy.GetStars());
    }

    [Fact]
    public void AMenuRefreshShowsTheSavedProgress()
    {
        Scene.Build();
        PlayerPrefs.SetInt("Bob Rusty stars", 2);
        PlayerPrefs.SetInt("currentEnemyNumber", 2);
        // ScrollToCurrentEnemy plus one frame picks up preferences that were changed after the
        // build.
        Object.FindObjectOfType<LevelManager>().ScrollToCurrentEnemy();
        Engine.Step();
        Assert.Equal(2, FilledStars(Cards()[2]));
        Assert.Same(Cards()[2].GetComponent<ScrollPoint>(), Get<ScrollFocusController>("Enemies").current);
        PlayerPrefs.SetInt("Ted Sleepy unlocked", 1);
        PlayerPrefs.SetInt("Ted Sleepy stars", 1);
        // Turning the main UI off and on again makes the cards read the unlock and star
        // preferences again.
        Game.mainUI.SetActive(false);
        Game.mainUI.SetActive(true);
        Engine.Step();
        Assert.Equal("Challenge him!", Label(Cards()[1]));
        Assert.Equal(1, FilledStars(Cards()[1]));
    }
}
