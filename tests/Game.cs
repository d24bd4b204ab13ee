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

    // The nearest quest object ahead of the player not yet played (a played one shrinks its trigger), or null.
    public static GameObject Quest() => Host.Objects
        .Where(g => g.activeInHierarchy && g.CompareTag("ChallengeObject") && g.GetComponent<BoxCollider>().size.x > 1f && Scenes.Spot(g).z > Player.z + 1f)
        .OrderBy(g => Scenes.Spot(g).z).FirstOrDefault();

    // Waits for a quest object, hops to it in its lane and stays on it: answers whether the player reached it.
    public static bool ReachQuest(float seconds = 60f)
    {
        GameObject quest = null;
        if (!Until(() => (quest = Quest()) != null && Scenes.Spot(quest).z - Player.z < 30f, seconds)) return false;
        for (int i = 0; i < 400 && PlayerScore.instance.currentCollider == null && quest != null; i++)
        {
            var spot = Scenes.Spot(quest);
            if (spot.z - Player.z > 2.5f) Do("tap " + (spot.x < 0 ? "left" : "right") + " wait 0.3");
            else Host.Step();
        }
        return PlayerScore.instance.currentCollider != null;
    }

    public static void FinishTutorial()
    {
        Do("tap right tap right tap right tap right tap right wait 0.5 tap left tap left tap left tap left tap left wait 0.5");
        for (int n = 0; n < 3 && ControlTipsManager.instance.controlTipsMode; n++)
            if (ReachQuest()) Do("press ActionButton wait 1.5");
    }

    // Lets the player stand idle until the world carries it off and the progress panel is up.
    public static void Die()
    {
        Until(() => GameManager.instance.isDead, 60f);
        Do("wait 2");
    }
}
