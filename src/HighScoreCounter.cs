/*
 * Persists the game's progress and settings in Unity PlayerPrefs and copies loaded values into
 * other singletons such as ChallengesManager, Shop, GameManager and SpeedCounter. Each Get method
 * reads one key, falls back to a default when nothing is saved, and writes the result into another
 * object's field instead of returning it, while each Set method writes one key. Lists are saved as
 * a count key plus one indexed key per item. SetProductIDs fills the character and location
 * identifier fields, which serve both as store product IDs and as PlayerPrefs keys, so it has to
 * run before anything reads them. Set_ChallengeScore also drives the challenge flow: it counts
 * goals, and on completion resets the score, updates the quest count and leaderboard, and ends the
 * run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using System;

public class HighScoreCounter : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the most recently awoken instance; other scripts reach this object only
	/// through it, so it is null until some HighScoreCounter has run Awake.
	/// </summary>
	public static HighScoreCounter instance;

	[HideInInspector]
	public string CHAR_VikingBoy;
	[HideInInspector]
	public string CHAR_VikingGirl;
	[HideInInspector]
	public string CHAR_HockeyPlayer;
	[HideInInspector]
	public string CHAR_HockeyReferee;
	[HideInInspector]
	public string CHAR_AmericanFootbalPlayer;

	/// <summary>
	/// Filled by SetProductIDs; GetLocationSystemName uses LOCATION_vikingsOcean as its default.
	/// </summary>
	[HideInInspector]
	public string LOCATION_vikingsOcean;
	[HideInInspector]
	public string LOCATION_vikingsOceanDark;
	[HideInInspector]
	public string LOCATION_iceRinkHockey;
	[HideInInspector]
	public string LOCATION_americanFootballField;


	/// <summary>
	/// After Set_ListCharactersUnlocked runs this is the same list object as
	/// Shop.listCharactersUnlocked, since the assignment copies the reference, not the items.
	/// </summary>
	[HideInInspector]
	public List<string> listCharactersUnlockedForSave = new List<string>();

	/// <summary>
	/// Point at GameplayController's slot lists after each save, for the same reason.
	/// </summary>
	private List<string> listWithAllEvents_Slot1 = new List<string>();
	private List<string> listWithAllEvents_Slot2 = new List<string>();

	/// <summary>
	/// Every string below is a PlayerPrefs key; changing one makes previously saved values
	/// unreachable, because reads will look under the new key and fall back to their defaults.
	/// </summary>
	private string timesGameWasOpenedString = "TimesGameWasPlayed";
	private string howManyQuestsDoneString = "HowManyQuestsDone";
	private string coinString = "CoinHighScore";
	private string speedOnCurrentLevel = "SpeedOnCurrentLevel";
	private string tapSwipeState = "TapSwipeState";
	private string shadowState = "ShadowState";
	private string soundsState = "SoundsState";
	private string controlTipState = "ControlsTipState";
	private string notificationState = "NotificationState";
	private string randomSelectionInShopIndex = "RandomSelectionInShopIndex";
	[HideInInspector]
	public string characterString = "Character";
	private string locationSrting = "Location";
	private string challengeObjectNumberSrting = "ChallengeObjectNumber";
	private string freeGiftNumberSrting = "FreeGiftNumber";
	private string freeGiftWasGivenDateSrting = "FreeGiftWasGivenDateDate";
	private string freeGiftStatusString = "FreeGiftStatus";
	private string weCanAnonseChallengeStatusString = "WeCanAnonseChallengeStatusString";
	private string challengeStatusString = "ChallengeStatus";
	private string challengeCompleteStatusString = "ChallengeCompleteStatus";
	private string challengeNameSrting = "ChallengeName";
	[HideInInspector]
	public string challengeScoreSrting = "ChallengeScore";
	private string canShowLeaderboardStatusString = "CanShowLeaderboardStatus";
	/// <summary>
	/// For the list keys, the count key stores how many items were saved and each item goes under
	/// the names key with its index appended, e.g. ListCharactersUnlocked_characterNames0,
	/// ListCharactersUnlocked_characterNames1.
	/// </summary>
	private string listCharactersUnlocked_numberOfCharacters = "ListCharactersUnlocked_numberOfCharacters";
	private string listCharactersUnlocked_characterNames = "ListCharactersUnlocked_characterNames";
	private string listWithAllEvents_Slot1_numberOfEvents = "ListWithAllEvents_Slot1_numberOfEvents";
	private string listWithAllEvents_Slot1_eventsNames = "ListWithAllEvents_Slot1_eventsNames";
	private string listWithAllEvents_Slot2_numberOfEvents = "ListWithAllEvents_Slot2_numberOfEvents";
	private string listWithAllEvents_Slot2_eventsNames = "ListWithAllEvents_Slot2_eventsNames";


	private void Awake ()
	{
		instance = this;
	}

	/// <summary>
	/// Until this runs the identifier fields are null, so it must come before IAPManager registers
	/// products and before GetCharacterSystemName or GetProductCharacter_Index read them;
	/// IAPManager.InitializePurchasing calls it first.
	/// </summary>
	public void SetProductIDs ()
	{
		//SPORT & PERSONALITIES PACK is unlocked for free
		CHAR_VikingBoy = "viking_boy";
		// These strings are the store product identifiers in IAPManager and also the PlayerPrefs
		// keys for the unlock flags in GetProductCharacter_Index, so changing one affects both.
		CHAR_VikingGirl = "viking_girl";
		CHAR_HockeyPlayer = "hockey_player";
		CHAR_HockeyReferee = "tempPurchase01";
		CHAR_AmericanFootbalPlayer = "american_football_player";

		//SPORT PACK is unlocked for free
		LOCATION_vikingsOcean = "vikings_ocean";
		LOCATION_vikingsOceanDark = "vikings_ocean_dark";
		LOCATION_iceRinkHockey = "ice_rink_hockey";
		LOCATION_americanFootballField = "american_Football_Field";
	}

	//NOTIFICATIONS
	public void Set_NotificationState (int currentNotificationState)
	{
		PlayerPrefs.SetInt (notificationState, currentNotificationState);
	}
	public void Get_NotificationState ()
	{
		int currentNotificationState = PlayerPrefs.GetInt (notificationState, 0);
		NotificationManager.instance.notificationState = currentNotificationState;
	}

	//LEADERBOARD
	public void Set_CanShowLeaderboardStatus (int currentCanShowLeaderboardStatus)
	{
		PlayerPrefs.SetInt (canShowLeaderboardStatusString, currentCanShowLeaderboardStatus);
	}
	public void Get_CanShowLeaderboardStatus ()
	{
		// Any value other than 1, including the default 0 when nothing is saved, turns the
		// leaderboard off.
		int canShowLeaderboardStatus = PlayerPrefs.GetInt (canShowLeaderboardStatusString, 0);
		if (canShowLeaderboardStatus == 1) {
			Leaderboard.instance.canShowLeaderboard = true;
		} else {
			Leaderboard.instance.canShowLeaderboard = false;
		}
	}

	//CHALLENGE SCORE
	public void Set_ChallengeScoreToZero ()
	{
		PlayerPrefs.SetInt (challengeScoreSrting, 0);
	}
	public void Set_ChallengeScore (int itIsGoal)
	{
		// Works on the saved score, not ChallengesManager.challengeCurrentScore; itIsGoal == 1
		// counts a goal and any other value is treated as being hurt.
		int currentChallengeScore = PlayerPrefs.GetInt (challengeScoreSrting, 0);

		//IT IS GOAL! ++ CURRENT SCORE
		if (itIsGoal == 1) {
			currentChallengeScore++;

			//SET  SCORE only if it's CHALLENGE NOW
			if (ChallengesManager.instance.itIsChallengeNow == 1) {
				// The incremented score is saved only while a challenge is active, but the
				// completion check below uses it either way.
				PlayerPrefs.SetInt (challengeScoreSrting, currentChallengeScore);
				Debug.Log ("PlayerPrefs. set challenge score. current score: " + currentChallengeScore);
			}
			//CHECK IF IT IS THE COMPLETE
			if (currentChallengeScore >= ChallengesManager.instance.challengeMaximumScore) {
				//complete! set score to zero
				currentChallengeScore = 0;
				// Trace: with challengeMaximumScore 3 and saved score 2, a goal makes 3, which is
				// saved, and 3 >= 3, so the score resets to 0 and the steps below hide the score
				// text, end the challenge, bump the quest count, kill the player to show the end
				// screen, clear the show-button status, mark a new best and allow the completion
				// announcement.
				PlayerPrefs.SetInt (challengeScoreSrting, currentChallengeScore);

				GameplayController.instance.HideChallengeScoreText ();

				// Only the in-memory flag is cleared here.
				ChallengesManager.instance.itIsChallengeNow = 0;


				SetHowManyQuestsDone ();

				//SET PLAYER DEAD to show END SCREEN with CHALLENGE TEXT
				GameManager.instance.SetPlayerDead (1);
				Set_ChallengeComplete_ShowButton_Status (0);

				//SET NEW BEST to show CONGRATULATIONS TEXT
				GameManager.instance.ReachedNewBest ();
				//set we can anonse challenge to text
				Set_WeCanAnonseChallengeStatus (1);

				Debug.Log ("PlayerPrefs. challenge complete. score - reseted. current score: " + PlayerPrefs.GetInt (challengeScoreSrting, 0));
			}
		} else {
			//IT IS HURT!
			//show hurt screen only if we have current score
			if (currentChallengeScore >= 1) {
				// Being hurt with at least one goal counted triggers the hurt handling; with a
				// score of 0 only the reset below happens.
				GameplayController.instance.HideChallengeScoreText ();
				GameManager.instance.HurtCheckGameStatus ();

			}
			// Any hurt resets the saved score, whatever it was.
			Set_ChallengeScoreToZero ();
		}
	}
	public void Get_ChallengeScore ()
	{
		int currentChallengeScore = PlayerPrefs.GetInt (challengeScoreSrting, 0);
		// Set_ChallengeScore reads PlayerPrefs directly, so this copy in ChallengesManager
		// reflects the saved score only as of the last call here.
		ChallengesManager.instance.challengeCurrentScore = currentChallengeScore;
	}


	/// <summary>
	/// Increments the saved quest count, e.g. 4 becomes 5, reports the new total to the
	/// leaderboard, then saves it and mirrors it into ChallengesManager.
	/// </summary>
	private void SetHowManyQuestsDone ()
	{
		int HowManyQuestsDone = PlayerPrefs.GetInt (howManyQuestsDoneString, 0);
		HowManyQuestsDone = HowManyQuestsDone + 1;

		Leaderboard.instance.ReportScore (HowManyQuestsDone);

		PlayerPrefs.SetInt (howManyQuestsDoneString, HowManyQuestsDone);

		ChallengesManager.instance.howManyQuestsDone = HowManyQuestsDone;
	}





	//ITS A CHALLENGE
	public void Get_ItIsChallenge_Status ()
	{
		// With nothing saved this yields 1, so a fresh install starts with a challenge active.
		int currentStatus = PlayerPrefs.GetInt (challengeStatusString, 1);
		ChallengesManager.instance.itIsChallengeNow = currentStatus;
	}


	//WE CAN ANONSE CHALLENGE COMPLETION
	public void Set_WeCanAnonseChallengeStatus (int currentWeCanAnonseChallengeStatus)
	{
		PlayerPrefs.SetInt (weCanAnonseChallengeStatusString, currentWeCanAnonseChallengeStatus);
	}
	public void Get_WeCanAnonseChallengeStatus ()
	{
		int currentWeCanAnonseChallengeStatus = PlayerPrefs.GetInt (weCanAnonseChallengeStatusString, 0);
		ChallengesManager.instance.weCanAnonseChallenge_Status = currentWeCanAnonseChallengeStatus;
	}


	//FREE GIFT STATUS
	public void Set_FreeGiftStatus (int currentFreeGiftStatus)
	{
		PlayerPrefs.SetInt (freeGiftStatusString, currentFreeGiftStatus);
	}
	public void Get_FreeGiftStatus ()
	{
		int currentFreeGiftStatus = PlayerPrefs.GetInt (freeGiftStatusString, 0);
		ChallengesManager.instance.itIsGift = currentFreeGiftStatus;
	}


	//GET CHALLENGE COMPLETE SHOW BUTTONS STATUS
	public void Set_ChallengeComplete_ShowButton_Status (int currentChallengeCompleteStatus)
	{
		PlayerPrefs.SetInt (challengeCompleteStatusString, currentChallengeCompleteStatus);
	}
	public void Get_ChallengeComplete_ShowButton_Status ()
	{
		int currentChallengeCompleteStatus = PlayerPrefs.GetInt (challengeCompleteStatusString, 0);
		ChallengesManager.instance.challengeComplete_ShowButton_Status = currentChallengeCompleteStatus;
	}

	//GET CHALLENGE NAME
	public void Set_ChallengeSystemName (string currentChallengeName)
	{
		PlayerPrefs.SetString (challengeNameSrting, currentChallengeName);
		Debug.Log ("PlayerPrefs. set current challenge name to PlayerPrefs: " + currentChallengeName);
	}
	public void Get_ChallengeSystemName ()
	{
		// Falls back to the text "default challenge" when no name was saved.
		string currentChallengeName = PlayerPrefs.GetString (challengeNameSrting, "default challenge");
		ChallengesManager.instance.currentChallengeSystemName = currentChallengeName;
	}


	//get/set DATE OF FREE GIFT TIMER
	public void Get_DateFreeGiftWasGiven ()
	{
		// The date is stored as the long from DateTime.ToBinary written as text; with no saved
		// value the default is the current time, so a first read yields now, and a saved string
		// that is not a valid integer makes Convert.ToInt64 throw.
		string dateString = PlayerPrefs.GetString (freeGiftWasGivenDateSrting, DateTime.Now.ToBinary ().ToString ());
		long tempDate = Convert.ToInt64 (dateString);
		ChallengesManager.instance.lastFreeGiftDate = DateTime.FromBinary (tempDate);
	}
	/// <summary>
	/// Writes in the same ToBinary text format that Get_DateFreeGiftWasGiven parses.
	/// </summary>
	public void Set_DateFreeGiftWasTakenByUser (DateTime freeGiftDame)
	{
		PlayerPrefs.SetString (freeGiftWasGivenDateSrting, freeGiftDame.ToBinary ().ToString ());
	}


	//get/set CURRENT CHALLENGE OBJECT TO BE SPANWED
	public void Get_CurrentChallengeObject_Number_ToBeSpawn ()
	{
		int challengeObjectNumber_WasSpawned = PlayerPrefs.GetInt (challengeObjectNumberSrting, 0);
		// The key holds the number of the last object spawned and SpeedCounter gets the next one,
		// e.g. saved 4 gives 5, and nothing saved gives 1.
		SpeedCounter.instance.current_challengeObject_Number = challengeObjectNumber_WasSpawned + 1;
	}
	public void Set_ChallengeObject_Number_WasSpawned (int challengeObjectNumber_WasSpawned)
	{
		PlayerPrefs.SetInt (challengeObjectNumberSrting, challengeObjectNumber_WasSpawned);
	}


	//get/set FREE GIFT NUMBER
	public void Get_FreeGiftNumber_WeCanGive ()
	{
		// Same offset as the challenge object: the saved number of the last gift taken plus one,
		// e.g. 2 gives 3, and nothing saved gives 1.
		int freeGiftNumberWeCanGive = PlayerPrefs.GetInt (freeGiftNumberSrting, 0);
		freeGiftNumberWeCanGive++;
		ChallengesManager.instance.freeGiftNumber_WeCanGive = freeGiftNumberWeCanGive;
		Debug.Log ("PlayerPrefs. gift number we can give: " + freeGiftNumberWeCanGive);
	}
	public void Set_FreeGiftNumber_UserWillTake (int freeGiftNumber)
	{
		PlayerPrefs.SetInt (freeGiftNumberSrting, freeGiftNumber);
	}


	//SLOT 1
	//EVENTS SAVE/LOAD
	public void Set_ListWithAllEvents_Slot1 ()
	{
		// Shares GameplayController's list rather than copying it, writes the count first and then
		// one key per item; keys left from a longer earlier save stay in PlayerPrefs but are not
		// read, since loading stops at the saved count.
		listWithAllEvents_Slot1 = GameplayController.instance.listWithAllEvents_Slot1;
		PlayerPrefs.SetInt (listWithAllEvents_Slot1_numberOfEvents, listWithAllEvents_Slot1.Count);

		for (int i = 0; i < listWithAllEvents_Slot1.Count; i++) {
			PlayerPrefs.SetString (listWithAllEvents_Slot1_eventsNames + i, listWithAllEvents_Slot1 [i]);
			Debug.Log ("PlayerPrefs. Slot 1. set events to PlayerPrefs list: " + listWithAllEvents_Slot1 [i]);
		}
	}
	public void Get_ListWithAllEvents_Slot1 ()
	{

		// Appends to GameplayController's list without clearing it, so a second load adds each
		// saved name again; a saved count of 0, or no count at all, asks GameplayController to
		// build the list instead.
		int counterOfEventsToLoad = PlayerPrefs.GetInt (listWithAllEvents_Slot1_numberOfEvents, 0);

		for (int i = 0; i < counterOfEventsToLoad; i++) {
			string tempEvent_GameObjectName = PlayerPrefs.GetString (listWithAllEvents_Slot1_eventsNames + i);

			GameplayController.instance.listWithAllEvents_Slot1.Add (tempEvent_GameObjectName);
			Debug.Log ("PlayerPrefs. Slot 1. get event from PlayerPrefs list: " + tempEvent_GameObjectName);
		}

		if (counterOfEventsToLoad == 0) {
			Debug.Log ("PlayerPrefs. WARNING! Slot 1. events to load: " + counterOfEventsToLoad);
			GameplayController.instance.Create_ListWithAllEvents_Slot1 ();
		}

	}


	//SLOT 2
	//EVENTS SAVE/LOAD
	public void Set_ListWithAllEvents_Slot2 ()
	{
		// Same scheme as slot 1, under the slot 2 keys.
		listWithAllEvents_Slot2 = GameplayController.instance.listWithAllEvents_Slot2;
		PlayerPrefs.SetInt (listWithAllEvents_Slot2_numberOfEvents, listWithAllEvents_Slot2.Count);

		for (int i = 0; i < listWithAllEvents_Slot2.Count; i++) {
			PlayerPrefs.SetString (listWithAllEvents_Slot2_eventsNames + i, listWithAllEvents_Slot2 [i]);
			Debug.Log ("PlayerPrefs. Slot 2. set events to PlayerPrefs list: " + listWithAllEvents_Slot2 [i]);
		}
	}
	public void Get_ListWithAllEvents_Slot2 ()
	{

		int counterOfEventsToLoad = PlayerPrefs.GetInt (listWithAllEvents_Slot2_numberOfEvents, 0);

		for (int i = 0; i < counterOfEventsToLoad; i++) {
			string tempEvent_GameObjectName = PlayerPrefs.GetString (listWithAllEvents_Slot2_eventsNames + i);

			GameplayController.instance.listWithAllEvents_Slot2.Add (tempEvent_GameObjectName);
			Debug.Log ("PlayerPrefs. Slot 2. get event from PlayerPrefs list: " + tempEvent_GameObjectName);
		}

		if (counterOfEventsToLoad == 0) {
			Debug.Log ("PlayerPrefs. WARNING! Slot 2. events to load: " + counterOfEventsToLoad);
			GameplayController.instance.Create_ListWithAllEvents_Slot2 ();
		}

	}






	//CHARACTERS LIST SAVE/LOAD
	public void Set_ListCharactersUnlocked ()
	{
		// Same count plus indexed keys scheme, taken from Shop.listCharactersUnlocked.
		listCharactersUnlockedForSave = Shop.instance.listCharactersUnlocked;
		PlayerPrefs.SetInt (listCharactersUnlocked_numberOfCharacters, listCharactersUnlockedForSave.Count);

		for (int i = 0; i < listCharactersUnlockedForSave.Count; i++) {
			PlayerPrefs.SetString (listCharactersUnlocked_characterNames + i, listCharactersUnlockedForSave [i]);
			Debug.Log ("PlayerPrefs. set unlocked character to PlayerPrefs list: " + listCharactersUnlockedForSave [i]);
		}
	}
	public void Get_ListCharactersUnlocked ()
	{

		// Appends to Shop.listCharactersUnlocked; when no characters were saved,
		// Shop.CreateListWith_CharactersUnlocked builds the starting list.
		int counterOfCharectersToLoad = PlayerPrefs.GetInt (listCharactersUnlocked_numberOfCharacters, 0);

		for (int i = 0; i < counterOfCharectersToLoad; i++) {
			string tempCharacterName = PlayerPrefs.GetString (listCharactersUnlocked_characterNames + i);

			Shop.instance.listCharactersUnlocked.Add (tempCharacterName);
			Debug.Log ("PlayerPrefs. get unlocked character from PlayerPrefs list: " + tempCharacterName);
		}

		if (counterOfCharectersToLoad == 0) {
			Debug.Log ("PlayerPrefs. WARNING! characters to load: " + counterOfCharectersToLoad);
			Shop.instance.CreateListWith_CharactersUnlocked ();
		}

	}


	//CHARACTER SAVE/LOAD GAMEOBJECT NAME
	public void GetCharacterSystemName ()
	{
		// Falls back to CHAR_VikingBoy, which holds an identifier only once SetProductIDs has run.
		string currentCharacterSystemName = PlayerPrefs.GetString (characterString, CHAR_VikingBoy);
		Shop.instance.characterSystemName = currentCharacterSystemName;

	}
	public void SetCharacterSystemName (string currentCharacterSystemName)
	{
		PlayerPrefs.SetString (characterString, currentCharacterSystemName);
		Debug.Log ("PlayerPrefs. set current character system name to PlayerPrefs: " + currentCharacterSystemName);
	}


	//LOCATION SAVE/LOAD GAMEOBJECT NAME
	public void GetLocationSystemName ()
	{
		// Falls back to LOCATION_vikingsOcean when nothing is saved.
		string currentLovationSystemName = PlayerPrefs.GetString (locationSrting, LOCATION_vikingsOcean);

	}
	public void SetLocationSystemName (string currentLocationSystemName)
	{
		PlayerPrefs.SetString (locationSrting, currentLocationSystemName);
		Debug.Log ("PlayerPrefs. set current location system name to PlayerPrefs: " + currentLocationSystemName);
	}


	//TIMES GAME WAS OPENED
	public void GetTimesGameWasOpened ()
	{
		// Only zero versus nonzero matters: any saved count above 0 marks the game as opened
		// before.
		int currentTimesGameWasOpened = PlayerPrefs.GetInt (timesGameWasOpenedString, 0);

		if (currentTimesGameWasOpened == 0) {
			Shop.instance.gameWasOpenedBefore = false;
		} else {
			Shop.instance.gameWasOpenedBefore = true;
		}
	}
	public void SetTimesGameWasOpened (int currentTimesGameWasOpened)
	{
		PlayerPrefs.SetInt (timesGameWasOpenedString, currentTimesGameWasOpened);
	}


	//COIN SCORE SAVE/LOAD
	public void GetCoinScore ()
	{
		int savedCoinValue = PlayerPrefs.GetInt (coinString, 0);
		GameManager.instance.coins = savedCoinValue;

	}
	public void SetCoinScore (int currentCoinCount)
	{
		PlayerPrefs.SetInt (coinString, currentCoinCount);
	}


	//SPEED
	public void GetSpeedOnCurrentLavel ()
	{
		// With nothing saved the speed starts at SpeedCounter.speedMaximum, so SpeedCounter must
		// be set up before this call.
		float currentSpeed = PlayerPrefs.GetFloat (speedOnCurrentLevel, SpeedCounter.instance.speedMaximum);
		SpeedCounter.instance.speedOnCurrentLevel = currentSpeed;
	}

	//SETTINGS
	//shadow
	public void GetShadowState ()
	{
		// Shadows default to on (1) when nothing is saved.
		int thisIsDefault = 1;
		int currentShadowState = PlayerPrefs.GetInt (shadowState, thisIsDefault);

		// These are static fields reached through the class names, so no instance of either class
		// is needed.
		UISettingsButton.currentShadowState = currentShadowState;
		SettigsController.shadowState = currentShadowState;
	}

	//sounds
	public void GetSoundsState ()
	{
		// Sounds also default to 1 and go to the same two static holders.
		int currentSoundsState = PlayerPrefs.GetInt (soundsState, 1);

		UISettingsButton.currentSoundsState = currentSoundsState;
		SettigsController.soundsState = currentSoundsState;
	}

	//control tips state
	public void GetControlTipsState ()
	{
		// Control tips default to 1 when nothing is saved.
		int currentControlTipsState = PlayerPrefs.GetInt (controlTipState, 1);

		ControlTipsManager.instance.currentControlTipsState = currentControlTipsState;
	}
	public void SetControlTipsState (int currentControlTipsState)
	{
		PlayerPrefs.SetInt (controlTipState, currentControlTipsState);
	}


	//RandomSelectionIndex

	public void GetRandomSelectionInShopIndex ()
	{
		int currentRandomSelectionInShopIndex = PlayerPrefs.GetInt (randomSelectionInShopIndex, 0);
		Shop.instance.randomSelectionInShopIndex = currentRandomSelectionInShopIndex;

	}
	public void SetRandomSelectionInShopIndex (int currentRandomSelectionInShopIndex)
	{
		PlayerPrefs.SetInt (randomSelectionInShopIndex, currentRandomSelectionInShopIndex);
	}

	//set
	public void SetShadowState (int currentShadowState)
	{
		PlayerPrefs.SetInt (shadowState, currentShadowState);
	}

	public void SetSoundsState (int currentSoundsState)
	{
		PlayerPrefs.SetInt (soundsState, currentSoundsState);
	}

	public void SetTapSwipeState (int currentTapSwipeState)
	{
		PlayerPrefs.SetInt (tapSwipeState, currentTapSwipeState);
	}



	//IAP
	//get/set IAP_Character Index check is it unplocked or not
	public void GetProductCharacter_Index (string currentCharacter)
	{
		//viking boy
		if (currentCharacter == CHAR_VikingBoy) {
			// Reads the 0/1 unlock flag stored under the character's own identifier; 1 means
			// unlocked, and IAPManager queries the store only when the result is 0.
			Shop.instance.currentProductCharacter_Index = PlayerPrefs.GetInt (CHAR_VikingBoy, 0);
			Debug.Log ("PlayerPrefs. " + currentCharacter + " productCharacterIndex: " + Shop.instance.currentProductCharacter_Index);
		}

		//viking girl
		else if (currentCharacter == CHAR_VikingGirl) {
			Shop.instance.currentProductCharacter_Index = PlayerPrefs.GetInt (CHAR_VikingGirl, 0);
			Debug.Log ("PlayerPrefs. " + currentCharacter + " productCharacterIndex: " + Shop.instance.currentProductCharacter_Index);
		}

		//hockey player
		else if (currentCharacter == CHAR_HockeyPlayer) {
			Shop.instance.currentProductCharacter_Index = PlayerPrefs.GetInt (CHAR_HockeyPlayer, 0);
			Debug.Log ("PlayerPrefs. " + currentCharacter + " productCharacterIndex: " + Shop.instance.currentProductCharacter_Index);
		}

		//hockey referee
		else if (currentCharacter == CHAR_HockeyReferee) {
			Shop.instance.currentProductCharacter_Index = PlayerPrefs.GetInt (CHAR_HockeyReferee, 0);
			Debug.Log ("PlayerPrefs. " + currentCharacter + " productCharacterIndex: " + Shop.instance.currentProductCharacter_Index);
		}

		//american football player
		else if (currentCharacter == CHAR_AmericanFootbalPlayer) {
			// This character defaults to 1, so it counts as unlocked without any saved purchase.
			Shop.instance.currentProductCharacter_Index = PlayerPrefs.GetInt (CHAR_AmericanFootbalPlayer, 1);
			Debug.Log ("PlayerPrefs. " + currentCharacter + " productCharacterIndex: " + Shop.instance.currentProductCharacter_Index);
		}


		else {
			// For an unknown identifier Shop.currentProductCharacter_Index keeps its previous
			// value.
			Debug.Log ("PlayerPrefs. WARNING! " + currentCharacter + " not exist.");
		}


	}
	/// <summary>
	/// Writes 1 under whatever key it is given, with no check against the known identifiers;
	/// IAPManager calls it for each product that has a receipt and after a purchase with a receipt.
	/// </summary>
	public void SetProductCharacter_Index (string currentCharacter)
	{
		PlayerPrefs.SetInt (currentCharacter, 1);
		Debug.Log ("PlayerPrefs. setted productCharacterIndex 1, for: " + currentCharacter);
	}

}
