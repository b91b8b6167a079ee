using System.Linq;
using SimpleUI.ScrollExtensions;
using UnityEngine;
using Vision.Gameplay;
using Vision.Menu;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void StartUpShowsTheEnemiesInCampaignOrder()
    {
        PlayerPrefs.SetInt("currentEnemyNumber", 3);
        Scene.Build();
        EnemyStats[] cards = Cards();
        Assert.Equal(new[] { "sammy slow", "ted sleepy", "bob rusty", "jimmy lee", "billy wild", "eawly rogers",
            "eddie smokes", "lucky sly", "tony xander", "the sharp eye" }, cards.Select(c => c.NameText.text));
        Assert.Equal("0.350", cards[0].SpeedText.text);
        Assert.Equal("Challenge him!", Label(cards[0]));
        Assert.All(cards.Skip(1), c => Assert.Equal("Locked", Label(c)));
        Assert.Equal(3, cards[0].stars.transform.GetComponentsInChildren<UnityEngine.UI.Image>().Length);
        Assert.Equal(0, FilledStars(cards[0]));
        Assert.Same(cards[3].GetComponent<ScrollPoint>(), Get<ScrollFocusController>("Enemies").current);
        Assert.Contains("Banner ad shown at Bottom", output.ToString());
        Assert.True(Get<AudioManager>("Game").bkgSource.isPlaying);
    }
}
