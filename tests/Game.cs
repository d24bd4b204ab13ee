// Drives the game as a player would, through the scenes of example/ and the host of stubs/.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    public static string SaveFolder;
    static StringWriter log;

    // A new player: an empty saved-progress folder, everything reset, a fixed seed.
    public static void Fresh()
    {
        SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", SaveFolder);
        Environment.SetEnvironmentVariable("UNITY_DEVELOPMENT_BUILD", null);
    }

    // Starts the app on the current saved progress and plays until Gameplay has been shown a while;
    // a test may put its own store behind purchasing.
    public static void Launch(int seed = 7, IBillingStore store = null)
    {
        Host.Reset();
        UnityPurchasing.billingStore = store;
        UnityEngine.Random.InitState(seed);
        log = new StringWriter();
        Console.SetOut(log);
        Scenes.Register();
        Host.Start();
        Host.Play(5f);
    }

    // A returning player: the first launch's tutorial is marked done (and a character saved), then the app starts again.
    public static void Returning(string character = null)
    {
        Fresh();
        Launch();
        HighScoreCounter.instance.SetControlTipsState(0);
        if (character != null) HighScoreCounter.instance.SetCharacterSystemName(character);
        Launch();
    }

    public static string Log => log.ToString();

    public static void Do(string commands) => Program.Run(commands.Split(' ', StringSplitOptions.RemoveEmptyEntries));

    // Plays frames until the condition holds or the time runs out; answers the condition.
    public static bool Until(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds && !condition(); t += 1f / 60f) Host.Step();
        return condition();
    }

    public static Vector3 Player => PlayerScore.instance.transform.position;

    public static string Text(string name) => Host.Objects.First(g => g.name == name).GetComponent<UnityEngine.UI.Text>().text;

    public static bool Shown(string name) => Host.Find(name) != null;

    // The nearest object ahead of the player that matches, or null.
    public static GameObject Ahead(Func<GameObject, bool> what) => Host.Objects
        .Where(g => g.activeInHierarchy && what(g) && Scenes.Spot(g).z > Player.z + 1f).OrderBy(g => Scenes.Spot(g).z).FirstOrDefault();

    // A quest object not yet played: once kicked or thrown, its trigger shrinks out of both lanes.
    public static GameObject Quest() => Ahead(g => g.CompareTag("ChallengeObject") && g.GetComponent<BoxCollider>().size.x > 1f);

    // Starts a run and stands idle until the world carries the player off and the progress panel is up.
    public static void Die()
    {
        Do("tap right");
        Assert.True(Until(() => GameManager.instance.isDead, 30f));
        Do("wait 1");
    }
}
