/*
 * Plays the game through the Game helpers the way a player would and checks the results. Each test
 * starts from a new save (Fresh, or Returning for a player whose tutorial is done), sends taps,
 * keys and button presses with Game.Do, and then checks the game's singletons, PlayerPrefs, which
 * objects are shown, and which audio clips were played. Hop and Reach move the player along the
 * rows toward a coin or quest object. Launch resets the host but keeps the save folder, so values
 * saved before a relaunch carry over.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
    static AudioManager Audio => AudioManager.instance;
    /// <summary>
    /// Checks the source's whole record of plays, so this is true if the clip played at any point
    /// in the run, not just the last time.
    /// </summary>
    static bool Played(AudioSource s, string clip) => s.played.Any(p => p.clip.name == clip);
    /// <summary>
    /// The nearest active coin more than one unit ahead of the player, or null.
    /// </summary>
    static GameObject Coin() => Game.Ahead(g => g.name == "Coin(Clone)");

    // Hops right and left by turns, keeping up with the rows, until the condition holds.
    static bool Hop(Func<bool> done, float seconds = 40f)
    {
        // seconds * 2 caps the number of hops: the default 40 allows at most 80, each followed by
        // 0.3 s of play. Tapping right and left by turns matches rows that alternate sides, as the
        // first-hop test checks.
        for (int i = 0; i < seconds * 2 && !done(); i++) Game.Do(i % 2 == 0 ? "tap right wait 0.3" : "tap left wait 0.3");
        // done() is checked once more so that a condition first met on the last hop still counts.
        return done();
    }

    static bool Reach(Func<GameObject> find, Func<bool> reached)
    {
        GameObject t = null;
        // Hops until find returns a target less than 16 units ahead; the lambda saves it in t as a
        // side effect.
        if (!Hop(() => (t = find()) != null && Scenes.Spot(t).z - Game.Player.z < 16f)) return false;
        // Takes at most 60 steps and stops early if the target goes null. While the target is more
        // than 2.5 units ahead, the player taps toward its side; for example, a target at x -2 and
        // 6 units ahead gives "tap left". Once it is closer, the player waits 0.05 s for contact.
        for (int i = 0; i < 60 && !reached() && t != null; i++)
            Game.Do(Scenes.Spot(t).z - Game.Player.z > 2.5f ? (Scenes.Spot(t).x < 0 ? "tap left" : "tap right") : "wait 0.05");
        return reached();
    }

    /// <summary>
    /// Counts as reached once PlayerScore holds a current collider.
    /// </summary>
    static bool ReachQuest() => Reach(Game.Quest, () => PlayerScore.instance.currentCollider != null);

    [Fact]
    public void FirstLaunchGivesTheFootballerAndTutorialReturningLoadsSavedProgress()
    {
        Game.Fresh();
        Game.Launch();
        Assert.Equal("AmericanFootballPlayer(Clone)", PlayerScore.instance.GetComponentInChildren<Animator>().name);
        Assert.Equal("american_Football_Field", Shop.instance.locationSystemName);
        Assert.True(Game.Shown("_americanFootballField(Clone)"));
        Assert.Equal("challenge_AmerFootballBallToNet", PlayerPrefs.GetString("ChallengeName"));
        Assert.Equal(0, GameManager.instance.coins);
        Assert.True(Game.Shown("rightFinger") && !Game.Shown("OpenShopButton"));

        // These are written to the same save folder, so the second Launch loads them.
        HighScoreCounter.instance.SetControlTipsState(0);
        HighScoreCounter.instance.SetCharacterSystemName("viking_boy");
        HighScoreCounter.instance.SetCoinScore(42);
        Game.Launch();
        Assert.Equal("VikingBoy(Clone)", PlayerScore.instance.GetComponentInChildren<Animator>().name);
        Assert.Equal("vikings_ocean", Shop.instance.locationSystemName);
        Assert.True(Game.Shown("_bottomWater(Clone)") && !Game.Shown("_americanFootballField(Clone)"));
        Assert.Equal(42, GameManager.instance.coins);
        Assert.Equal("challenge_AxeToTarget", ChallengesManager.instance.currentChallengeSystemName);
        Assert.True(!Game.Shown("controlTipsPanel") && Game.Shown("OpenShopButton"));
    }

    // Five right taps, five left, three kicks; a tap on the side not asked for does nothing.
    [Fact]
    public void TutorialCountsItsStagesThenEndsAndIsSaved()
    {
        Game.Fresh();
        Game.Launch();
        var tips = ControlTipsManager.instance;
        // The left tap is not asked for and is ignored. Four right taps are not enough to finish
        // the right stage.
        Game.Do("tap left tap right tap right tap right tap right wait 0.5");
        Assert.Equal(0, tips.tapsCounterLeft);
        Assert.True(Game.Shown("rightFinger") && !Game.Shown("leftFinger"));
        // The fifth right tap ends the stage; the count is expected to stay at 5 after the sixth.
        Game.Do("tap right wait 0.5 tap right wait 0.5");
        Assert.Equal(5, tips.tapsCounterRight);
        Assert.True(Game.Shown("leftFinger") && !Game.Shown("rightFinger"));
        // Four left taps keep the left stage open; the fifth, on the next line, moves on to the
        // kick stage.
        Game.Do("tap left tap left tap left tap left wait 0.5");
        Assert.True(Game.Shown("leftFinger"));
        Game.Do("tap left wait 0.5");
        Assert.True(Game.Shown("bottomFinger") && !Game.Shown("leftFinger"));
        for (int kick = 1; kick <= 3; kick++)
        {
            Assert.True(tips.controlTipsMode && Game.Shown("bottomFinger"));
            Assert.True(ReachQuest());
            // Each kick needs a quest object within reach first; the 1.5 s wait lets the kick play
            // out.
            Game.Do("press ActionButton wait 1.5");
        }
        Assert.False(tips.controlTipsMode);
        Assert.False(Game.Shown("controlTipsPanel"));
        // The default of 1 means a missing key fails this check; only a saved 0 passes.
        Assert.Equal(0, PlayerPrefs.GetInt("ControlsTipState", 1));
        Assert.True(GameplayController.instance.gameStarted);
    }

    [Fact]
    public void FirstHopStartsTheRunAndEachHopLandsOnTheNextRow()
    {
        Game.Returning();
        Assert.False(GameplayController.instance.gameStarted);
        // The timer text is empty until the first hop starts the run.
        Assert.Equal("", Game.Text("timeText"));
        Game.Do("tap right wait 0.3");
        Assert.True(GameplayController.instance.gameStarted);
        var first = PlayerScore.instance.transform.parent;
        Game.Do("tap left wait 0.3");
        var second = PlayerScore.instance.transform.parent;
        Assert.Equal(("RightPlatform", "LeftPlatform"), (first.tag, second.tag));
        // Rows are 4 units apart along z, and the left lane is at x -2.
        Assert.Equal(4f, second.position.z - first.position.z, 2);
        Assert.Equal(new Vector3(-2, 0, second.position.z), Game.Player);
        Game.Do("tap left wait 1.5");
        Assert.True(SpeedCounter.instance.time > 2f);
        // The timer shows the elapsed run time rounded to whole seconds.
        Assert.Equal(Mathf.RoundToInt(SpeedCounter.instance.time).ToString(), Game.Text("timeText"));
    }

    [Fact]
    public void KeysHopAndActOnceTheShopIsClosedOnTheSameCharacter()
    {
        Game.Returning();
        // Keys are ignored until the shop has been opened and closed.
        Game.Do("key D wait 0.3");
        Assert.False(GameplayController.instance.gameStarted);
        Game.Do("press OpenShopButton wait 0.5 press CloseShopStartButton wait 0.5 key D wait 0.3");
        Assert.True(GameplayController.instance.gameStarted);
        Assert.Equal(2f, Game.Player.x, 2);
        Game.Do("key A wait 0.3");
        Assert.Equal(-2f, Game.Player.x, 2);
        Assert.True(ReachQuest());
        Game.Do("key Space wait 1");
        Assert.True(Played(Audio.audioSource, "kickBallClips"));
    }

    // The first coin waits for its time (5 s of run); rows carry coins and quests and lose them behind.
    [Fact]
    public void RowsGetCoinsAndQuestsInTimeAndLoseThemBehind()
    {
        Game.Returning();
        Game.Do("tap right");
        GameObject coin = null, quest = null;
        Assert.True(Hop(() => (coin = Coin()) != null));
        Assert.True(SpeedCounter.instance.time >= 5f);
        // The log shows a coin was skipped before the first one appeared.
        Assert.Contains("coin not spawned", Game.Log);
        var empty = coin.transform.parent.gameObject;
        Assert.Equal("Container", empty.transform.parent.name);
        Assert.True(Hop(() => (quest = Game.Quest()) != null));
        Assert.Equal("Container", quest.transform.parent.parent.name);
        float z = 0;
        // Hops until the coin's empty holder is destroyed, keeping its last z, which must be
        // behind the player.
        Assert.True(Hop(() => { if (empty == null) return true; z = empty.transform.position.z; return false; }));
        Assert.True(z < Game.Player.z);
    }

    [Fact]
    public void NoQuestObjectsWhileNoQuestIsOn()
    {
        Game.Returning();
        // With no quest running, rows should still get coins but no quest objects over 25 s of run
        // time.
        ChallengesManager.instance.itIsChallengeNow = 0; // as a completed quest leaves it
        Game.Do("tap right");
        bool quest = false, coin = false;
        Hop(() => { quest |= Game.Quest() != null; coin |= Coin() != null; return SpeedCounter.instance.time > 25f; });
        Assert.True(coin && !quest);
    }

    [Fact]
    public void ACoinRaisesAndSavesTheCount()
    {
        Game.Returning();
        Game.Do("tap right");
        Assert.True(Reach(Coin, () => GameManager.instance.coins > 0));
        Assert.Equal(1, GameManager.instance.coins);
        // The count is followed by rich-text size markup.
        Assert.StartsWith("1<size", Game.Text("coinText"));
        Assert.Equal(1, PlayerPrefs.GetInt("CoinHighScore"));
    }

    [Fact]
    public void CarriedOffTheScreenEndsTheRunAndShowsTheProgressPanel()
    {
        Game.Returning();
        Game.Die();
        Assert.True(GameManager.instance.isDead && FakePlayerMovement.instance.playerDiedFromScreen);
        Assert.True(Played(Audio.audioSource, "hitMetall"));
        Assert.True(Game.Shown("progressPanel") && Game.Shown("RestartButton"));
    }

    /// <summary>
    /// Each row gives the character saved before relaunch, the prefix its location's music clip
    /// must have, and the one footstep clip the first hop must play.
    /// </summary>
    [Theory]
    [InlineData("american_football_player", "list_iceRinkLocationBGClips", "footstepsGrassClips")]
    [InlineData("viking_boy", "list_vikingLocationBGClips", "footsteps")]
    [InlineData("hockey_player", "list_iceRinkLocationBGClips", "footstepsIceSkateClips")]
    public void LocationMusicAndFootstepsFollowTheCharacter(string character, string music, string steps)
    {
        Game.Returning(character);
        Assert.StartsWith(music, Audio.audioBGSource.clip.name);
        Game.Do("tap right");
        Assert.Equal(steps, Audio.audioSourceFootSteps.played.Single().clip.name);
    }

    // A location with a single tune plays it over and over.
    [Fact]
    public void LocationMusicGoesOnWithOneTune()
    {
        Game.Returning();
        // Leaves a single tune in the list. Over 125 s it must start twice without any exception
        // being logged.
        Audio.list_iceRinkLocationBGClips.Remove(Audio.audioBGSource.clip);
        var tune = Audio.list_iceRinkLocationBGClips.Single();
        Game.Do("wait 125");
        Assert.DoesNotContain("Exception", Game.Log);
        Assert.Equal(2, Audio.audioBGSource.played.Count(p => p.clip == tune));
    }

    [Fact]
    public void AKickSoundsAMissOrAGoal()
    {
        Game.Returning();
        Game.Do("tap right");
        foreach (var (goal, clip) in new[] { (false, "missedNetClips"), (true, "goalAmericanFootballClips") })
        {
            Assert.True(ReachQuest());
            var marker = PlayerScore.instance.currentCollider.GetComponent<AmerFootballBallToNet>().marker;
            // Waits up to 2 s for the moving marker to be within 1.2 of the centre (goal) or
            // beyond 2.5 (miss). Since Played checks the whole run, on the second pass only the
            // goal clip is new evidence.
            Game.Until(() => goal ? Mathf.Abs(marker.localPosition.x) < 1.2f : Mathf.Abs(marker.localPosition.x) > 2.5f, 2f);
            Game.Do("press ActionButton wait 1");
            Assert.True(Played(Audio.audioSource, "kickBallClips") && Played(Audio.audioSource, clip));
        }
    }
}
