/*
 * Chooses which playable character to spawn at startup, and drives the in-shop browsing,
 * coin-purchase preview and price display for that character. Awake builds the master name list
 * and then follows one of three paths: first launch, random rotation, or the saved choice. Each
 * path sets characterSystemName, which FindOut_CharacterPublicName_BasedOnSystemName_AndSetIt then
 * turns into a prefab, an animation name, a speed range and a location. listCharactersUnlocked
 * does two jobs. In random mode it is a persisted bag of names not yet used, and while browsing it
 * is the ordered list that the left and right buttons step through. Spawned previews loop through
 * coroutines that keep running until StopIdleAnimations stops every coroutine on this component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.Analytics;


public class Shop : MonoBehaviour
{

    /// <summary>
    /// Singleton reference; only the first Shop to wake claims it, and a later Shop leaves it
    /// pointing at the first.
    /// </summary>
    public static Shop instance;

    [HideInInspector] public string locationSystemName;
    [HideInInspector] public string characterSystemName;

    [Header("Characters")]
    public Transform playerPrefabNode;
    public Transform nodeForCharacterByForCoins;
    public Text characterNameShopText;
    public GameObject closeShopStartIcon;
    public GameObject buyCharacterForCoinsIcon;
    public Sprite startIcon;
    public Sprite lockedIcon;
    public Sprite emptyIcon;
    public Text characterRealMoneyPriceText;
    public Text characterCoinPriceText;
    public Text characterNameButtonText;
    /// <summary>
    /// Prefab picked by FindOut_CharacterPublicName_BasedOnSystemName_AndSetIt and later cloned by
    /// both instantiate methods, so that method must run first.
    /// </summary>
    [HideInInspector] public GameObject currentCharacterForInstantiate;
    [HideInInspector] public GameObject currentCharacterWeCanBuyForCoins;
    public GameObject _vikingBoy;
    public GameObject _vikingGirl;
    public GameObject _hockeyPlayer;
    public GameObject _hockeyReferee;
    public GameObject _americanFootballPlayer;

    [Header("Buttons")]
    public GameObject restartFromShopButton;
    public GameObject shareToSocialButton;

    [Header("Others")]
    public GameObject shopPanel;

    /// <summary>
    /// Filled in the same order as CreateListWith_CharactersAll, so index i in both lists refers to
    /// the same character.
    /// </summary>
    [HideInInspector] public List<GameObject> listCharactersAllPrefabs = new List<GameObject>();
    [HideInInspector] public List<string> listCharactersAll = new List<string>();
    /// <summary>
    /// In random mode this holds unlocked names not yet picked since the last refill, and it is
    /// saved through Set_ListCharactersUnlocked after each removal.
    /// </summary>
    [HideInInspector] public List<string> listCharactersUnlocked = new List<string>();
    /// <summary>
    /// Names that are still locked (product index 0) and not listed in listCharactersUnavailable.
    /// </summary>
    [HideInInspector] public List<string> listCharactersWeCanBuyWithCoins = new List<string>();
    [HideInInspector] public List<string> listCharactersUnavailable = new List<string>(); 

    /// <summary>
    /// Awake treats 1 as random-rotation mode; any other value loads the saved character instead.
    /// </summary>
    [HideInInspector] public int randomSelectionInShopIndex;
    /// <summary>
    /// Read right after each HighScoreCounter.GetProductCharacter_Index call. Code here treats 1 as
    /// unlocked for the unlocked list, 0 as locked, and any nonzero value as unlocked in the price
    /// display.
    /// </summary>
    [HideInInspector] public int currentProductCharacter_Index;
    [HideInInspector] public bool weCanBuyCharacterForCoins;
    [HideInInspector] public bool gameWasOpenedBefore;
    /// <summary>
    /// Set only in shop mode; true when the browsed character differs from the name saved in
    /// PlayerPrefs.
    /// </summary>
    [HideInInspector] public bool goWithRestart;
    /// <summary>
    /// Whether an unlocked character exists after or before the current one; these gate the right
    /// and left selection buttons.
    /// </summary>
    [HideInInspector] public bool _charactersIn_Right;
    [HideInInspector] public bool _charactersIn_Left;

    //PurchasingMechanism
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    [HideInInspector] public int characterCoinPrice;

    public GameObject konfetiParticleSystem;

    private ParticleSystem.EmissionModule emissionModule;

    private GameObject konfetiOut;
    private Animator currentAnimator;

    [HideInInspector] public GameObject characterOut;

    /// <summary>
    /// Cleared once a purchase finishes; nothing else in this class assigns it.
    /// </summary>
    private string productWeBuyingNow;

    [HideInInspector] public List<string> list_PlayerAnimationsInShop = new List<string>();

    [HideInInspector] public float locationSpeedMin;
    [HideInInspector] public float locationSpeedMax;

    [HideInInspector] public float characterScaleUp;
    [HideInInspector] public float characterScaleNormal;
    /// <summary>
    /// Rebuilt for every matched character; a random entry from it becomes locationSystemName.
    /// </summary>
    [HideInInspector] public List<string> listLocationsForCurrentCharacter = new List<string>();




    private void Awake()
    {

        if (instance == null)
        {
            instance = this;
        }

        // gameWasOpenedBefore and randomSelectionInShopIndex are read below only after these
        // HighScoreCounter calls, and the branch choice depends on what they hold at that point.
        HighScoreCounter.instance.SetProductIDs();
        HighScoreCounter.instance.GetTimesGameWasOpened();

        // Has to come before any list building, because both the unlocked list and the coin list
        // iterate listCharactersAll.
        CreateListWith_CharactersAll();

        if (gameWasOpenedBefore)
        {

            HighScoreCounter.instance.GetRandomSelectionInShopIndex();
            HighScoreCounter.instance.Get_ListCharactersUnlocked();

            if (randomSelectionInShopIndex == 1)
            {

                // Picks from the loaded bag, then removes the pick so the next launch gets a
                // different character until the bag runs out and is refilled.
                SelectRandom_CharacterSystemName_FromList();
                DeleteCharacterSystemName_FromList_AndCreateNewList_IfEmpty();
                Debug.Log("Shop. random selection mode.");
            }
            else
            {

                HighScoreCounter.instance.GetCharacterSystemName();
                Debug.Log("Shop. manual selection mode.");
            }

        }
        else
        {

            Debug.Log("Shop. game opened first time.");
            HighScoreCounter.instance.SetTimesGameWasOpened(1);

            AnalyticsManager.instance.UserDevice();
            AnalyticsManager.instance.Language();

            // A first launch always starts as the football player; the pick is then removed from
            // the fresh unlocked list, exactly as in random mode.
            characterSystemName = HighScoreCounter.instance.CHAR_AmericanFootbalPlayer;
            CreateListWith_CharactersUnlocked();
            DeleteCharacterSystemName_FromList_AndCreateNewList_IfEmpty();
        }

        // Every path has set characterSystemName by now. The lookup must run before
        // InstantiateCharacter, which clones the prefab that the lookup chose.
        FindOut_CharacterPublicName_BasedOnSystemName_AndSetIt();
        InstantiateCharacter();
        HighScoreCounter.instance.SetCharacterSystemName(characterSystemName);

        // Set after the first character is spawned; only InstantiateCharacterBuyForCoins applies
        // characterScaleUp.
        characterScaleNormal = 0.75f;
        characterScaleUp = 1.4f;

    }

    // Use this for initialization
    void Start()
    {

        // Assigned in Start, so anything that reads characterCoinPrice before Start sees 0.
        characterCoinPrice = 5000;

        if (gameWasOpenedBefore)
        {
            AnalyticsManager.instance.GameStarted();
            HighScoreCounter.instance.Get_ListWithAllEvents_Slot1();
            HighScoreCounter.instance.Get_ListWithAllEvents_Slot2();
        }
        else
        {
            AnalyticsManager.instance.GameStartedFirstTime();
            GameplayController.instance.Create_ListWithAllEvents_Slot1();
            GameplayController.instance.Create_ListWithAllEvents_Slot2();
        }

        // Creates the confetti object once; PlayKonfetiParticleSystem later reuses it, so it must
        // not be called before Start.
        InsatntiateKonfetiParticleSystem();
        CreateListWith_CharactersUnavailable();

    }



    public void InsatntiateKonfetiParticleSystem()
    {

        // Parented under the shop panel and zeroed in local space, so the confetti sits at the
        // panel's origin whatever the spawn position was.
        konfetiOut = Instantiate(konfetiParticleSystem, transform.position, Quaternion.identity) as GameObject;
        konfetiOut.transform.parent = shopPanel.transform;
        konfetiOut.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        konfetiOut.transform.localRotation = Quaternion.identity;

    }

    public void PlayKonfetiParticleSystem()
    {

        float rateOverTime = 100f;
        emissionModule = konfetiOut.GetComponentInChildren<ParticleSystem>().emission;
        // Restores full emission, which the previous fade left at 0, before playing again.
        emissionModule.rate = rateOverTime;
        konfetiOut.GetComponentInChildren<ParticleSystem>().Play();

        // The fade coroutine runs on this component, so StopIdleAnimations (StopAllCoroutines)
        // also cuts it off, leaving emission wherever it stopped.
        StartCoroutine(TurnOffKonfetiParticleSystem(rateOverTime));
    }

    IEnumerator TurnOffKonfetiParticleSystem(float rate)
    {

        // Full-rate burst for 2 seconds, then a 1-second ease-out.
        yield return new WaitForSeconds(2f);

        float currentTime = 0f;
        float time = 1f;

        while (currentTime < time)
        {
            currentTime += Time.deltaTime;
            // Normalized progress; for example, at 0.5 s SmoothStep(100, 0, 0.5) gives 50. The
            // last frame can push currentTime past 1, but SmoothStep clamps the progress to 1, so
            // the rate ends at exactly 0.
            float transitionIncreaser = currentTime / time;  
            emissionModule.rate = Mathf.SmoothStep(rate , 0 , transitionIncreaser);
            yield return null;
        }

        konfetiOut.GetComponentInChildren<ParticleSystem>().Stop();
        Debug.Log("Shop. stopped playing konfeti.");

    }

    //***
    //CREATE LIST WITH CHARACTERS AND SKINS
    //***

    public void CreateListWith_CharactersAllPrefabs()
    {

        listCharactersAllPrefabs.Add(_americanFootballPlayer);
        listCharactersAllPrefabs.Add(_vikingBoy);
        listCharactersAllPrefabs.Add(_vikingGirl);
        listCharactersAllPrefabs.Add(_hockeyPlayer);
        listCharactersAllPrefabs.Add(_hockeyReferee);

        Debug.Log("Shop. total characters prefabs: " + listCharactersAllPrefabs.Count);
    }

    public void CreateListWith_CharactersAll()
    {

        // Order sets the browsing order: index 0 is the leftmost character and the last one is the
        // rightmost.
        listCharactersAll.Add(HighScoreCounter.instance.CHAR_AmericanFootbalPlayer);
        listCharactersAll.Add(HighScoreCounter.instance.CHAR_VikingBoy);
        listCharactersAll.Add(HighScoreCounter.instance.CHAR_VikingGirl);
        listCharactersAll.Add(HighScoreCounter.instance.CHAR_HockeyPlayer);
        listCharactersAll.Add(HighScoreCounter.instance.CHAR_HockeyReferee);

        Debug.Log("Shop. total characters: " + listCharactersAll.Count);
    }

    public void OpeningShop_SetCharactersList()
    {
        // Assigns the same List instance rather than a copy, so any later Add, Remove or Clear on
        // either field changes both.
        listCharactersUnlocked = listCharactersAll;
        Debug.Log("Shop.  total characters for view only: " + listCharactersUnlocked.Count);
    }

    public void CreateListWith_CharactersUnlocked()
    {
        //character list:
        //1. appear if they was bought already
        //2. appear if player clicked on random button
        listCharactersUnlocked.Clear();

        //количество элементов в списке элементов
        for (int i = 0; i < listCharactersAll.Count; i++)
        {

            // The result arrives in currentProductCharacter_Index, which the check below reads.
            HighScoreCounter.instance.GetProductCharacter_Index(listCharactersAll[i]);

            if (currentProductCharacter_Index == 1)
            {
                listCharactersUnlocked.Add(listCharactersAll[i]);
                Debug.Log("Shop. added to unlocked list: " + listCharactersAll[i]);

            }

        }

        Debug.Log("Shop. total unlocked characters: " + listCharactersUnlocked.Count);

        // Random selection only means something with at least two unlocked characters; with one,
        // every pick is the same name.
        if (listCharactersUnlocked.Count > 1)
        {
            Debug.Log("Shop. random button ACTIVE. unlocked characters: " + listCharactersUnlocked.Count);
        }
        else
        {
            Debug.Log("Shop. random button INACTIVE. unlocked characters: " + listCharactersUnlocked.Count);
        }

    }

    public void SelectRandom_CharacterSystemName_FromList()
    {
        // Random.Range with integers excludes the upper bound, so the index stays in range. On an
        // empty list Range(0, 0) returns 0 and the indexer throws.
        characterSystemName = listCharactersUnlocked[UnityEngine.Random.Range(0, listCharactersUnlocked.Count)];
        Debug.Log("Shop. selected random character: " + characterSystemName);
    }

    public void DeleteCharacterSystemName_FromList_AndCreateNewList_IfEmpty()
    {

        // Example: bag {A, B} with current A leaves {B}. The next random pick is B, which empties
        // the bag, so it is rebuilt as {A, B} minus B, giving {A}. The same character therefore
        // never comes up twice in a row.
        listCharactersUnlocked.Remove(characterSystemName);
        Debug.Log("Shop. character deleted: " + characterSystemName);
        Debug.Log("Shop. characters in list left: " + listCharactersUnlocked.Count);
        HighScoreCounter.instance.Set_ListCharactersUnlocked();

        if (listCharactersUnlocked.Count == 0)
        {
            Debug.Log("Shop. no characters in the list.");
            // Refilling from the purchase state and removing the current name again keeps that
            // name from being the next pick straight after a refill.
            CreateListWith_CharactersUnlocked();
            listCharactersUnlocked.Remove(characterSystemName);
            Debug.Log("Shop. character deleted again: " + characterSystemName);
            Debug.Log("Shop. characters in list left: " + listCharactersUnlocked.Count);
            // Saved twice on purpose: once after the first removal and once for the refilled bag,
            // so the stored copy always matches memory.
            HighScoreCounter.instance.Set_ListCharactersUnlocked();
        }

    }

    public void FindOut_CharacterPublicName_BasedOnSystemName_AndSetIt()
    {

        // Shown as-is when no branch matches. In that case prefab, animation, speeds and locations
        // keep their previous values.
        string _characterPublicName = "public name not found";

        characterNameShopText.color = Color.white;
        // Color and size are reset on each call because the referee branch changes both.
        int currentFontSize = GameplayController.instance.fontSizeMiddle;
        characterNameShopText.fontSize = currentFontSize;

        if (characterSystemName == HighScoreCounter.instance.CHAR_VikingBoy)
        {

            _characterPublicName = "viking boy";
            currentCharacterForInstantiate = _vikingBoy;
            PlayerAnimation.instance.playerAction = "VikingBoyAction";
            locationSpeedMin = 1f;
            locationSpeedMax = 3f;

            listLocationsForCurrentCharacter.Clear();
            listLocationsForCurrentCharacter.Add(HighScoreCounter.instance.LOCATION_vikingsOcean);

        }
        else if (characterSystemName == HighScoreCounter.instance.CHAR_VikingGirl)
        {

            _characterPublicName = "viking girl";
            currentCharacterForInstantiate = _vikingGirl;
            PlayerAnimation.instance.playerAction = "VikingGirlAction";
            locationSpeedMin = 1f;
            locationSpeedMax = 3f;

            listLocationsForCurrentCharacter.Clear();
            listLocationsForCurrentCharacter.Add(HighScoreCounter.instance.LOCATION_vikingsOceanDark);

        }
        else if (characterSystemName == HighScoreCounter.instance.CHAR_HockeyPlayer)
        {

            _characterPublicName = "hockey player";
            currentCharacterForInstantiate = _hockeyPlayer;
            PlayerAnimation.instance.playerAction = "HockeyPlayerAction";
            locationSpeedMin = 0f;
            locationSpeedMax = 5f;

            listLocationsForCurrentCharacter.Clear();
            listLocationsForCurrentCharacter.Add(HighScoreCounter.instance.LOCATION_iceRinkHockey);

        }
        else if (characterSystemName == HighScoreCounter.instance.CHAR_HockeyReferee)
        {

            characterNameShopText.color = Color.grey;
            characterNameShopText.fontSize = 60;

            // Rich text: the outer label is 60 and the name itself is pushed back up to the middle
            // size. Two newlines put the white joke line underneath.
            _characterPublicName =  "<size=" + currentFontSize + ">" + "official" +  "</size>" + "\n" + "\n" + "(<color=white> he can't find his whistle... </color>)";
            currentCharacterForInstantiate = _hockeyReferee;
            PlayerAnimation.instance.playerAction = "HockeyRefereeAction";
            locationSpeedMin = 0f;
            locationSpeedMax = 5f;

            listLocationsForCurrentCharacter.Clear();
            listLocationsForCurrentCharacter.Add(HighScoreCounter.instance.LOCATION_iceRinkHockey);

        }
        else if (characterSystemName == HighScoreCounter.instance.CHAR_AmericanFootbalPlayer)
        {

            _characterPublicName = "footballer";
            currentCharacterForInstantiate = _americanFootballPlayer;
            PlayerAnimation.instance.playerAction = "AmericanFootballPlayerAction";
            locationSpeedMin = 0f;
            locationSpeedMax = 5f;

            listLocationsForCurrentCharacter.Clear();
            listLocationsForCurrentCharacter.Add(HighScoreCounter.instance.LOCATION_americanFootballField);

        }
        else
        {
            Debug.Log("Shop. WARNING! " + characterSystemName + " not found.");
        }

        characterNameShopText.text = _characterPublicName;
        characterNameButtonText.text = _characterPublicName;

        Debug.Log("Shop. selected character: " + characterSystemName);

        // Only one location is ever added per character, so this always picks it. If no branch
        // matched on the very first call the list is empty and the indexer throws.
        locationSystemName = listLocationsForCurrentCharacter[UnityEngine.Random.Range(0, listLocationsForCurrentCharacter.Count)];
        Debug.Log("Shop. selected location: " + locationSystemName);

    }

    public void InstantiateCharacter()
    {

        // Parented under playerPrefabNode with the prefab's own local pose; this path applies no
        // scale or rotation.
        GameObject temp_player =
            Instantiate(currentCharacterForInstantiate, playerPrefabNode) as GameObject;

    }



    public void CheckButtonsVisibilityAcordingToCharacterAndSkinIndex()
    {

        // IndexOf returns -1 for a name not in the list. Example: with 3 entries and the current
        // at index 2, right is false and left is true. With an absent name, left is true and right
        // is true unless the list is empty.
        if (listCharactersUnlocked.IndexOf(characterSystemName) == (listCharactersUnlocked.Count - 1))
        {
            _charactersIn_Right = false;
        }
        else
        {
            _charactersIn_Right = true;
        }

        if (listCharactersUnlocked.IndexOf(characterSystemName) == 0)
        {
            _charactersIn_Left = false;
        }
        else
        {
            _charactersIn_Left = true;
        }

    }

    public void SelectNextCharacterFromRight()
    {

        if (_charactersIn_Right)
        {
            // Safe only while _charactersIn_Right was computed for the current list and name;
            // otherwise index + 1 can run past the end.
            characterSystemName = listCharactersUnlocked[listCharactersUnlocked.IndexOf(characterSystemName) + 1];

            // Order matters: the lookup sets the new prefab and name text, and the price check,
            // restart flag and button flags then use the new characterSystemName.
            FindOut_CharacterPublicName_BasedOnSystemName_AndSetIt();

            IAPManager.instance.CheckIfProductAvailableAndGetPrice(characterSystemName);

            CheckSaved_CharacterSystemName_With_NowSelectedSystemName();

            CheckButtonsVisibilityAcordingToCharacterAndSkinIndex();

            // At the end of the list the scroller still gets an offset but plays a damping bounce
            // instead of moving.
            CharactersDetector.instance.Set_CharacterOffSet(CharactersDetector.instance.characterOffset);
            CharactersDetector.instance.MoveCharacterScrollerRight();

        }
        else
        {
            CharactersDetector.instance.Set_CharacterOffSet(CharactersDetector.instance.characterOffset);
            StartCoroutine(CharactersDetector.instance.Play_Damping_Animation());
        }

        AudioManager.instance.ButtonPressed();
    }

    public void SelectNextCharacterFromLeft()
    {

        if (_charactersIn_Left)
        {
            // Mirror of the right step; index - 1 relies on _charactersIn_Left having ruled out
            // index 0.
            characterSystemName = listCharactersUnlocked[listCharactersUnlocked.IndexOf(characterSystemName) - 1];

            FindOut_CharacterPublicName_BasedOnSystemName_AndSetIt();

            IAPManager.instance.CheckIfProductAvailableAndGetPrice(characterSystemName);

            CheckSaved_CharacterSystemName_With_NowSelectedSystemName();

            CheckButtonsVisibilityAcordingToCharacterAndSkinIndex();

            // The offset is negated so the scroller moves the other way.
            CharactersDetector.instance.Set_CharacterOffSet(-CharactersDetector.instance.characterOffset);
            CharactersDetector.instance.MoveCharacterScrollerLeft();

        }
        else
        {
            CharactersDetector.instance.Set_CharacterOffSet(-CharactersDetector.instance.characterOffset);
            StartCoroutine(CharactersDetector.instance.Play_Damping_Animation());
        }

        AudioManager.instance.ButtonPressed();
    }

    void CheckSaved_CharacterSystemName_With_NowSelectedSystemName()
    {

        // Outside shop mode goWithRestart keeps whatever value it had before.
        if (GameManager.instance.shopMode)
        {
            string getCharacterSystemName;
            // The saved name is the one Awake stored through SetCharacterSystemName, so a mismatch
            // means the player browsed away from the running character.
            getCharacterSystemName = PlayerPrefs.GetString(HighScoreCounter.instance.characterString);

            if (getCharacterSystemName == characterSystemName)
            {
                goWithRestart = false;
            }
            else
            {
                goWithRestart = true;
            }

        }

    }

    private void CreateListWith_CharactersUnavailable()
    {

        listCharactersUnavailable.Clear();

        // Names here are skipped when building the coin list, even while they are locked.
        listCharactersUnavailable.Add(HighScoreCounter.instance.CHAR_HockeyReferee);

    }

    //***
    //BUY CHARACTERS FOR COINS
    //***

    public void CreateListWith_CharactersWeCanBuyWithCoins()
    {

        listCharactersWeCanBuyWithCoins.Clear();

        //количество элементов в списке элементов
        for (int i = 0; i < listCharactersAll.Count; i++)
        {

            // Same read pattern as the unlocked list, but here product index 0 selects locked
            // characters.
            HighScoreCounter.instance.GetProductCharacter_Index(listCharactersAll[i]);

            if (currentProductCharacter_Index == 0)
            {

                if (listCharactersUnavailable.Contains(listCharactersAll[i]))
                {
                    Debug.Log("Shop. unavailable character. we can't buy it with coins: " + listCharactersAll[i]);
                }
                else
                {
                    listCharactersWeCanBuyWithCoins.Add(listCharactersAll[i]);
                    Debug.Log("Shop. we can buy it with coins. added to list: " + listCharactersAll[i]);
                }

            }

        }

        Debug.Log("Shop. total locked characters: " + listCharactersWeCanBuyWithCoins.Count);

    }

    public void Select_Random_CharacterNameWeCanBuyForCoins_FromLockedList()
    {
        // Same exclusive-bound pick as the unlocked bag; it throws if every buyable character is
        // already unlocked and the list is empty.
        characterSystemName = listCharactersWeCanBuyWithCoins[UnityEngine.Random.Range(0, listCharactersWeCanBuyWithCoins.Count)];
        Debug.Log("Shop. selected locked character we can buy for coins: " + characterSystemName);
    }

    public void CheckIfWeCanBuyCharacterForCoins()
    {

        // Refreshes currentProductCharacter_Index for the chosen character before deciding which
        // text to show.
        HighScoreCounter.instance.GetProductCharacter_Index(characterSystemName);

        int coinShortage = 0;

        if (GameManager.instance.coins >= characterCoinPrice)
        {
            weCanBuyCharacterForCoins = true;
        }
        else
        {
            weCanBuyCharacterForCoins = false;
            // Example: with 3200 coins and the 5000 price, the shortage is 1800 and the label
            // reads "1800~ to go". The ~ glyph is sized to the coin icon size.
            coinShortage = characterCoinPrice - GameManager.instance.coins;
        }

        characterCoinPriceText.fontSize = GameplayController.instance.fontSizeNormal;
        int icoinSize = GameplayController.instance.fontSizeCoinIcon;

        if (currentProductCharacter_Index == 0)
        {

            if (weCanBuyCharacterForCoins == true)
            {

                if (characterCoinPriceText != null)
                {
                    characterCoinPriceText.text =
                    characterCoinPrice.ToString() + "<size=" + icoinSize + ">~</size>";
                }

                if (buyCharacterForCoinsIcon != null)
                {
                    buyCharacterForCoinsIcon.GetComponent<Image>().sprite = emptyIcon;
                }

                Debug.Log("Shop. we can buy character for coins.");

            }
            else
            {

                if (characterCoinPriceText != null)
                {
                    characterCoinPriceText.text =
                       coinShortage.ToString()
                       + "<size=" + icoinSize + ">~</size>" + "<color=white> to go</color>";
                }

                if (buyCharacterForCoinsIcon != null)
                {
                    buyCharacterForCoinsIcon.GetComponent<Image>().sprite = emptyIcon;
                }


                Debug.Log("Shop. we can't buy character for coins.");

            }

        }
        else
        {

            if (characterCoinPriceText != null)
            {
                // An unlocked character shows "go!" in place of a price, whatever the coin balance
                // is.
                characterCoinPriceText.text = "<size=120>go!</size>";
                characterCoinPriceText.color = Color.white;
            }

            if (buyCharacterForCoinsIcon != null)
            {
                buyCharacterForCoinsIcon.GetComponent<Image>().sprite = emptyIcon;
            }

            Debug.Log("Shop. character unlocked.");
        }

    }

    public void InstantiateCharacterBuyForCoins()
    {

        // Spawned with the enlarged preview scale and zeroed local pose under the coin-purchase
        // node. Idle animations and rotation start right away.
        characterOut = Instantiate(currentCharacterForInstantiate, nodeForCharacterByForCoins.position, Quaternion.identity) as GameObject;
        characterOut.transform.parent = nodeForCharacterByForCoins.transform;
        characterOut.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        characterOut.transform.localRotation = Quaternion.identity;
        characterOut.transform.localScale = new Vector3(characterScaleUp, characterScaleUp, characterScaleUp);

        PlayIdleAnimations(characterOut);
        StartCoroutine(CoroutineCharacterRotate(characterOut.transform));
    }

    public IEnumerator CoroutineCharacterRotate(Transform currentCharacter)
    {

        currentCharacter.localRotation = Quaternion.identity;

        while (true)
        {
            // Turns 0.5 degrees per frame, so the speed depends on frame rate (30 degrees a second
            // at 60 fps). The loop never ends on its own.
            currentCharacter.Rotate(Vector3.up, 0.5f);
            yield return null;
        }

    }

    //PLAYER ANIMATIONS IN SHOP
    //PLAYER ANIMATIONS IN SHOP
    //PLAYER ANIMATIONS IN SHOP

    public void PlayIdleAnimations(GameObject currentCharacter)
    {
        StartCoroutine(CoroutinePlayIdleAnimations(currentCharacter));
    }

    public void PlayNoAnimations(GameObject currentCharacter)
    {
        // Stopping every coroutine here also halts the rotation and any confetti fade or purchase
        // finish still running on this component.
        StopIdleAnimations();
        currentAnimator = currentCharacter.GetComponent<Animator>();
        currentAnimator.Play("NoAnimation");
    }

    IEnumerator CoroutinePlayIdleAnimations(GameObject currentCharacter)
    {

        CreateListWith_PlayerAnimationsInShop();

        // The first entry, PlayerIdle01, always plays first; only the later picks are random.
        string currentAnimationInShop = list_PlayerAnimationsInShop[0];
        currentAnimator = currentCharacter.GetComponent<Animator>();
        currentAnimator.Play(currentAnimationInShop);
        Delete_PlayerAnimationInShop_FromList_AndCreateNewList_IfEmpty(currentAnimationInShop);

        while (true)
        {
            // Waits for the current clip's length minus 0.02 s, so the next idle starts just
            // before the current one ends.
            yield return new WaitForSeconds(currentAnimator.GetCurrentAnimatorStateInfo(0).length - 0.02f);
            // Example with two idles: after 01 plays the bag holds {02}. Picking 02 empties it, so
            // it refills and drops 02, leaving {01}. The result strictly alternates.
            currentAnimationInShop = list_PlayerAnimationsInShop[UnityEngine.Random.Range(0, list_PlayerAnimationsInShop.Count)];
            currentAnimator.Play(currentAnimationInShop);
            Delete_PlayerAnimationInShop_FromList_AndCreateNewList_IfEmpty(currentAnimationInShop);
            yield return null;
        }

    }

    private void CreateListWith_PlayerAnimationsInShop()
    {

        string playerIdle01 = "PlayerIdle01";
        string playerIdle02 = "PlayerIdle02";

        list_PlayerAnimationsInShop.Clear();

        list_PlayerAnimationsInShop.Add(playerIdle01);
        list_PlayerAnimationsInShop.Add(playerIdle02);

    }

    private void Delete_PlayerAnimationInShop_FromList_AndCreateNewList_IfEmpty(string currentAnimationInShop)
    {

        // Same bag pattern as the unlocked characters: after a refill the animation just played is
        // removed again, so it cannot repeat at once.
        list_PlayerAnimationsInShop.Remove(currentAnimationInShop);

        //check if we go through all animations in the list
        if (list_PlayerAnimationsInShop.Count == 0)
        {
            CreateListWith_PlayerAnimationsInShop();
            list_PlayerAnimationsInShop.Remove(currentAnimationInShop);
        }

    }

    public void StopIdleAnimations()
    {
        StopAllCoroutines();
    }

    public void FinishPurchaseProcess(string purchasedProduct)
    {
        StartCoroutine(FinishPurchaseProcessCoroutine(purchasedProduct));
    }

    /// <summary>
    /// The short delay moves the follow-up work off the caller's frame. Because it runs on this
    /// component, StopAllCoroutines can cancel it before it finishes.
    /// </summary>
    IEnumerator FinishPurchaseProcessCoroutine(string purchasedProduct)
    {

        yield return new WaitForSeconds(0.04f);

        // Calling the price check again after a purchase feeds the new product state back into
        // SetTextAndButton.
        IAPManager.instance.CheckIfProductAvailableAndGetPrice(purchasedProduct);

        AnalyticsManager.instance.BuyCharacterForRealMoney(purchasedProduct);

        FadeInOut.instance.StartSplash(1);

        Debug.Log("Shop. Purchasing. complete.");
        productWeBuyingNow = null;

    }

    /// <summary>
    /// Three display states: locked and for sale, locked and not for sale, and unlocked. Branches
    /// read currentProductCharacter_Index, so it must be current for the shown character.
    /// </summary>
    public void SetTextAndButton(Boolean characterAvailableToPurchase, string price)
    {

        if (currentProductCharacter_Index == 0)
        {

            // Sharing is switched off and the share button drawn inactive for any locked
            // character.
            ShareToSocialPlatforms.instance.SetCanShareToSocial(0);
            if (shareToSocialButton != null)
            {
                shareToSocialButton.GetComponent<Graphic>().color = ColorManager.instance.uiButtonInactiveColor_Pressed;
                shareToSocialButton.transform.GetChild(0).gameObject.GetComponent<Graphic>().color = ColorManager.instance.uiButtonInactiveColor_Unpressed;
            }
            else
            {
                Debug.Log(shareToSocialButton);
            }

            characterRealMoneyPriceText.fontSize = GameplayController.instance.fontSizeNormal;

            // A sellable locked character gets the price, an empty icon and active restart colors.
            if (characterAvailableToPurchase)
            {

                if (characterRealMoneyPriceText != null)
                {
                    characterRealMoneyPriceText.text = price;
                }
                else
                {
                    Debug.Log(characterRealMoneyPriceText);
                }

                if (closeShopStartIcon != null)
                {
                    closeShopStartIcon.GetComponent<Image>().sprite = emptyIcon;
                }
                else
                {
                    Debug.Log(closeShopStartIcon);
                }


                if (restartFromShopButton != null)
                {
                    restartFromShopButton.GetComponent<Graphic>().color = ColorManager.instance.uiButtonColorPressed;
                    restartFromShopButton.transform.GetChild(0).gameObject.GetComponent<Graphic>().color = ColorManager.instance.uiButtonColorUnpressed;
                }
                else
                {
                    Debug.Log(restartFromShopButton);
                }


            }
            else
            {

                if (characterRealMoneyPriceText != null)
                {
                    characterRealMoneyPriceText.text = price;
                }
                else
                {
                    Debug.Log(characterRealMoneyPriceText);
                }


                if (closeShopStartIcon != null)
                {
                    // Not for sale: the lock icon and inactive restart colors show that starting
                    // is unavailable.
                    closeShopStartIcon.GetComponent<Image>().sprite = lockedIcon;
                }
                else
                {
                    Debug.Log(closeShopStartIcon);
                }


                if (restartFromShopButton != null)
                {
                    restartFromShopButton.GetComponent<Graphic>().color = ColorManager.instance.uiButtonInactiveColor_Pressed;
                    restartFromShopButton.transform.GetChild(0).gameObject.GetComponent<Graphic>().color = ColorManager.instance.uiButtonInactiveColor_Unpressed;

                }
                else
                {
                    Debug.Log(restartFromShopButton);
                }

            }

        }
        else
        {

            // Unlocked: sharing is enabled and the start icon appears. Unlike the locked branch,
            // this branch leaves the price font size as it was.
            ShareToSocialPlatforms.instance.SetCanShareToSocial(1);
            if (shareToSocialButton != null)
            {
                shareToSocialButton.GetComponent<Graphic>().color = ColorManager.instance.uiButtonColorPressed;
                shareToSocialButton.transform.GetChild(0).gameObject.GetComponent<Graphic>().color = ColorManager.instance.uiButtonColorUnpressed;
            }
            else
            {
                Debug.Log(shareToSocialButton);
            }

            if (characterRealMoneyPriceText != null)
            {
                characterRealMoneyPriceText.text = price;
            }
            else
            {
                Debug.Log(characterRealMoneyPriceText);
            }


            if (closeShopStartIcon != null)
            {
                closeShopStartIcon.GetComponent<Image>().sprite = startIcon;
            }
            else
            {
                Debug.Log(closeShopStartIcon);
            }


            if (restartFromShopButton != null)
            {
                restartFromShopButton.GetComponent<Graphic>().color = ColorManager.instance.uiButtonColorPressed;
                restartFromShopButton.transform.GetChild(0).gameObject.GetComponent<Graphic>().color = ColorManager.instance.uiButtonColorUnpressed;
            }
            else
            {
                Debug.Log(restartFromShopButton);
            }

        }


    }



}
