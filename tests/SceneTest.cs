using System;
using System.IO;
using System.Linq;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;
using Vision.Gameplay;
using Vision.Menu;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh PlayerPrefs folder, with no user signed in, and reads what the game printed.
public abstract class SceneTest : IDisposable
{
    private readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        Environment.SetEnvironmentVariable("SIGNED_IN_USER", null);
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    protected static GameManager Game
    {
        get { return UnityEngine.Object.FindObjectOfType<GameManager>(); }
    }

    protected static T Get<T>(string objectName) where T : Component
    {
        return Scene.Find(objectName).GetComponent<T>();
    }

    protected static string TextOf(string objectName)
    {
        return Get<Text>(objectName).text;
    }

    protected static EnemyStats[] Cards()
    {
        return UnityEngine.Object.FindObjectOfType<LevelManager>().enemiesParent.GetComponentsInChildren<EnemyStats>();
    }

    protected static string Label(EnemyStats card)
    {
        return card.transform.Find("Button").GetComponentInChildren<Text>().text;
    }

    protected static int FilledStars(EnemyStats card)
    {
        return card.stars.GetComponentsInChildren<Image>().Count(star => star.sprite.name == "StarFilled");
    }

    protected static void Tap(float x, float y = 500, string over = "TouchArea")
    {
        EasyTouch.Touch(new Vector2(x, y), Scene.Find(over));
    }

    // Runs frames until the countdown shows the text, as the host's waitfor does.
    protected static void WaitFor(string countdown)
    {
        for (int i = 0; TextOf("Countdown") != countdown; i++)
        {
            Assert.True(i < 1500, "\"" + countdown + "\" did not show");
            Engine.Step();
        }
    }

    /// <summary>Plays a round from its countdown: player 1 shoots at BAM!, or waits and the enemy shoots.</summary>
    protected static void Round(bool playerWins)
    {
        WaitFor("BAM!");
        if (playerWins)
            Tap(400);
        else
            Engine.Run(0.5f);
    }

    protected static void StartDuel(string enemy)
    {
        Get<EnemyStats>(enemy).ChallengeHim();
        Game.BeginDuel();
    }

    /// <summary>Challenges the enemy and plays a whole duel: the enemy wins the first rounds, then player 1 wins five.</summary>
    protected static void Duel(string enemy, int enemyRounds)
    {
        StartDuel(enemy);
        for (int i = 0; i < enemyRounds + 5; i++)
        {
            if (i > 0)
                Game.BeginNextRound();
            Round(i >= enemyRounds);
        }
        Engine.Step();
    }
}
