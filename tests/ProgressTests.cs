/*
 * Drives the game through scripted input and checks quest progress, offer slot rotation, free gift
 * timing, ad rewards, scene reloads and analytics, reading results from UI text, PlayerPrefs and
 * the recorders of the notification, ad, analytics and Play Games APIs. Each test starts from
 * Game.Returning or Game.Fresh plus Game.Launch. Throw is the shared helper for quest shots: it
 * steers the player onto the next ball, waits for the marker, and fires.
 */
using System;
using System.Linq;
using GooglePlayGames;
using Unity.Notifications.Android;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using Xunit;

public class ProgressTests
{
    /// <summary>
    /// PlayerPrefs key holding the last gift time as DateTime.ToBinary text; SavedGiftDate reads it
    /// back and the interval test overwrites it to age the gift.
    /// </summary>
    const string GiftDate = "FreeGiftWasGivenDateDate";
    /// <summary>
    /// Ball fired by the last Throw call, kept so the next call steers past it instead of back
    /// toward it.
    /// </summary>
    static GameObject thrown;


    // Hops on to the next quest object and throws when its marker says a goal (or a miss).
    static void Throw(bool goal)
    {
        // Bounded to 2000 passes and ends once the player touches a ball; if the bound runs out
        // first, the GetComponent call below fails the test.
        for (int i = 0; i < 2000 && PlayerScore.instance.currentCollider == null; i++)
        {
            var q = Game.Quest();
            if (q == thrown) q = null;
            // Distance along z from the player to the target, 0 when there is none.
            float ahead = q == null ? 0 : Scenes.Spot(q).z - Game.Player.z;
            // With no target, taps continue until the player reaches z 14; with one, only while it
            // is over 2.5 ahead and the player is under z 26, otherwise the host just steps. A
            // target at x -1 and z 10 with the player at z 5 (ahead 5) gives "tap left".
            if (q == null ? Game.Player.z < 14 : ahead > 2.5f && Game.Player.z < 26)
                Game.Do("tap " + (q != null && Scenes.Spot(q).x < 0 ? "left" : "right") + " wait 0.2");
            else Host.Step();
        }
        var ball = PlayerScore.instance.currentCollider.GetComponent<AmerFootballBallToNet>();
        thrown = ball.gameObject;
        // A goal needs the marker within 1.5 of centre and a miss needs it past 2.5, so a marker
        // between them is waited out for up to 5 seconds.
        Assert.True(Game.Until(() => goal ? Math.Abs(ball.marker.localPosition.x) < 1.5f : Math.Abs(ball.marker.localPosition.x) > 2.5f, 5f));
        Game.Do("press ActionButton wait 0.7");
    }

    static DateTime SavedGiftDate => DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(GiftDate)));

    [Fact]
    public void FiveHitsCompleteTheQuest()
    {
        Game.Returning();
        Game.Do("tap right");
        for (int hit = 1; hit <= 4; hit++)
        {
            Throw(true);
            Assert.Equal(hit + "/5", Game.Text("challengeScoreText"));
            Assert.Equal(hit, PlayerPrefs.GetInt("ChallengeScore"));
        }
        // Coins are read before the fifth hit so the quest reward is measured as a 50 coin rise.
        int coins = GameManager.instance.coins;
        Throw(true);
        // The reward lands after the throw, so the test polls up to 10 seconds for the new quest
        // text.
        Assert.True(Game.Until(() => Game.Text("nextFreeGiftInText").StartsWith("new quest"), 10f));
        Assert.Equal(1, PlayerPrefs.GetInt("HowManyQuestsDone"));
        Assert.Equal(1, PlayGamesPlatform.BestScores.Values.Single());
        Assert.Equal(0, PlayerPrefs.GetInt("ChallengeScore"));
        Assert.Equal(coins + 50, GameManager.instance.coins);
        Assert.Equal(coins + 50, PlayerPrefs.GetInt("CoinHighScore"));
        Assert.Equal("new quest" + Environment.NewLine + "'score field goals'", Game.Text("nextFreeGiftInText"));
    }

    /// <summary>
    /// A miss at 0/5 leaves the run going; a miss after one hit ends it and resets the saved score
    /// to 0.
    /// </summary>
    [Fact]
    public void AMissEndsTheRunOnlyAfterAHit()
    {
        Game.Returning();
        Game.Do("tap right");
        Throw(false);
        Assert.False(GameManager.instance.isDead);
        Assert.Equal("0/5", Game.Text("challengeScoreText"));
        Throw(true);
        Assert.Equal(1, PlayerPrefs.GetInt("ChallengeScore"));
        Throw(false);
        Assert.True(GameManager.instance.isDead);
        Assert.Equal(0, PlayerPrefs.GetInt("ChallengeScore"));
    }

    // Once the gift's panel ends, freed slot 1 takes the next offer; they come in the saved lists' order, and once
    // empty a list is rebuilt and saved. Slot 2 shows the quest's score by turns, and never beside a sale in slot 1.
    [Fact]
    public void SlotOffersRotateUntilRateUsAndTheListIsRebuilt()
    {
        // Exactly one of these five offers must show at each death, or Single fails.
        string[] slots = { "freeGiftReady_Button", "buyCharacterForCoins_Plashka", "adsToCoins_Button", "freeGift_Plashka", "appStore_Button" };
        string ad = "adsToCoins_Button: get ~", shown = "", quests = "";
        Game.Returning();
        for (int death = 1; death <= 9; death++)
        {
            if (death > 1) Game.Do("press ContinueButton wait 0.2");
            Game.Die();
            string slot = slots.Single(Game.Shown);
            shown += slot + ": " + Host.Find(slot).GetComponentInChildren<UnityEngine.UI.Text>().text + "\n";
            // Nine deaths give quest, none, quest, none, quest, none, quest, none, none; the last
            // is the sale in slot 1.
            quests += Game.Shown("challenge_Plashka") ? Game.Text("challenge_PlashkaText") + "|" : "-|";
            // Rate us is shown at death 8; pressing it opens the store page checked below.
            if (death == 8) Game.Do("press appStore_Button");
            if (death > 1) continue;
            // The 8 second wait lets the gift's panel end so the freed slot's new offer can be
            // read.
            Game.Do("press freeGiftReady_Button wait 8");
            shown += "freed: " + slots.Single(Game.Shown) + "\n";
        }
        // No throws happen here, so every quest line shows the same saved score.
        string quest = "'score field goals'" + Environment.NewLine + PlayerPrefs.GetInt("ChallengeScore") + " / 5|";
        Assert.Equal(quest + "-|" + quest + "-|" + quest + "-|" + quest + "-|-|", quests);
        Assert.Equal(string.Join("\n", "freeGiftReady_Button: free gift", "freed: buyCharacterForCoins_Plashka",
            ad, ad, ad, ad, ad, "freeGift_Plashka: free gift in <size=110>5 </size>min", "appStore_Button: rate us",
            "buyCharacterForCoins_Plashka: 5000<size=60>~</size>\n"), shown);
        Assert.Equal("market://details?id=" + Application.identifier, Application.openedUrls.Single());
        // Reads list n by its count key, then each name by index, joined with spaces.
        string Saved(int n) => string.Join(" ", Enumerable.Range(0, PlayerPrefs.GetInt("ListWithAllEvents_Slot" + n + "_numberOfEvents"))
            .Select(i => PlayerPrefs.GetString("ListWithAllEvents_Slot" + n + "_eventsNames" + i)));
        Assert.Equal("adsToCoins adsToCoins adsToCoins adsToCoins adsToCoins freeGiftIn", Saved(1));
        Assert.Equal("challengeScore", Saved(2));
    }

    // Gift n comes after its interval (ready once under a minute is left), worth the coin price first, then 100-300.
    [Fact]
    public void FreeGiftsComeAtGrowingIntervals()
    {
        Game.Returning();
        Game.Die();
        Assert.Equal("free gift", Game.Text("freeGiftReady_ButtonText"));
        // The first gift pays the 5000 coin price of a character.
        Game.Do("press freeGiftReady_Button wait 5");
        Assert.Equal(5000, PlayerPrefs.GetInt("CoinHighScore"));
        Assert.Equal("free gift in <size=110>5 </size>min", Game.Text("nextFreeGiftInText"));
        // The reminder fires 5 minutes 59 seconds after the saved gift time.
        Assert.Equal(SavedGiftDate + new TimeSpan(0, 5, 59), AndroidNotificationCenter.Scheduled.Single().notification.FireTime);
        // Intervals for gifts 2 to 7, indexed by gift - 2.
        int[] minutes = { 5, 15, 30, 60, 120, 180 };
        for (int gift = 2; gift <= 7; gift++)
        {
            var interval = new TimeSpan(0, minutes[gift - 2], 59);
            // Leaves 30 seconds of the interval, under the one minute that counts as ready; for
            // gift 2 the saved time is now minus 5:29.
            var aged = DateTime.Now - interval + TimeSpan.FromSeconds(30);
            PlayerPrefs.SetString(GiftDate, aged.ToBinary().ToString());
            int coins = GameManager.instance.coins;
            Game.Do("press ContinueButton wait 0.2");
            Game.Die();
            Assert.True(Game.Shown("freeGiftReady_Button"));
            // The reminder stays scheduled until the gift is claimed, which clears it.
            Assert.Equal(aged + interval, AndroidNotificationCenter.Scheduled.Single().notification.FireTime);
            Game.Do("press freeGiftReady_Button");
            Assert.Empty(AndroidNotificationCenter.Scheduled);
            Assert.Contains(GameManager.instance.coins - coins, new[] { 100, 150, 200, 250, 300 });
            Assert.Equal(GameManager.instance.coins, PlayerPrefs.GetInt("CoinHighScore"));
            Assert.Equal(gift, PlayerPrefs.GetInt("FreeGiftNumber"));
        }
        // After gift 7 the next interval is 180 minutes, shown as 3 h 0 min.
        Game.Do("wait 5");
        Assert.Equal("free gift in <size=110>3 </size>h <size=110>0 </size>min", Game.Text("nextFreeGiftInText"));
        Assert.Equal(SavedGiftDate + new TimeSpan(0, 180, 59), AndroidNotificationCenter.Scheduled.Single().notification.FireTime);
    }

    /// <summary>
    /// The third death shows the ad slot; the rewarded video adds 100 to the gift's 5000.
    /// </summary>
    [Fact]
    public void AnAdGivesAHundredCoins()
    {
        Game.Returning();
        Game.Die();
        Game.Do("press freeGiftReady_Button wait 8 press ContinueButton wait 0.2");
        Game.Die();
        Game.Do("press ContinueButton wait 0.2");
        Game.Die();
        Game.Do("press adsToCoins_Button");
        Assert.Equal("rewardedVideo", Advertisement.Shown.Single());
        Assert.Equal(5100, GameManager.instance.coins);
        Assert.Equal(5100, PlayerPrefs.GetInt("CoinHighScore"));
    }

    /// <summary>
    /// Both buttons must build a new GameplayController, clear the death and hide the progress
    /// panel.
    /// </summary>
    [Theory]
    [InlineData("RestartButton")]
    [InlineData("ContinueButton")]
    public void RestartAndContinueReloadTheScene(string button)
    {
        Game.Returning();
        Game.Die();
        var before = GameplayController.instance;
        Game.Do("press " + button + " wait 0.2");
        Assert.NotSame(before, GameplayController.instance);
        Assert.False(GameManager.instance.isDead);
        Assert.False(Game.Shown("progressPanel"));
        Assert.Contains("GAME RESTARTED. SCORE SETTED", Game.Log);
    }

    // A test device (by its name) sends none of the counted events; the device model goes out from any.
    [Theory]
    [InlineData("", "AndroidDevice language gameStartedFirstTime | gameStarted userTakeFreeGift")]
    [InlineData("GoroiPhone6s", "AndroidDevice | ")]
    public void AnalyticsEventsNoneFromATestDevice(string device, string expected)
    {
        // Cleared in finally so later tests see no device name.
        Environment.SetEnvironmentVariable("UNITY_DEVICE_NAME", device);
        try
        {
            Game.Fresh();
            Game.Launch();
            // The expected strings show the recorded list starting over with the second launch.
            string first = string.Join(" ", Analytics.Events.Select(e => e.name));
            HighScoreCounter.instance.SetControlTipsState(0);
            Game.Launch();
            Game.Die();
            Game.Do("press freeGiftReady_Button");
            Assert.Equal(expected, first + " | " + string.Join(" ", Analytics.Events.Select(e => e.name)));
        }
        finally { Environment.SetEnvironmentVariable("UNITY_DEVICE_NAME", null); }
    }
}
