/*
 * Tests the shop, coin and store purchases, random character mode, settings, pause, sharing, the
 * leaderboard and development build readouts by scripting input and reading UI text, PlayerPrefs,
 * the log and API recorders. PaidStore is a fake billing store swapped in through
 * UnityPurchasing.billingStore; without it the shop logs a failed purchase.
 * GiftCoinsAndACharacterOffer brings a run to the point where the gift's 5000 coins are held and a
 * character is offered for coins. Screenshot and Confetti read the shared image file and the
 * purchase effect.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
    // A store that takes payment.
    class PaidStore : IBillingStore
    {
        /// <summary>
        /// Every product gets a $2.49 USD price, with its id as both title and description.
        /// </summary>
        public ProductMetadata Describe(ProductDefinition p) => new ProductMetadata("$2.49", p.id, p.id, "USD", 2.49m);
        public string Receipt(ProductDefinition p) => null;
        /// <summary>
        /// Every purchase succeeds with a receipt naming the product; the reason is set only
        /// because an out parameter must be assigned.
        /// </summary>
        public string Purchase(ProductDefinition p, out PurchaseFailureReason reason) { reason = PurchaseFailureReason.Unknown; return "receipt " + p.id; }
    }

    /// <summary>
    /// File the share button writes; restart and quit must delete it.
    /// </summary>
    static string Screenshot => Path.Combine(Application.temporaryCachePath, "shared img.png");
    /// <summary>
    /// Whether the first confetti clone's particles are playing; First throws if none was spawned.
    /// </summary>
    static bool Confetti => Host.Objects.First(g => g.name == "Konfeti(Clone)").GetComponentInChildren<ParticleSystem>().isPlaying;


    /// <summary>
    /// The default store refuses payment, so the viking boy stays unowned and the shop stays open;
    /// the owned footballer shows no price and closing starts with it.
    /// </summary>
    [Fact]
    public void ShopBrowsesShowsPricesRefusesUnpaidAndStartsWithOwned()
    {
        Game.Returning();
        Game.Do("press OpenShopButton");
        Assert.True(GameManager.instance.shopMode);
        Assert.Equal("footballer", Game.Text("characterNameShopText"));
        Game.Do("swipe left wait 0.3");
        Assert.Equal("viking boy", Game.Text("characterNameShopText"));
        Assert.Equal("$1.99", Game.Text("characterRealMoneyPriceText"));
        Game.Do("press CloseShopStartButton wait 1");
        Assert.Contains("Shop. Purchasing. fail.", Game.Log);
        Assert.Equal(0, PlayerPrefs.GetInt("viking_boy", 0));
        Assert.True(Game.Shown("shopPanel"));
        Game.Do("swipe right wait 0.3");
        Assert.Equal("footballer", Game.Text("characterNameShopText"));
        Assert.Equal("", Game.Text("characterRealMoneyPriceText"));
        Game.Do("press CloseShopStartButton");
        Assert.False(Game.Shown("shopPanel"));
        Assert.True(Game.Shown("OpenShopButton"));
        Assert.False(GameManager.instance.shopMode);
        Assert.Equal("american_football_player", PlayerPrefs.GetString("Character"));
    }

    // A first launch, the tutorial done and the gift's coins taken: once the gift's panel ends, the freed slot offers a character for them.
    static void GiftCoinsAndACharacterOffer()
    {
        Game.Returning();
        Game.Die();
        Game.Do("press freeGiftReady_Button wait 8");
    }

    // Random mode works through the saved list of owned characters, then rebuilds it: they come by turns.
    [Fact]
    public void RandomModeTakesOwnedCharactersByTurnsThenAChosenOneStarts()
    {
        GiftCoinsAndACharacterOffer();
        string bought = Shop.instance.characterSystemName;
        // After the coin purchase, the shop is closed in random mode.
        Game.Do("press BuyCharacterForCoins wait 0.3 press BuyCharacterForCoins wait 1 press OpenShopButton press CloseShopRandomButton wait 1");
        Assert.DoesNotContain("Exception", Game.Log);
        Assert.Contains("Shop. random selection mode.", Game.Log);
        string[] owned = { "american_football_player", bought }, turns = new string[3];
        turns[0] = Shop.instance.characterSystemName;
        // Each relaunch takes the next character from the saved list.
        for (int i = 1; i < 3; i++) { Game.Launch(); turns[i] = Shop.instance.characterSystemName; }
        Assert.DoesNotContain("Exception", Game.Log);
        Assert.Contains(turns[0], owned);
        // With two owned characters the turns alternate, so the third repeats the first once the
        // list is rebuilt.
        Assert.Equal(owned.Single(c => c != turns[0]), turns[1]);
        Assert.Equal(turns[0], turns[2]);
        Game.Do("press OpenShopButton");
        var all = Shop.instance.listCharactersAll;
        // Swiping left moves to a higher index in the full list, so a target at a lower index
        // needs right swipes; at most 5 are tried.
        string toward = all.IndexOf(turns[1]) < all.IndexOf(Shop.instance.characterSystemName) ? "right" : "left";
        for (int i = 0; i < 5 && Shop.instance.characterSystemName != turns[1]; i++) Game.Do("swipe " + toward + " wait 0.3");
        Game.Do("press CloseShopStartButton wait 1");
        // Choosing a character resets the random index and makes it the next launch's character.
        Assert.Equal(0, PlayerPrefs.GetInt("RandomSelectionInShopIndex"));
        Game.Launch();
        Assert.Equal(turns[1], Shop.instance.characterSystemName);
    }

    /// <summary>
    /// With PaidStore the same swipe and buy unlocks the viking boy, plays confetti and sets
    /// product index 1.
    /// </summary>
    [Fact]
    public void PaidStoreUnlocksTheCharacterWithConfetti()
    {
        Game.Returning();
        UnityPurchasing.billingStore = new PaidStore();
        Game.Do("press OpenShopButton swipe left wait 0.3 press CloseShopStartButton wait 0.3");
        Assert.Equal(1, PlayerPrefs.GetInt("viking_boy", 0));
        Assert.True(Confetti);
        Assert.Equal(1, Shop.instance.currentProductCharacter_Index);
    }

    [Fact]
    public void CharacterBoughtForCoinsThenCoinShortageShown()
    {
        GiftCoinsAndACharacterOffer();
        Assert.Equal(new[] { "viking_boy", "viking_girl", "hockey_player" }, Shop.instance.listCharactersWeCanBuyWithCoins);
        Assert.Equal("5000<size=60>~</size>", Game.Text("characterCoinPriceText"));
        string bought = Shop.instance.characterSystemName;
        int coins = GameManager.instance.coins;
        Game.Do("press BuyCharacterForCoins wait 0.3");
        Assert.Equal(coins - 5000, GameManager.instance.coins);
        Assert.Equal(coins - 5000, PlayerPrefs.GetInt("CoinHighScore"));
        Assert.Equal(1, PlayerPrefs.GetInt(bought));
        Assert.True(Confetti);
        // The loop restarts at least once, since the buy offer is already showing, then up to 9
        // runs until it is shown again.
        for (int i = 0; i < 9 && (i == 0 || !Game.Shown("BuyCharacterForCoins")); i++) { Game.Do("press RestartButton wait 0.2"); Game.Die(); }
        Assert.Equal(2, Shop.instance.listCharactersWeCanBuyWithCoins.Count);
        Assert.DoesNotContain(bought, Shop.instance.listCharactersWeCanBuyWithCoins);
        // A shortfall shows the missing coins; holding 100 gives
        // "4900<size=60>~</size><color=white> to go</color>".
        Assert.Equal((5000 - GameManager.instance.coins) + "<size=60>~</size><color=white> to go</color>", Game.Text("characterCoinPriceText"));
    }

    /// <summary>
    /// Both switches go off at once and must stay off, with "off" labels, after a relaunch.
    /// </summary>
    [Fact]
    public void SettingsToggleShadowsAndSoundsAndKeepThem()
    {
        Game.Returning();
        Game.Die();
        Game.Do("press SettingsButton");
        Assert.True(Game.Shown("settingsPanel"));
        Game.Do("press ShadowButton press SoundsButton");
        Assert.Equal(LightShadows.None, UnityEngine.Object.FindObjectOfType<Light>().shadows);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("ShadowState"));
        Game.Do("press CloseSettingsButton");
        Assert.True(Game.Shown("progressPanel"));
        Game.Launch();
        Assert.Equal(LightShadows.None, UnityEngine.Object.FindObjectOfType<Light>().shadows);
        Assert.Equal("off", Game.Text("shadowStateText"));
        Assert.Equal("off", Game.Text("soundsStateText"));
        Assert.Equal(0f, AudioListener.volume);
    }

    [Fact]
    public void PauseShowsPanelAndResumeCountsDown()
    {
        Game.Returning();
        Game.Do("tap right pause");
        Assert.True(GameManager.instance.gamePaused);
        Assert.True(Game.Shown("pausePanelIcon"));
        Game.Do("resume");
        var shown = new System.Collections.Generic.List<string>();
        Game.Until(() =>
        {
            // Each distinct digit is recorded while the countdown runs; polling stops when the
            // pause panel hides or after 5 seconds.
            if (Game.Shown("pausePanelDigitsText") && !shown.Contains(Game.Text("pausePanelDigitsText"))) shown.Add(Game.Text("pausePanelDigitsText"));
            return !Game.Shown("pausePanel");
        }, 5);
        Assert.Equal(new[] { "3", "2", "1" }, shown);
        Assert.False(GameManager.instance.gamePaused);
    }

    [Fact]
    public void ShareWritesAndSharesOnlyForAnOwnedCharacterAndRestartRemovesIt()
    {
        Game.Returning();
        // Sharing from an unowned character writes and shares nothing.
        Game.Do("press OpenShopButton swipe left wait 0.3 press ShareButton wait 0.1");
        Assert.Empty(NativeShare.Shared);
        Game.Do("swipe right wait 0.3 press ShareButton wait 0.1");
        Assert.Equal(Screenshot, Assert.Single(NativeShare.Shared).files.Single());
        Assert.True(File.Exists(Screenshot));
        Game.Do("press CloseShopStartButton");
        Game.Die();
        Game.Do("press RestartButton");
        Assert.False(File.Exists(Screenshot));
    }

    [Fact]
    public void LeaderboardButtonShowsTheLeaderboard()
    {
        Game.Returning();
        Game.Die();
        Game.Do("press LeaderboardButton");
        Assert.Equal("YOUR_ANDROID_LEADERBOARD_ID", Assert.Single(GooglePlayGames.PlayGamesPlatform.ShownLeaderboards));
    }

    /// <summary>
    /// A normal launch hides both readouts; setting UNITY_DEVELOPMENT_BUILD to 1 shows them and the
    /// wipe button, and finally clears it again.
    /// </summary>
    [Fact]
    public void DevelopmentBuildShowsReadoutsAndWipesSavedProgress()
    {
        Game.Fresh();
        Game.Launch();
        Assert.False(Game.Shown("fpsText"));
        Assert.False(Game.Shown("deletePlayerPrefsButton"));
        Environment.SetEnvironmentVariable("UNITY_DEVELOPMENT_BUILD", "1");
        try
        {
            Game.Launch();
            Assert.Equal("60", Game.Text("fpsText"));
            // The start time readout shows Time.time rounded down to whole seconds.
            Assert.Equal(Mathf.FloorToInt(Time.time).ToString(), Game.Text("gameStartTimeText"));
            Assert.True(PlayerPrefs.HasKey("TimesGameWasPlayed"));
            Game.Do("press deletePlayerPrefsButton");
            Assert.False(PlayerPrefs.HasKey("TimesGameWasPlayed"));
        }
        finally { Environment.SetEnvironmentVariable("UNITY_DEVELOPMENT_BUILD", null); }
    }

    /// <summary>
    /// Quitting deletes the shared image just as a restart does.
    /// </summary>
    [Fact]
    public void QuitRemovesTheScreenshot()
    {
        Game.Returning();
        Game.Do("press OpenShopButton press ShareButton wait 0.1");
        Assert.True(File.Exists(Screenshot));
        Game.Do("quit");
        Assert.False(File.Exists(Screenshot));
    }
}
