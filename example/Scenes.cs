// Scene builders for MainMenu (build index 0) and Gameplay (1): the game's scripts on plain objects,
// added in the wake order that the scripts need, with every field that they read set.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Button backings use Pressed and faces use Unpressed. The palette images below carry these
    /// colours, and the inactive and animation colours go straight to ColorManager.
    /// </summary>
    static readonly Color Pressed = new Color(0.1f, 0.4f, 0.7f), Unpressed = new Color(0.2f, 0.6f, 1f);
    static readonly Color SettingsPressed = new Color(0.2f, 0.7f, 0.4f), Palette3Pressed = new Color(0.7f, 0.3f, 0.1f);
    static readonly Color Palette3Unpressed = new Color(1f, 0.5f, 0.2f), Palette3Animation = new Color(1f, 0.8f, 0.3f);
    static readonly Color InactivePressed = new Color(0.4f, 0.4f, 0.4f), InactiveUnpressed = new Color(0.6f, 0.6f, 0.6f);
    static readonly Color Background = new Color(0.1f, 0.1f, 0.15f), PanelColor = new Color(0f, 0f, 0f, 0.8f);
    /// <summary>
    /// Clear is fully transparent white and is used by the control-tip panels, while their fingers
    /// are white.
    /// </summary>
    static readonly Color CoinColor = new Color(1f, 0.85f, 0.2f), Clear = new Color(1f, 1f, 1f, 0f);

    /// <summary>
    /// The tap area's name is shared with Program, which finds it to send touches and leaves it out
    /// of the pressable list.
    /// </summary>
    public const string TapArea = "TapArea";

    /// <summary>
    /// Quests are found by tag and coins by name, with "(Clone)" stripped so that instantiated
    /// copies of the "Coin" prefab match.
    /// </summary>
    public static bool IsCoinOrQuest(GameObject g) => g.CompareTag("ChallengeObject") || g.name.Replace("(Clone)", "") == "Coin";

    // ---- where the player meets a coin or quest object (a quest's trigger lies in its ball's lane)
    public static Vector3 Spot(GameObject g)
    {
        var box = g.GetComponent<BoxCollider>();
        // For a tagged quest the point is its trigger centre in world space, which the quest
        // prefab puts 1 above its root: an unrotated, unscaled quest at (3, 0, 20) gives (3, 1,
        // 20). Coins, and quests without a box, use their own position.
        return box != null && g.CompareTag("ChallengeObject") ? g.transform.TransformPoint(box.center) : g.transform.position;
    }

    public static void Register()
    {
        // Each builder is registered under its scene name and build index. BuildGameplay also
        // builds the prefabs each time it runs.
        Host.RegisterScene("MainMenu", 0, BuildMainMenu);
        Host.RegisterScene("Gameplay", 1, BuildGameplay);
    }

    static Image Img(string name, Transform parent, Color color)
    {
        // Img and Txt each create a child object through Obj and add one UI component with the
        // given colour.
        var image = Obj(name, parent).AddComponent<Image>();
        image.color = color;
        return image;
    }

    static Text Txt(string name, Transform parent, Color color)
    {
        var text = Obj(name, parent).AddComponent<Text>();
        text.color = color;
        return text;
    }

    static GameObject Animated(GameObject go) { go.AddComponent<Animator>(); return go; }

    // ---- a raised backing with its face as child 0; the face's script is added last (`late`)
    static GameObject Btn(List<(GameObject, Type)> late, Transform parent, string back, string face, Type script, string tag = null)
    {
        // Callers get the backing back and reach the face with GetChild(0); only the face takes
        // the tag.
        var backing = Img(back, parent, Pressed).gameObject;
        var top = Img(face, backing.transform, Unpressed).gameObject;
        if (tag != null) top.tag = tag;
        // The face script is not added here but queued in late, which BuildGameplay drains after
        // every manager exists.
        late.Add((top, script));
        return backing;
    }

    // ---- a progress slot and its same-named face, created first so that Host.Find gives the face
    static GameObject Slot(List<(GameObject, Type)> late, Transform parent, string name)
    {
        // The face is made with no parent and moved under the slot afterwards, so it is created
        // before the slot yet still ends up as its child.
        var face = Img(name, null, Unpressed).gameObject;
        var slot = Animated(Img(name, parent, Palette3Pressed).gameObject);
        face.transform.SetParent(slot.transform, false);
        // Each slot face holds a text named after the slot plus "Text", and it later gets
        // UIProgressButton.
        Txt(name + "Text", face.transform, Color.white);
        late.Add((face, typeof(UIProgressButton)));
        return slot;
    }

    /// <summary>
    /// The clip is mono at 1000 samples a second, so its length is seconds times 1000 samples, cut
    /// to a whole number: 3 seconds gives 3000 samples.
    /// </summary>
    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);

    /// <summary>
    /// The field is looked up by name among the non-public instance fields of the runtime type. If
    /// none matches, GetField returns null and the call throws.
    /// </summary>
    static void SetPrivate(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);

    static void BuildMainMenu()
    {
        // The managers come before the title and the controller, in the order the scripts wake.
        // The controller is given the title object, not its Text.
        Obj("GameManager", null, typeof(GameManager));
        Obj("HighScoreCounter", null, typeof(HighScoreCounter));
        Obj("DebugManager", null, typeof(DebugManager));
        Obj("IAPManager", null, typeof(IAPManager));
        Obj("Leaderboard", null, typeof(Leaderboard));
        var title = Animated(Txt("gameNameText", Obj("Canvas", null).transform, Color.white).gameObject);
        // The text is a placeholder, and the title object also carries an Animator.
        title.GetComponent<Text>().text = "title";
        Obj("MainMenuController", null).AddComponent<MainMenuController>().gameNameText = title;
    }

    static void BuildGameplay()
    {
        // Prefabs are built first because several scripts below take them as fields.
        var p = BuildPrefabs();
        var late = new List<(GameObject, Type)>();

        // ---- world
        Obj("DirectionalLight", null, typeof(Light));
        // The camera is the child of cameraShakeNode, 12 up and 2 ahead of it. CameraMovement
        // later takes that node back through camera.transform.parent.
        var camera = Obj("MainCamera", Obj("cameraShakeNode", null).transform, new Vector3(0, 12, 2));
        // The player and FakePlayer both start at z 8, each with a Rigidbody.
        var player = Obj("Player", null, new Vector3(0, 0, 8), typeof(Rigidbody));
        var playerPrefabNode = Obj("playerPrefabNode", player.transform);
        var tempTransform = Obj("tempTransform", null);
        var fakePlayer = Obj("FakePlayer", null, new Vector3(0, 0, 8), typeof(Rigidbody));
        var colliderOnStart = Obj("colliderOnStart", fakePlayer.transform);
        // The trigger is 8 wide and 2.5 deep, so it covers x -4 to 4, wider than a row's two
        // platforms, which span 6 across.
        Box(colliderOnStart, Vector3.zero, new Vector3(8, 1, 2.5f));
        var backRemover = Obj("PlayerBackRemover", null, new Vector3(0, 0, 10));
        // At z 10 with depth 3, the back remover's trigger spans z 8.5 to 11.5, just ahead of the
        // player's starting z 8.
        Box(backRemover, Vector3.zero, new Vector3(1, 1, 3));
        var deleter = Obj("DeleteObstaclesCoins", null, typeof(Rigidbody));
        var deleteTop = Obj("deleteTop", deleter.transform);
        var deleteBottom = Obj("deleteBottom", deleter.transform);
        // Both delete triggers are 60 wide and 30 tall and centred on the deleter; they differ
        // only in depth, 1 and 3.
        Box(deleteTop, Vector3.zero, new Vector3(60, 30, 1));
        Box(deleteBottom, Vector3.zero, new Vector3(60, 30, 3));
        var spawner = Obj("SpawnManager", null, new Vector3(0, 0, 56));
        // The spawner sits at z 56 with a trigger 4 deep, spanning z 54 to 58, which is 48 ahead
        // of the player's start.
        Box(spawner, Vector3.zero, new Vector3(1, 1, 4));
        var location = Obj("LocationManager", null);
        // The shop stage is placed 100 up, apart from the play field.
        var stage = Obj("ShopStage", null, new Vector3(0, 100, 0));
        var scroller = Obj("charactersScroller", stage.transform);
        var detector = Obj("CharactersDetector", stage.transform);
        Box(detector, new Vector3(0, 1, 0), new Vector3(1, 2, 1));

        // ---- UI, away from the play field
        var canvas = Obj("Canvas", null, new Vector3(0, 1000, 0)).transform;
        // The palette holds sample buttons whose images ColorManager receives. It is hidden at the
        // very end, after every script has been added.
        var palette = Obj("ColorPalette", canvas);
        var uiButton = Img("uiButton", palette.transform, Pressed).gameObject;
        Img("uiButtonFace", uiButton.transform, Unpressed);
        var uiButtonFromSettings = Img("uiButtonFromSettings", palette.transform, SettingsPressed).gameObject;
        var palette1 = Img("buttonColorPalette_01", palette.transform, Pressed).gameObject;
        Img("buttonColorPalette_01Face", palette1.transform, Unpressed);
        var palette2 = Img("buttonColorPalette_02", palette.transform, SettingsPressed).gameObject;
        Img("buttonColorPalette_02Face", palette2.transform, Unpressed);
        var palette3 = Img("buttonColorPalette_03", palette.transform, Palette3Pressed).gameObject;
        Img("buttonColorPalette_03Face", palette3.transform, Palette3Unpressed);

        var timeText = Txt("timeText", canvas, Color.white);
        var coinText = Txt("coinText", canvas, CoinColor);
        var challengeScoreText = Txt("challengeScoreText", canvas, Color.white);
        Animated(coinText.gameObject);
        Animated(challengeScoreText.gameObject);
        // The tap area starts as a bare object, and its SwipeTapButton is added near the end.
        var tapArea = Obj(TapArea, canvas);
        Btn(late, canvas, "ActionButtonBack", "ActionButton", typeof(UIButton), "ActionButton");
        var openShopButton = Btn(late, canvas, "openShopButton", "OpenShopButton", typeof(UIButton), "OpenShopButton");
        // The name text sits on the open-shop button's face, which is child 0 of the returned
        // backing.
        var characterNameButtonText = Txt("characterNameButtonText", openShopButton.transform.GetChild(0), Color.white);

        var progressPanel = Obj("progressPanel", canvas);
        var progress = progressPanel.transform;
        Btn(late, progress, "RestartButtonBack", "RestartButton", typeof(UIButton), "RestartButton");
        Btn(late, progress, "ContinueButtonBack", "ContinueButton", typeof(UIButton), "ContinueButton");
        Btn(late, progress, "SettingsButtonBack", "SettingsButton", typeof(UIButton), "SettingsButton");
        Btn(late, progress, "LeaderboardButtonBack", "LeaderboardButton", typeof(UIButton), "LeaderboardButton");
        var adsToCoins = Slot(late, progress, "adsToCoins_Button");
        var freeGiftReady = Slot(late, progress, "freeGiftReady_Button");
        var challengeDoneGiftReady = Slot(late, progress, "challengeDoneGiftReady_Button");
        var appStore = Slot(late, progress, "appStore_Button");
        var freeGiftPlashka = Slot(late, progress, "freeGift_Plashka");
        var challengePlashka = Slot(late, progress, "challenge_Plashka");
        // The buy plashka is a plain image, not a Slot. Its Animator sits on the window inside it,
        // which also holds the buy button, the price text and the node for the shown character.
        var buyPlashka = Img("buyCharacterForCoins_Plashka", progress, Palette3Pressed).gameObject;
        var buyWindow = Animated(Obj("buyCharacterForCoins_Window", buyPlashka.transform));
        var buyBack = Btn(late, buyWindow.transform, "BuyCharacterForCoinsBack", "BuyCharacterForCoins", typeof(UIButton), "BuyCharacterForCoins");
        var buyCharacterForCoinsIcon = Img("buyCharacterForCoinsIcon", buyBack.transform.GetChild(0), Color.white).gameObject;
        var characterCoinPriceText = Txt("characterCoinPriceText", buyWindow.transform, CoinColor);
        var nodeForCharacterByForCoins = Obj("nodeForCharacterByForCoins", buyWindow.transform);
        // These three buttons are bare objects with no components, so they appear in neither the
        // pressable list nor the panels list.
        var sendEmailButton = Obj("sendEmailButton", progress);
        var gameInstagramButton = Obj("gameInstagramButton", progress);
        var gameFacebookButton = Obj("gameFacebookButton", progress);

        var eventPanel = Img("eventPanel", canvas, PanelColor).gameObject;
        var eventWindow = Animated(Obj("eventWindow", eventPanel.transform)).transform;
        var eventNameBG = Img("eventNameBG", eventWindow, Palette3Pressed);
        Txt("eventNameText", eventNameBG.transform, Color.white);
        var questsDoneBG = Img("questsDoneBG", eventWindow, Palette3Pressed);
        Txt("questsDoneText", questsDoneBG.transform, Color.white);
        var howManyEarnedBG = Obj("howManyEarnedBG", eventWindow);
        Animated(Txt("howManyEarnedText", howManyEarnedBG.transform, Color.white).gameObject);
        var nextFreeGiftInBG = Obj("nextFreeGiftInBG", eventWindow);
        Animated(Txt("nextFreeGiftInText", nextFreeGiftInBG.transform, Color.white).gameObject);
        // The gift box hangs straight off the canvas, not off the event panel.
        var giftBox = Animated(Obj("giftBox", canvas));

        var settingsPanel = Img("settingsPanel", canvas, PanelColor).gameObject;
        var settings = settingsPanel.transform;
        // The shadow, sounds and restore buttons get UISettingsButton faces, while closing
        // settings uses a plain UIButton.
        Btn(late, settings, "ShadowButtonBack", "ShadowButton", typeof(UISettingsButton), "ShadowButton");
        Btn(late, settings, "SoundsButtonBack", "SoundsButton", typeof(UISettingsButton), "SoundsButton");
        Btn(late, settings, "RestorePurchaseBack", "RestorePurchase", typeof(UISettingsButton), "RestorePurchase");
        Btn(late, settings, "CloseSettingsButtonBack", "CloseSettingsButton", typeof(UIButton), "CloseSettingsButton");
        var shadowStateText = Txt("shadowStateText", settings, Color.white);
        var soundsStateText = Txt("soundsStateText", settings, Color.white);
        var buildVersionText = Txt("buildVersionText", settings, Color.white);

        var shopPanel = Img("shopPanel", canvas, PanelColor).gameObject;
        var shop = shopPanel.transform;
        var characterNameShopText = Txt("characterNameShopText", shop, Color.white);
        // The backing is named restartFromShopButton while the face is CloseShopStartButton. Shop
        // gets the backing, and the start icon sits on the face.
        var restartFromShopButton = Btn(late, shop, "restartFromShopButton", "CloseShopStartButton", typeof(UIButton), "CloseShopStartButton");
        var closeShopStartIcon = Img("closeShopStartIcon", restartFromShopButton.transform.GetChild(0), Color.white).gameObject;
        var characterRealMoneyPriceText = Txt("characterRealMoneyPriceText", shop, CoinColor);
        Btn(late, shop, "CloseShopRandomButtonBack", "CloseShopRandomButton", typeof(UIButton), "CloseShopRandomButton");
        var shareToSocialButton = Btn(late, shop, "shareToSocialButton", "ShareButton", typeof(UIButton), "ShareButton");

        var pausePanel = Obj("pausePanel", canvas);
        var pausePanelIcon = Img("pausePanelIcon", pausePanel.transform, Color.white).gameObject;
        var pausePanelDigitsText = Txt("pausePanelDigitsText", pausePanel.transform, Color.white);

        var controlTipsPanel = Obj("controlTipsPanel", canvas);
        var tips = controlTipsPanel.transform;
        // The tip panels are transparent and the fingers are white. PrintScreen lists both, since
        // their names contain "panel" or end with "Finger".
        var rightPanel = Img("rightPanel", tips, Clear).gameObject;
        var leftPanel = Img("leftPanel", tips, Clear).gameObject;
        var bottomPanel = Img("bottomPanel", tips, Clear).gameObject;
        var rightFinger = Img("rightFinger", tips, Color.white).gameObject;
        var leftFinger = Img("leftFinger", tips, Color.white).gameObject;
        var bottomFinger = Img("bottomFinger", tips, Color.white).gameObject;

        // The fade panel is held in no public field; FadeInOut gets it through SetPrivate below.
        var fadePanel = Img("fadePanel", canvas, Background).gameObject;
        var jumpButton = Obj("JumpButton", canvas);
        var deltaPositionText = Txt("deltaPositionText", jumpButton.transform, Color.white);

        // ---- scripts, in wake order
        var debug = Obj("DebugManager", null).AddComponent<DebugManager>();
        // The FPS display shares the debug object, and every debug text sits on the canvas.
        debug.gameObject.AddComponent<FPSDisplay>();
        debug.leaderboardText = Txt("leaderboardText", canvas, Color.white);
        debug.iapText = Txt("iapText", canvas, Color.white);
        debug.gameStartTimeText = Txt("gameStartTimeText", canvas, Color.white);
        debug.speedText = Txt("speedText", canvas, Color.white);
        debug.fpsText = Txt("fpsText", canvas, Color.white);
        debug.tempText = Txt("tempText", canvas, Color.white);
        debug.deletePlayerPrefsButton = Obj("deletePlayerPrefsButton", canvas, typeof(Image), typeof(UnityEngine.UI.Button));
        // The delete button is wired straight to DeletePlayerPrefs, so pressing it calls that
        // method.
        debug.deletePlayerPrefsButton.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(debug.DeletePlayerPrefs);
        Obj("HighScoreCounter", null, typeof(HighScoreCounter));
        Obj("AnalyticsManager", null, typeof(AnalyticsManager));

        var colors = Obj("ColorManager", null).AddComponent<ColorManager>();
        // ColorManager receives the palette objects and the shop panel, along with the fixed
        // colours defined at the top of the file.
        colors.uiButton = uiButton;
        colors.uiButtonFromSettings = uiButtonFromSettings;
        colors.buttonColorPalette_01 = palette1;
        colors.buttonColorPalette_02 = palette2;
        colors.buttonColorPalette_03 = palette3;
        colors.shopPanel = shopPanel;
        colors.uiButtonInactiveColor_Pressed = InactivePressed;
        colors.uiButtonInactiveColor_Unpressed = InactiveUnpressed;
        colors.buttonColorPalette03_Animation = Palette3Animation;
        colors.bgColor = Background;

        Obj("NotificationManager", null, typeof(NotificationManager));
        Obj("AdManager", null, typeof(AdManager));
        Obj("IAPManager", null, typeof(IAPManager));
        Obj("Leaderboard", null, typeof(Leaderboard));

        var audio = Obj("AudioManager", null).AddComponent<AudioManager>();
        // Three separate AudioSources live on the one manager object, one for each field.
        audio.audioBGSource = audio.gameObject.AddComponent<AudioSource>();
        audio.audioSource = audio.gameObject.AddComponent<AudioSource>();
        audio.audioSourceFootSteps = audio.gameObject.AddComponent<AudioSource>();
        // Every public instance field is filled according to its type. A single clip lasts 3
        // seconds, an array holds one 1-second clip, and a list holds two 60-second clips named
        // after the field plus 1 and 2. Fields of any other type, such as the AudioSources set
        // above, are left as they are.
        foreach (var f in typeof(AudioManager).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.FieldType == typeof(AudioClip)) f.SetValue(audio, Clip(f.Name, 3f));
            else if (f.FieldType == typeof(AudioClip[])) f.SetValue(audio, new[] { Clip(f.Name, 1f) });
            else if (f.FieldType == typeof(List<AudioClip>)) f.SetValue(audio, new List<AudioClip> { Clip(f.Name + "1", 60f), Clip(f.Name + "2", 60f) });
        }

        var settingsController = Obj("SettigsController", null).AddComponent<SettigsController>();
        settingsController.buildVersionText = buildVersionText;
        settingsController.shadowStateText = shadowStateText;
        settingsController.soundsStateText = soundsStateText;
        Obj("ShareToSocialPlatforms", null, typeof(ShareToSocialPlatforms));

        // PlayerAnimation is added before PlayerScore, and PlayerScore is the component Program
        // finds to report the field.
        player.AddComponent<PlayerAnimation>();
        var score = player.AddComponent<PlayerScore>();
        score.tempTransform = tempTransform.transform;
        // The coin particle field gets the whole particle prefab root, which carries
        // DestroyByTime, not a ParticleSystem component.
        score.coinParticleSystem = p.coinParticles;

        // For the four progress buttons and two of the plashkas, the controller gets the slot
        // roots, not their faces.
        var gc = Obj("GameplayController", null).AddComponent<GameplayController>();
        gc.timeText = timeText;
        gc.coinText = coinText;
        gc.challengeScoreText = challengeScoreText;
        gc.eventNameBG = eventNameBG;
        gc.questsDoneBG = questsDoneBG;
        gc.howManyEarnedBG = howManyEarnedBG;
        gc.nextFreeGiftInBG = nextFreeGiftInBG;
        gc.progressPanel = progressPanel;
        gc.eventPanel = eventPanel;
        gc.settingsPanel = settingsPanel;
        gc.shopPanel = shopPanel;
        gc.pausePanel = pausePanel;
        gc.adsToCoins_Button = adsToCoins;
        gc.freeGiftReady_Button = freeGiftReady;
        gc.challengeDoneGiftReady_Button = challengeDoneGiftReady;
        gc.appStore_Button = appStore;
        gc.freeGift_Plashka = freeGiftPlashka;
        gc.сhallenge_Plashka = challengePlashka;
        gc.buyCharacterForCoins_Plashka = buyPlashka;
        gc.openShopButton = openShopButton;
        gc.sendEmailButton = sendEmailButton;
        gc.gameInstagramButton = gameInstagramButton;
        gc.gameFacebookButton = gameFacebookButton;
        gc.pausePanelIcon = pausePanelIcon;
        gc.pausePanelDigitsText = pausePanelDigitsText;
        gc.giftBox = giftBox;

        var tipsManager = Obj("ControlTipsManager", null).AddComponent<ControlTipsManager>();
        tipsManager.controlTipsPanel = controlTipsPanel;
        tipsManager.leftPanel = leftPanel;
        tipsManager.rightPanel = rightPanel;
        tipsManager.bottomPanel = bottomPanel;
        tipsManager.leftFinger = leftFinger;
        tipsManager.rightFinger = rightFinger;
        tipsManager.bottomFinger = bottomFinger;

        // One 1-by-1 texture backs three separate sprites, each covering the whole texture with a
        // centred pivot.
        var icon = new Texture2D(1, 1);
        Sprite IconSprite() => Sprite.Create(icon, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        var shopScript = Obj("Shop", null).AddComponent<Shop>();
        shopScript.playerPrefabNode = playerPrefabNode.transform;
        shopScript.nodeForCharacterByForCoins = nodeForCharacterByForCoins.transform;
        shopScript.characterNameShopText = characterNameShopText;
        shopScript.closeShopStartIcon = closeShopStartIcon;
        shopScript.buyCharacterForCoinsIcon = buyCharacterForCoinsIcon;
        shopScript.startIcon = IconSprite();
        shopScript.lockedIcon = IconSprite();
        shopScript.emptyIcon = IconSprite();
        shopScript.characterRealMoneyPriceText = characterRealMoneyPriceText;
        shopScript.characterCoinPriceText = characterCoinPriceText;
        shopScript.characterNameButtonText = characterNameButtonText;
        // These are the five character prefabs from BuildPrefabs, each tagged "Player" with an
        // Animator on its root.
        shopScript._vikingBoy = p.vikingBoy;
        shopScript._vikingGirl = p.vikingGirl;
        shopScript._hockeyPlayer = p.hockeyPlayer;
        shopScript._hockeyReferee = p.hockeyReferee;
        shopScript._americanFootballPlayer = p.footballPlayer;
        shopScript.restartFromShopButton = restartFromShopButton;
        shopScript.shareToSocialButton = shareToSocialButton;
        shopScript.shopPanel = shopPanel;
        shopScript.konfetiParticleSystem = p.konfeti;

        Obj("ChallengesManager", null, typeof(ChallengesManager));
        // SpeedCounter is given the real player's transform, not FakePlayer's.
        Obj("SpeedCounter", null).AddComponent<SpeedCounter>().playerTransform = player.transform;

        var lm = location.AddComponent<LocationManager>();
        lm.vikingsOceanTexture = new Texture2D(1, 1);
        lm.vikingsOceanNightTexture = new Texture2D(1, 1);
        lm.vikingsOceanColor = new Color(0.2f, 0.5f, 0.7f);
        lm.vikingsOceanNightColor = new Color(0.05f, 0.1f, 0.25f);
        // The platforms, water and fishes each get their own parent object at the scene root.
        lm._platformParent = Obj("_platformParent", null);
        lm._bottomWaterParent = Obj("_bottomWaterParent", null);
        lm._fishesParent = Obj("_fishesParent", null);
        lm._platformPrefab = p.row;
        lm._bottomWaterPrefab = p.bottomWater;
        lm._topWaterPrefab = p.topWater;
        lm._iceHockeyRinkPrefab = p.rink;
        // Every mesh given to LocationManager is new and empty, and each texture is 1 by 1.
        lm.iceHockeyRink_MeshA = new Mesh();
        lm.iceHockeyRink_MeshB = new Mesh();
        lm.icebergs = new[] { new Mesh(), new Mesh() };
        lm.snowParticleSystem = p.snow;
        lm.ship = p.ship;
        lm.fishes = new[] { p.fishA, p.fishB };
        lm._americanFootballFieldPrefab = p.field;
        lm.americanFootballFieldMeshA = new Mesh();
        lm.americanFootballFieldMeshB = new Mesh();

        var sm = spawner.AddComponent<SpawnManager>();
        // Both spawn flags are on, and every prefab field below is filled from PrefabSet.
        sm.spawn = true;
        sm.spawnObstacles = true;
        sm._OBJECTS_EMPTY = p.objectsEmpty;
        sm._null = p.nullEmpty;
        sm._OBSTACLES_EMPTY = p.obstaclesEmpty;
        sm.object_Coin = p.coin;
        sm.object_SpearToTarget = p.spear;
        sm.object_AxeToTarget = p.axe;
        sm.object_PuckToNet = p.puck;
        sm.object_AmerFootballBallToNet = p.football;
        sm.obstacle_IcebergA = p.icebergA;
        sm.obstacle_IcebergB = p.icebergB;

        // The detector and the scroller are both children of the shop stage.
        detector.AddComponent<CharactersDetector>().charactersScroller = scroller;
        var cameraMovement = camera.AddComponent<CameraMovement>();
        cameraMovement.cameraShakeNode = camera.transform.parent;
        cameraMovement.playerTransform = player.transform;
        // The camera follows the real player, not FakePlayer.
        cameraMovement.cameraFollowPlayer = true;

        var fake = fakePlayer.AddComponent<FakePlayerMovement>();
        fake.player = player.transform;
        // FakePlayerMovement gets the player and its own wide start trigger.
        fake.colliderOnStart = colliderOnStart.transform;
        var remover = backRemover.AddComponent<PlayerBackRemoverScript>();
        remover.player = player.transform;
        remover.fakePlayer = fakePlayer.transform;
        var deleteScript = deleter.AddComponent<DeleteObstaclesCoins>();
        deleteScript.deleteTop = deleteTop;
        deleteScript.deleteBottom = deleteBottom;

        // The tap area's SwipeTapButton is given to FakePlayerMovement, and Program's Drag sends
        // its touches to this same object.
        fake.touch = tapArea.AddComponent<SwipeTapButton>();
        Obj("ControlsFromMac", null, typeof(ControlsFromMac));
        SetPrivate(Obj("FadeInOut", null).AddComponent<FadeInOut>(), "fadePanel", fadePanel);
        jumpButton.AddComponent<JumpButton>().deltaPositionText = deltaPositionText;
        Obj("ClickTimeCheck", null, typeof(ClickTimeCheck));

        // Button faces get their scripts last, in the order the buttons were built, once every
        // manager above is in place.
        foreach (var (face, script) in late) face.AddComponent(script);
        // Hiding the palette last leaves its objects inactive, so PrintScreen skips them.
        palette.SetActive(false);
    }
}
