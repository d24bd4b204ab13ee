/*
 * Runs the in-game HUD and the screens shown after the player dies. On wake it hides every panel,
 * button and plashka, then writes the time, coin and challenge-score texts. After a death it fills
 * two fixed places on the progress panel from two weighted event queues: string lists tried in a
 * fixed priority order, where each pick is removed and the list is rebuilt once empty, and
 * HighScoreCounter is called after each change. ShowEventPanel plays timed reward sequences and,
 * for most panel kinds, ends by running the same slot checks again. All timing uses coroutines
 * started on this component, so StopAllCoroutines cancels every pending show, fade, shake and
 * countdown at once; values read from ChallengesManager are preceded by HighScoreCounter Get_
 * calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameplayController : MonoBehaviour
{
	/// <summary>
	/// Awake overwrites this, so if more than one instance exists, the one that woke last is the
	/// one every other script reaches.
	/// </summary>
	public static GameplayController instance; // for Singleton
	#region Widgets
	[Header("Screen Text")]
	public Text timeText;
	public Text bestTimeText;
	public Text coinText;
	public Text challengeScoreText;

	[Header("Event Panel Text")]
	public Image eventNameBG;
	public Image questsDoneBG;

	public GameObject howManyEarnedBG;
	public GameObject nextFreeGiftInBG;

	[Header("Panels")]
	public GameObject progressPanel;
	public GameObject eventPanel;
	public GameObject settingsPanel;
	public GameObject shopPanel;
	public GameObject pausePanel;

	[Header("Buttons")]
	public GameObject adsToCoins_Button;
	public GameObject freeGiftReady_Button;
	public GameObject challengeDoneGiftReady_Button;
	public GameObject appStore_Button;

	[Header("Plashki")]
	public GameObject freeGift_Plashka;
	public GameObject сhallenge_Plashka;
	public GameObject buyCharacterForCoins_Plashka;

	[Header("Other Buttons")]
	public GameObject openShopButton;
	public GameObject sendEmailButton;
	public GameObject gameInstagramButton;
	public GameObject gameFacebookButton;

	[Header("Pause Panel Objects")]
	public GameObject pausePanelIcon;
	/// <summary>
	/// Holds the resume countdown digits; GamePauseShowPausedPanel hides it and the countdown shows
	/// it in place of the pause icon.
	/// </summary>
	public Text pausePanelDigitsText;
	#endregion

	#region Color

	[Header("Color")]
	private Color highLightedDigitsColor;
	private Color coinColor;
	private Color shieldColor;
	#endregion

	#region Variables
	/// <summary>
	/// When true, PlayerDied_ShowProgressPanel shows nothing and cancels this component's
	/// coroutines, and the ads-to-coins slot event shows no button. Nothing in this class sets it.
	/// </summary>
	[HideInInspector] public bool adWathced;
	[HideInInspector] public bool gameStarted;
	[HideInInspector] public bool reachedBestTime;
	[HideInInspector] public bool timeTextOnScreen;

	// Sizes
	[HideInInspector] public int fontSizeNormal;
	/// <summary>
	/// Like fontSizeNormal, these stay zero until Start assigns them; they feed both Text.fontSize
	/// and the &lt;size=...&gt; rich-text tags built into strings below.
	/// </summary>
	[HideInInspector] public int fontSizeMiddle;
	[HideInInspector] public int fontSizeBig;

	/// <summary>
	/// Start derives it from fontSizeNormal, so changing the normal size also changes the coin icon
	/// size.
	/// </summary>
	[HideInInspector] public int fontSizeCoinIcon;

	[HideInInspector] public int fontSizeHowManyEarned;
	[HideInInspector] public int fontSizeHowManyEarnedCoinIcon;

	#endregion

	private UIProgressButton UIProgressButton;

	/// <summary>
	/// The 3D box is shown only in panel kinds 3 and 4 of ShowEventPanel; kinds 1 and 2 hide it.
	/// </summary>
	[Header("UI 3D objects")]
	public GameObject giftBox;

	#region Events Queue

	// event names
	private string saleReady_event;
	/// <summary>
	/// SetEventsNames fills these in Awake; queues match them with == and List.Contains, so a pick
	/// depends on string content.
	/// </summary>
	private string freeGiftReady_event;
	private string challengeDoneGiftReady_event;
	private string weCanAnonseChallenge_event;
	private string adsToCoins_event;
	private string freeGiftIn_event;
	private string appStore_event;
	private string challengeScore_event;
	private string newChallengeIn_event;

	/// <summary>
	/// Last event picked for each slot. It changes only when an event branch runs, so it keeps its
	/// old value through free-gift turns and through deaths where the slot is still occupied. Slot
	/// 2 and WaitAndShowButton both read the slot 1 value.
	/// </summary>
	private string selected_event_Slot1;
	private string selected_event_Slot2;

	// new events lists for each slot
	[HideInInspector] public List<string> listWithAllEvents_Slot1 = new List<string>(); 
	/// <summary>
	/// Both lists are weighted queues: a name may appear several times and List.Remove drops only
	/// the first copy, so an event is picked once per copy before the list runs out.
	/// </summary>
	[HideInInspector] public List<string> listWithAllEvents_Slot2 = new List<string>(); 

	// game objects from slots
	private GameObject gameObjectSlot_1;
	/// <summary>
	/// Object currently occupying each place; a slot is refilled only after its object has been
	/// deactivated, which the slot checks detect through activeSelf.
	/// </summary>
	private GameObject gameObjectSlot_2;

	#endregion

	/// <summary>
	/// Deactivates each listed panel, event button, plashka, social button and the gift box, so
	/// none of them start visible whatever their state in the scene. SetEventsNames runs first so
	/// the Create_ methods never queue null names.
	/// </summary>
	private void Awake()
	{
		instance = this;

		SetEventsNames();

		// setting panels
		progressPanel.SetActive(false);
		settingsPanel.SetActive(false);

		// event buttons
		adsToCoins_Button.SetActive(false);
		freeGiftReady_Button.SetActive(false);
		challengeDoneGiftReady_Button.SetActive(false);
		appStore_Button.SetActive(false);

		// event plashkis
		freeGift_Plashka.SetActive(false);
		сhallenge_Plashka.SetActive(false);
		buyCharacterForCoins_Plashka.SetActive(false);


		// other buttons
		sendEmailButton.SetActive(false);
		gameInstagramButton.SetActive(false);
		gameFacebookButton.SetActive(false);

		// panels
		eventPanel.SetActive(false);
		pausePanel.SetActive(false);
		shopPanel.SetActive(false);

		// event 3d objects
		giftBox.SetActive(false);
	}

	void Start()
	{
		coinText.gameObject.GetComponent<Animator>().Play("ScreenTextIdle");
		challengeScoreText.gameObject.GetComponent<Animator>().Play("ScreenTextIdle");

		fontSizeNormal = 80;
		fontSizeMiddle = 95;
		fontSizeBig = 110;

		// The division is integer, so 80 / 4 is already 20 before RoundToInt and the coin icon
		// size is 60; likewise 280 / 5 gives 56 and the earned-coin icon size is 224.
		fontSizeCoinIcon = fontSizeNormal - Mathf.RoundToInt(fontSizeNormal / 4);

		fontSizeHowManyEarned = 280;
		fontSizeHowManyEarnedCoinIcon = fontSizeHowManyEarned - Mathf.RoundToInt(fontSizeHowManyEarned / 5);

		// Colors are captured from the texts as configured in the scene; coinColor is later
		// reapplied to the coin text, the shop price texts and revealed reward amounts.
		highLightedDigitsColor = timeText.color;

		coinColor = coinText.color;

		Shop.instance.characterRealMoneyPriceText.color = coinColor;
		Shop.instance.characterCoinPriceText.color = coinColor;

		// Cancels any coroutine already started on this component before the flags below are
		// reset.
		StopAllCoroutines();

		gameStarted = false;
		reachedBestTime = false;
		timeTextOnScreen = false;

		// set panels max alpha value
		eventPanel.GetComponent<Graphic>().color = ColorManager.instance.panelsBGColor;
		settingsPanel.GetComponent<Graphic>().color = ColorManager.instance.panelsBGColor;
	}

	public void ShowShopPanel()
	{
		shopPanel.SetActive(true);
	}

	public void HideShopPanel()
	{
		shopPanel.SetActive(false);
	}

	public void StartGame()
	{
		Debug.Log("GameplayController. game started.");
		gameStarted = true;
	}

	#region What to show on screen

	/// <summary>
	/// Shows the progress panel unless an ad was watched, in which case every pending coroutine
	/// here is cancelled instead.
	/// </summary>
	public void PlayerDied_ShowProgressPanel()
	{
		if (adWathced)
		{
			StopAllCoroutines();
		}
		else
		{
			progressPanel.SetActive(true);

			// сheck button to show in Slot_1
			PlayerDied_CheckButtonsToShow_Slot_1();
			// Slot 1 must be checked first, because slot 2 leaves its place empty when slot 1 has
			// just picked the sale event.
			PlayerDied_CheckButtonsToShow_Slot_2();
		}
	}

	private void SetEventsNames()
	{
		freeGiftReady_event = "freeGiftReady";
		challengeDoneGiftReady_event = "challengeDoneGiftReady";
		weCanAnonseChallenge_event = "weCanAnonseChallenge";

		saleReady_event = "saleReady";
		adsToCoins_event = "adsToCoins";
		freeGiftIn_event = "freeGiftIn";
		appStore_event = "appStore";

		challengeScore_event = "challengeScore";
		newChallengeIn_event = "newChallengeIn";


		Debug.Log("GameplayController. set events names.");
	}

	/// <summary>
	/// Appends without clearing: one sale, five ads-to-coins, one free-gift countdown and one
	/// rate-us entry, 8 in all, so an ad offer comes up five times per cycle. The priority order in
	/// PlayerDied_CheckButtonsToShow_Slot_1, not list order, decides which entry is picked. Calling
	/// it on a non-empty list adds a second set.
	/// </summary>
	public void Create_ListWithAllEvents_Slot1()
	{
		listWithAllEvents_Slot1.Add(saleReady_event);

		listWithAllEvents_Slot1.Add(adsToCoins_event);
		listWithAllEvents_Slot1.Add(adsToCoins_event);
		listWithAllEvents_Slot1.Add(adsToCoins_event);
		listWithAllEvents_Slot1.Add(adsToCoins_event);
		listWithAllEvents_Slot1.Add(adsToCoins_event);

		listWithAllEvents_Slot1.Add(freeGiftIn_event);
		listWithAllEvents_Slot1.Add(appStore_event);

		HighScoreCounter.instance.Set_ListWithAllEvents_Slot1();

		Debug.Log("GameplayController. Slot 1. created list with events. total events: " + listWithAllEvents_Slot1.Count);
	}

	/// <summary>
	/// Same pattern for slot 2 with one challenge-score and one new-challenge countdown entry.
	/// </summary>
	public void Create_ListWithAllEvents_Slot2()
	{
		listWithAllEvents_Slot2.Add(challengeScore_event);
		listWithAllEvents_Slot2.Add(newChallengeIn_event);

		HighScoreCounter.instance.Set_ListWithAllEvents_Slot2();

		Debug.Log("GameplayController. Slot 2. created list with events. total events: " + listWithAllEvents_Slot2.Count);
	}

	/// <summary>
	/// Removes the first copy of the picked event. If that empties the list, it rebuilds the list
	/// and removes the same event again so it doesn't lead the next cycle. Example: a cycle ending
	/// with appStore yields sale, 5 ads, freeGiftIn (7 entries). That cycle ends with freeGiftIn,
	/// so the next one has appStore but no freeGiftIn, and the two alternate from then on.
	/// </summary>
	private void DeleteEventFromList_AndCreateNewList_IfEmpty_Slot1()
	{
		listWithAllEvents_Slot1.Remove(selected_event_Slot1);
		Debug.Log("GameplayController. Slot 1. event deleted: " + selected_event_Slot1);
		Debug.Log("GameplayController. Slot 1. events in list left: " + listWithAllEvents_Slot1.Count);

		HighScoreCounter.instance.Set_ListWithAllEvents_Slot1();

		if (listWithAllEvents_Slot1.Count == 0)
		{
			Debug.Log("GameplayController. Slot 1. no events in the list.");

			Create_ListWithAllEvents_Slot1();
			listWithAllEvents_Slot1.Remove(selected_event_Slot1);

			Debug.Log("GameplayController. Slot 1. event deleted again: " + selected_event_Slot1);
			Debug.Log("GameplayController. Slot 1. events in list left: " + listWithAllEvents_Slot1.Count);

			HighScoreCounter.instance.Set_ListWithAllEvents_Slot1();
		}
	}

	/// <summary>
	/// Trace: the list starts as [challengeScore, newChallengeIn]. Picking challengeScore leaves
	/// [newChallengeIn]. Picking that empties the list, which is rebuilt and has newChallengeIn
	/// removed again, leaving [challengeScore]. After that the two alternate, one per death.
	/// </summary>
	private void DeleteEventFromList_AndCreateNewList_IfEmpty_Slot2()
	{
		listWithAllEvents_Slot2.Remove(selected_event_Slot2);
		Debug.Log("GameplayController. Slot 2. event deleted: " + selected_event_Slot2);
		Debug.Log("GameplayController. Slot 2. events in list left: " + listWithAllEvents_Slot2.Count);

		HighScoreCounter.instance.Set_ListWithAllEvents_Slot2();

		if (listWithAllEvents_Slot2.Count == 0)
		{
			Debug.Log("GameplayController. Slot 2. no events in the list.");

			Create_ListWithAllEvents_Slot2();
			listWithAllEvents_Slot2.Remove(selected_event_Slot2);

			Debug.Log("GameplayController. Slot 2. event deleted again: " + selected_event_Slot2);
			Debug.Log("GameplayController. Slot 2. events in list left: " + listWithAllEvents_Slot2.Count);

			HighScoreCounter.instance.Set_ListWithAllEvents_Slot2();
		}
	}

	/// <summary>
	/// Puts at most one object into the upper place (local Y 120). An event is removed as soon as
	/// it is picked, even if its condition then fails, which leaves the place empty for this death.
	/// </summary>
	private void PlayerDied_CheckButtonsToShow_Slot_1()
	{
		float place_1_Appears = 120f; // slot 1 place by Y
		float showDelay = 0f;

		// Both run before itIsGift, minutesToFreeGift and hoursToFreeGift are read below.
		HighScoreCounter.instance.Get_FreeGiftStatus();
		ChallengesManager.instance.CheckIf_WeCanGiveFreeGift();

		// 1 SLOT //
		// a slot whose object was hidden on release is free again
		if (gameObjectSlot_1 != null && !gameObjectSlot_1.activeSelf) gameObjectSlot_1 = null;
		if (gameObjectSlot_1 == null)
		{
			// A ready free gift takes precedence and consumes no event, so selected_event_Slot1
			// keeps its previous value.
			if (ChallengesManager.instance.itIsGift == 1)
			{
				gameObjectSlot_1 = freeGiftReady_Button;

				gameObjectSlot_1.GetComponentInChildren<Text>().fontSize = fontSizeNormal;
				gameObjectSlot_1.GetComponentInChildren<Text>().text = "free gift";
			}
			else if (listWithAllEvents_Slot1.Contains(saleReady_event))
			{
				selected_event_Slot1 = saleReady_event;
				DeleteEventFromList_AndCreateNewList_IfEmpty_Slot1();

				Shop.instance.CreateListWith_CharactersWeCanBuyWithCoins();

				// With no buyable character the place stays empty; because selected_event_Slot1 is
				// now the sale event, slot 2 stays empty too.
				if (Shop.instance.listCharactersWeCanBuyWithCoins.Count == 0)
				{
					Debug.Log("GameplayController. no characters we can buy with coins.");
				}
				else
				{
					Shop.instance.Select_Random_CharacterNameWeCanBuyForCoins_FromLockedList();
					Shop.instance.FindOut_CharacterPublicName_BasedOnSystemName_AndSetIt();
					Shop.instance.CheckIfWeCanBuyCharacterForCoins();

					// The sale plashka sits at Y 0 instead of 120. Its child stays inactive while
					// AnimateAlpha activates the plashka and fades it in over 0.2 s, and
					// WaitAndShowButton then activates the child and has Shop spawn the character.
					place_1_Appears = 0;
					gameObjectSlot_1 = buyCharacterForCoins_Plashka.transform.GetChild(0).gameObject;
					gameObjectSlot_1.SetActive(false);
					StartCoroutine(AnimateAlpha(1, 0.2f, buyCharacterForCoins_Plashka));
				}

				Debug.Log("GameplayController. total characters: " + Shop.instance.listCharactersAll.Count);
				Debug.Log("GameplayController. total locked characters: " + Shop.instance.listCharactersWeCanBuyWithCoins.Count);
			}
			else if (listWithAllEvents_Slot1.Contains(adsToCoins_event))
			{
				selected_event_Slot1 = adsToCoins_event;
				DeleteEventFromList_AndCreateNewList_IfEmpty_Slot1();

				// Shown only when an ad is ready and none was watched; otherwise the event is used
				// up with nothing shown.
				if (Advertisement.IsReady() && (adWathced == false))
				{
					gameObjectSlot_1 = adsToCoins_Button;

					gameObjectSlot_1.GetComponentInChildren<Text>().fontSize = fontSizeNormal;
					gameObjectSlot_1.GetComponentInChildren<Text>().text = "get ~";
				}
				else
				{
					Debug.Log("GameplayController. ads not ready or already showed");
				}
			}
			else if (listWithAllEvents_Slot1.Contains(freeGiftIn_event))
			{
				selected_event_Slot1 = freeGiftIn_event;
				DeleteEventFromList_AndCreateNewList_IfEmpty_Slot1();

				// Shown only while no gift is ready. Example: hours 0, minutes 7 gives "free gift
				// in <size=110>7 </size>min"; hours 2, minutes 5 gives "free gift in <size=110>2
				// </size>h <size=110>5 </size>min", the numbers drawn larger through Unity
				// rich-text size tags.
				if (ChallengesManager.instance.itIsGift == 0)
				{
					int minutes = ChallengesManager.instance.minutesToFreeGift;
					int hours = ChallengesManager.instance.hoursToFreeGift;

					gameObjectSlot_1 = freeGift_Plashka;

					gameObjectSlot_1.GetComponentInChildren<Text>().fontSize = fontSizeNormal;

					string freeGiftInString;

					if (hours == 0)
					{
						freeGiftInString = "free gift in <size=" + fontSizeBig + ">" + minutes + " </size>min";
						gameObjectSlot_1.GetComponentInChildren<Text>().text = freeGiftInString;
					}
					else
					{
						freeGiftInString = "free gift in <size=" + fontSizeBig + ">" + hours + " </size>h " + "<size=" + fontSizeBig + ">" + minutes + " </size>min";
						gameObjectSlot_1.GetComponentInChildren<Text>().text = freeGiftInString;
					}
				}
				else
				{
					Debug.Log("GameplayController. FreeGift not taken by user. event canceled: " + selected_event_Slot1);
				}
			}
			else if (listWithAllEvents_Slot1.Contains(appStore_event))
			{
				selected_event_Slot1 = appStore_event;
				DeleteEventFromList_AndCreateNewList_IfEmpty_Slot1();

				gameObjectSlot_1 = appStore_Button;

				gameObjectSlot_1.GetComponentInChildren<Text>().fontSize = fontSizeNormal;
				gameObjectSlot_1.GetComponentInChildren<Text>().text = "rate us";
			}

			// set objects
			if (gameObjectSlot_1 != null)
			{
				// Slot 1 uses no delay, so it appears ahead of slot 2, which waits 0.15 s.
				StartCoroutine(WaitAndShowButton(gameObjectSlot_1, place_1_Appears, showDelay));
				Debug.Log("GameplayController. slot 1. object exist in this slot");
			}
			else
			{
				Debug.Log("GameplayController. slot 1. object does't exist in this slot");
			}
		}
	}

	/// <summary>
	/// Writes "current/max", e.g. "3/10". When the challenge-complete button status is 1 it shows
	/// "10/10" whatever the stored current score. The font size is reset to fontSizeNormal each
	/// time, so the fontSizeMiddle set just before by ShowCoinTextAndTimeText does not last.
	/// </summary>
	public void SetChallengeScore()
	{
		HighScoreCounter.instance.Get_ChallengeScore();

		string currentScoreString = ChallengesManager.instance.challengeCurrentScore.ToString();
		string maximumScoreString = ChallengesManager.instance.challengeMaximumScore.ToString();

		challengeScoreText.GetComponent<Text>().fontSize = fontSizeNormal; // normal, middle, big

		HighScoreCounter.instance.Get_ChallengeComplete_ShowButton_Status();

		if (ChallengesManager.instance.challengeComplete_ShowButton_Status == 1)
		{
			challengeScoreText.GetComponent<Text>().text = maximumScoreString + "/" + maximumScoreString;
		}
		else
		{
			challengeScoreText.GetComponent<Text>().text = currentScoreString + "/" + maximumScoreString;
		}
	}

	/// <summary>
	/// Fills the lower place (local Y -120, shown 0.15 s after slot 1). Challenge status, score and
	/// system name are fetched and the public name looked up before either event is tested.
	/// </summary>
	private void PlayerDied_CheckButtonsToShow_Slot_2()
	{
		// 2 SLOT //
		// a slot whose object was hidden on release is free again
		if (gameObjectSlot_2 != null && !gameObjectSlot_2.activeSelf) gameObjectSlot_2 = null;
		// if on slot_1 event "sale" we take the place on slot_2

		if (gameObjectSlot_2 == null)
		{
			// No slot 2 event is consumed in this case, so its queue is left as it was.
			if (selected_event_Slot1 == saleReady_event)
			{
				Debug.Log("GameplayController. slot 2. object does't exist in this slot. event in Slot_1: " + selected_event_Slot1);
			}
			else
			{
				HighScoreCounter.instance.Get_ChallengeComplete_ShowButton_Status();
				HighScoreCounter.instance.Get_ItIsChallenge_Status();


				HighScoreCounter.instance.Get_ChallengeScore();

				HighScoreCounter.instance.Get_ChallengeSystemName();
				ChallengesManager.instance.FindOut_ChallengePublicName_AcordingToSystemName();

				float place_2_Appears = -120f; // slot 2 place by Y
				float showDelay = 0.15f;

				string challengePublicName = ChallengesManager.instance.currentChallengePublicName;

				if (listWithAllEvents_Slot2.Contains(challengeScore_event))
				{
					selected_event_Slot2 = challengeScore_event;
					DeleteEventFromList_AndCreateNewList_IfEmpty_Slot2();

					// The score is shown only during a running challenge whose system name is not
					// CHALL_empty: public name, a line break, then e.g. "3 / 10".
					if (ChallengesManager.instance.itIsChallengeNow == 1)
					{
						if (ChallengesManager.instance.currentChallengeSystemName != ChallengesManager.instance.CHALL_empty)
						{
							string currentScoreString = ChallengesManager.instance.challengeCurrentScore.ToString();
							string maximumScoreString = ChallengesManager.instance.challengeMaximumScore.ToString();

							gameObjectSlot_2 = сhallenge_Plashka;

							gameObjectSlot_2.GetComponentInChildren<Text>().fontSize = fontSizeNormal;
							gameObjectSlot_2.GetComponentInChildren<Text>().text = challengePublicName + System.Environment.NewLine + currentScoreString + " / " + maximumScoreString;
						}
						else
						{
							Debug.Log("GameplayController. current challenge: " + ChallengesManager.instance.currentChallengeSystemName);
						}
					}
					else
					{
						Debug.Log("GameplayController. challenge not started. event canceled: " + selected_event_Slot2);
					}
				}
				else if (listWithAllEvents_Slot2.Contains(newChallengeIn_event))
				{
					selected_event_Slot2 = newChallengeIn_event;
					DeleteEventFromList_AndCreateNewList_IfEmpty_Slot2();

					// Needs no running challenge and no ready gift. The countdown reuses the
					// free-gift minutes and hours and the same formatting as slot 1.
					if ((ChallengesManager.instance.itIsChallengeNow == 0) && (ChallengesManager.instance.itIsGift == 0))
					{
						int minutes = ChallengesManager.instance.minutesToFreeGift;
						int hours = ChallengesManager.instance.hoursToFreeGift;

						gameObjectSlot_2 = сhallenge_Plashka;
						gameObjectSlot_2.GetComponentInChildren<Text>().fontSize = fontSizeNormal;

						if (hours == 0)
						{
							gameObjectSlot_2.GetComponentInChildren<Text>().text = "new quest in <size=" + fontSizeBig + ">" + minutes + " </size>min";
						}
						else
						{
							gameObjectSlot_2.GetComponentInChildren<Text>().text = "new quest in <size=" + fontSizeBig + ">" + hours + " </size>h " + "<size=" + fontSizeBig + ">" + minutes + " </size>min";
						}
					}
					else
					{
						Debug.Log("GameplayController. challenge not completed or FreeGift not taken by user. event canceled: " + selected_event_Slot2);
					}
				}

				// set objects
				if (gameObjectSlot_2 != null)
				{
					StartCoroutine(WaitAndShowButton(gameObjectSlot_2, place_2_Appears, showDelay));
					Debug.Log("GameplayController. slot 2. object exist in this slot.");
				}
				else
				{
					Debug.Log("GameplayController. slot 2. object does't exist in this slot.");
				}
			}
		}
	}

	/// <summary>
	/// The loop body ends in yield break, so it runs once: wait, activate, place at (0, Y, 0) in
	/// the parent's space, then play the slide-in. Whenever the slot 1 event is sale it also asks
	/// Shop to spawn the character, whichever object is being shown.
	/// </summary>
	IEnumerator WaitAndShowButton(GameObject gameObjectSlot, float buttonPositionY, float waitTime)
	{
		while (true)
		{
			yield return new WaitForSeconds(waitTime);
			gameObjectSlot.SetActive(true);

			if (selected_event_Slot1 == saleReady_event)
			{
				Shop.instance.InstantiateCharacterBuyForCoins();
			}

			gameObjectSlot.transform.localPosition = new Vector3(0f, buttonPositionY, 0f);
			gameObjectSlot.GetComponent<Animator>().Play("AdButtonInLeft");

			yield break;
		}
	}

	public void RestartGame()
	{
		gameStarted = true;

		// clean old screenshot
		ShareToSocialPlatforms.instance.DestroyScreenShot();

		Debug.Log("GAME RESTARTED");
	}
	#endregion

	#region Start, End, Restart, HighScore

	/// <summary>
	/// Slides in the coin and challenge-score texts only; timeText is not touched here. The coin
	/// text stays blank when the player has no coins.
	/// </summary>
	public void ShowCoinTextAndTimeText()
	{
		// on start
		coinText.gameObject.GetComponent<Animator>().Play("ScreenTextInRight");
		coinText.fontSize = fontSizeNormal;
		coinText.color = coinColor;

		SetCoinScoreAndCheckIfHideOrUnhide(GameManager.instance.coins);


		challengeScoreText.gameObject.GetComponent<Animator>().Play("ScreenTextInRight");
		challengeScoreText.fontSize = fontSizeMiddle;

		SetChallengeScore();

		Debug.Log("GameplayController. show coin, and time text.");
	}

	public void HideChallengeScoreText()
	{
		challengeScoreText.gameObject.GetComponent<Animator>().Play("ScreenTextOutRight");
		Debug.Log("GameplayController. hidden challenge score text.");
	}

	/// <summary>
	/// Mathf.RoundToInt rounds halves to even, so 12.5 shows "12" and 13.5 shows "14".
	/// </summary>
	public void SetTime(float currentTime)
	{
		timeText.text = (Mathf.RoundToInt(currentTime)).ToString();
	}

	/// <summary>
	/// With default sizes, 25 gives "25&lt;size=60&gt;~&lt;/size&gt;"; 0 or a negative count clears
	/// the text instead of showing 0.
	/// </summary>
	public void SetCoinScoreAndCheckIfHideOrUnhide(int coinScore)
	{
		if (coinScore >= 1)
		{
			coinText.text = coinScore.ToString() + "<size=" + fontSizeCoinIcon + ">~</size>";
		}
		else
		{
			coinText.text = string.Empty;
		}
	}

	/// <summary>
	/// Fades a Graphic's alpha from 0 to 1 over 0.5 s while keeping its RGB; Lerp clamps the
	/// fraction, so the last frame ends at exactly 1.
	/// </summary>
	private IEnumerator TextFadeIn(GameObject currentText)
	{
		float increaser = 0f;
		float currentTime = 0f;

		float maxAlpha = 1f;
		float minAlpha = 0f;

		Color panelColor = currentText.GetComponent<Graphic>().color;

		float fadeInTime = 0.5f;

		while (currentTime < fadeInTime)
		{
			currentTime = currentTime + Time.deltaTime;
			increaser = currentTime / fadeInTime;

			float alpha = Mathf.Lerp(minAlpha, maxAlpha, increaser);

			panelColor.a = alpha;
			currentText.GetComponent<Graphic>().color = panelColor;

			yield return null;
		}
	}
	#endregion

	#region DialogSettings

	public void OpenSettingsPanel()
	{
		settingsPanel.SetActive(true);
		progressPanel.SetActive(false);
	}

	/// <summary>
	/// Always reactivates the progress panel, even if it was hidden when settings opened.
	/// </summary>
	public void CloseSettingsPanel()
	{
		settingsPanel.SetActive(false);
		progressPanel.SetActive(true);
	}

	/// <summary>
	/// Must be started with StartCoroutine. It reads panelOpenIndex once, so a later change doesn't
	/// switch branch. The outer loop ends in yield break, so it makes one pass. Any index other
	/// than 1 to 4 only hides nextFreeGiftInBG and clears the quests-done label, then ends.
	/// </summary>
	public IEnumerator ShowEventPanel(string eventName, int howManyEarned)
	{
		int panelOpenIndex = GameManager.instance.panelOpenIndex;

		float waitBeforeUI = 0.25f;
		float waitForUIAnimation = 0.2f;

		float waitForUserCanSeeBox = 0.75f;
		float waitForTurbulance = 2f;
		float waitForSplashIn = 0.06f;
		float waitForBoxAnimation = 2.6f;

		float turbulanceMultipl_3DObject = 0.05f;
		float turbulanceMultipl_UIText = 25f;

		howManyEarnedBG.GetComponentInChildren<Text>().fontSize = fontSizeHowManyEarned;

		string howManyEarnedString = howManyEarned.ToString() + "<size=" + fontSizeHowManyEarnedCoinIcon + ">~</size>";

		Color eventNameBGColor = eventNameBG.color;
		Color questsDoneBGColor = questsDoneBG.color;

		questsDoneBGColor.a = 0;
		questsDoneBG.color = questsDoneBGColor;
		questsDoneBG.gameObject.GetComponentInChildren<Text>().text = string.Empty;

		nextFreeGiftInBG.SetActive(false);

		while (true)
		{
			// The "?" shakes for 2 s, then the amount is revealed. Timeline: 0.25 + 0.2 + 0.75 + 2
			// + 2.6 + 0.2 = 6.0 s before the slots are filled again.
			if (panelOpenIndex == 1) // ads to coins event
			{
				yield return new WaitForSeconds(waitBeforeUI);

				StartCoroutine(AnimateAlpha(1, waitForUIAnimation, eventPanel));


				giftBox.SetActive(false);
				eventPanel.SetActive(true);

				eventPanel.transform.GetChild(0).GetComponent<Animator>().Play("AdButtonInLeft");


				// show event name BG
				eventNameBGColor.a = 1; 
				eventNameBG.color = eventNameBGColor;
				eventNameBG.gameObject.GetComponentInChildren<Text>().text = eventName;


				howManyEarnedBG.GetComponentInChildren<Text>().text = "?";
				howManyEarnedBG.GetComponentInChildren<Text>().color = Color.white;


				// wait for calmdown UI
				yield return new WaitForSeconds(waitForUIAnimation);

				// user see Beat object
				yield return new WaitForSeconds(waitForUserCanSeeBox);

				// Turbance Splash
				StartCoroutine(TurbulanceObject(waitForTurbulance, turbulanceMultipl_UIText, howManyEarnedBG));

				yield return new WaitForSeconds(waitForTurbulance);

				howManyEarnedBG.GetComponentInChildren<Animator>().Play("UI_ScaleUp");
				howManyEarnedBG.GetComponentInChildren<Text>().text = howManyEarnedString;
				howManyEarnedBG.GetComponentInChildren<Text>().color = coinColor;

				SetCoinScoreAndCheckIfHideOrUnhide(GameManager.instance.coins);

                AudioManager.instance.PlayCoinSound();

                yield return new WaitForSeconds(waitForBoxAnimation);


				StartCoroutine(AnimateAlpha(0, waitForUIAnimation, eventPanel));
				eventPanel.transform.GetChild(0).GetComponent<Animator>().Play("AdButtonOutRight");

				yield return new WaitForSeconds(waitForUIAnimation);
				progressPanel.SetActive(true);

				PlayerDied_CheckButtonsToShow_Slot_1();
				PlayerDied_CheckButtonsToShow_Slot_2();

				eventPanel.SetActive(false);
			}
			else if (panelOpenIndex == 2) // challenge done event
			{
				yield return new WaitForSeconds(waitBeforeUI);

				StartCoroutine(AnimateAlpha(1, waitForUIAnimation, eventPanel));


				giftBox.SetActive(false);
				eventPanel.SetActive(true);

				eventPanel.transform.GetChild(0).GetComponent<Animator>().Play("AdButtonInLeft");

				// show event name BG
				eventNameBGColor.a = 1;
				eventNameBG.color = eventNameBGColor;
				eventNameBG.gameObject.GetComponentInChildren<Text>().text = eventName;

				questsDoneBGColor.a = 0f;
				questsDoneBG.color = questsDoneBGColor;

				if (howManyEarned > 1)
				{
					questsDoneBG.gameObject.GetComponentInChildren<Text>().text = "quests done";
				}
				else
				{
					questsDoneBG.gameObject.GetComponentInChildren<Text>().text = "quest done";
				}
				

				howManyEarnedBG.GetComponentInChildren<Text>().text = string.Empty;
				howManyEarnedBG.GetComponentInChildren<Text>().color = Color.white;


				// wait for calmdown UI
				yield return new WaitForSeconds(waitForUIAnimation);


                AudioManager.instance.PlayReachedSound();

				howManyEarnedBG.GetComponentInChildren<Animator>().Play("UI_ScaleUp");
				howManyEarnedBG.GetComponentInChildren<Text>().text = howManyEarned.ToString();

				// user see Beat object
				yield return new WaitForSeconds(waitForUserCanSeeBox);

				SetCoinScoreAndCheckIfHideOrUnhide(GameManager.instance.coins);

				yield return new WaitForSeconds(2f);

				StartCoroutine(AnimateAlpha(0, waitForUIAnimation, eventPanel));
				eventPanel.transform.GetChild(0).GetComponent<Animator>().Play("AdButtonOutRight");

				yield return new WaitForSeconds(waitForUIAnimation);

				GameManager.instance.TakingGiftForChallenge();
				eventPanel.SetActive(false);
			}
			else if ((panelOpenIndex == 3) || (panelOpenIndex == 4))
			{
				yield return new WaitForSeconds(waitBeforeUI);

				StartCoroutine(AnimateAlpha(1, waitForUIAnimation, eventPanel));

				eventPanel.SetActive(true);

				eventPanel.transform.GetChild(0).GetComponent<Animator>().Play("AdButtonInLeft");

				// Alpha 0 For BG
				eventNameBGColor.a = 0; 
				eventNameBG.color = eventNameBGColor;
				eventNameBG.gameObject.GetComponentInChildren<Text>().text = string.Empty;

				howManyEarnedBG.GetComponentInChildren<Text>().text = string.Empty;

				giftBox.SetActive(true);


				// wait for calmdown UI
				yield return new WaitForSeconds(waitForUIAnimation);

				// user see Beat object
				yield return new WaitForSeconds(waitForUserCanSeeBox);

				
				// Turbance
				StartCoroutine(TurbulanceObject(waitForTurbulance, turbulanceMultipl_3DObject, giftBox));

                AudioManager.instance.PlayOpenGiftBoxSound(waitForTurbulance - 0.08f);

				yield return new WaitForSeconds(waitForTurbulance);

				giftBox.GetComponent<Animator>().Play("GiftBox_Open");

				yield return new WaitForSeconds(0.1f);

				howManyEarnedBG.GetComponentInChildren<Animator>().Play("UI_ScaleUp");
				howManyEarnedBG.GetComponentInChildren<Text>().text = howManyEarnedString;
				howManyEarnedBG.GetComponentInChildren<Text>().color = coinColor;

				SetCoinScoreAndCheckIfHideOrUnhide(GameManager.instance.coins);

                AudioManager.instance.PlayCoinSound();


                yield return new WaitForSeconds(waitForBoxAnimation/3);

				if (panelOpenIndex == 3)
				{
					nextFreeGiftInBG.SetActive(true);

					// set time for next gift

					ChallengesManager.instance.CheckIf_WeCanGiveFreeGift();

					int minutes = ChallengesManager.instance.minutesToFreeGift;
					int hours = ChallengesManager.instance.hoursToFreeGift;

					nextFreeGiftInBG.GetComponentInChildren<Text>().fontSize = fontSizeNormal;

					if (hours == 0)
					{
						nextFreeGiftInBG.GetComponentInChildren<Text>().text = "free gift in <size=" + fontSizeBig + ">" + minutes + " </size>min";
					}
					else
					{
						nextFreeGiftInBG.GetComponentInChildren<Text>().text = "free gift in <size=" + fontSizeBig + ">" + hours + " </size>h " + "<size=" + fontSizeBig + ">" + minutes + " </size>min";
					}

					nextFreeGiftInBG.GetComponentInChildren<Animator>().Play("AdButtonInLeft");
				}
				else if (panelOpenIndex == 4)
				{
					nextFreeGiftInBG.SetActive(true);
					nextFreeGiftInBG.GetComponentInChildren<Text>().fontSize = fontSizeNormal;

					HighScoreCounter.instance.Get_WeCanAnonseChallengeStatus();

					// The status is set to 0 before selecting, so each time the status is 1 it
					// leads to one announcement. The new challenge's score is zeroed; with status
					// 0 the text is left blank.
					if (ChallengesManager.instance.weCanAnonseChallenge_Status == 1)
					{
						// set - we can anonse ZERO
						HighScoreCounter.instance.Set_WeCanAnonseChallengeStatus(0);

						// get new challenge name
						ChallengesManager.instance.Select_CHALLENGE();
						string challengePublicName = ChallengesManager.instance.currentChallengePublicName;

						// set score zero
						HighScoreCounter.instance.Set_ChallengeScoreToZero();

						// anonse user about new challenge
						nextFreeGiftInBG.GetComponentInChildren<Text>().text = "new quest" + System.Environment.NewLine + challengePublicName;
					}
					else
					{
						nextFreeGiftInBG.GetComponentInChildren<Text>().text = string.Empty;
					}

					nextFreeGiftInBG.GetComponentInChildren<Animator>().Play("AdButtonInLeft");
				}

				yield return new WaitForSeconds(waitForBoxAnimation);


				StartCoroutine(AnimateAlpha(0, waitForUIAnimation, eventPanel));
				eventPanel.transform.GetChild(0).GetComponent<Animator>().Play("AdButtonOutRight");

				yield return new WaitForSeconds(waitForUIAnimation);
				progressPanel.SetActive(true);

				PlayerDied_CheckButtonsToShow_Slot_1();
				PlayerDied_CheckButtonsToShow_Slot_2();

				eventPanel.SetActive(false);
			}


			yield break;
		}
	}

	/// <summary>
	/// Activates the object, then index 1 fades its Image alpha up from 0 over duration and any
	/// other index fades it down from 1, keeping RGB. With duration 0 the loop is skipped and alpha
	/// stays at 0 or 1. It runs on this component, so deactivating the target does not stop it.
	/// </summary>
	private IEnumerator AnimateAlpha(int index, float duration, GameObject currentObject)
	{
		currentObject.SetActive(true);

		if (index == 1) //  alpha animate 0 -> 1
		{
			float currentTime = 0f;
			float alpha = 0f;

			Color eventPanelColor = currentObject.GetComponent<Image>().color;
			eventPanelColor.a = alpha;
			currentObject.GetComponent<Image>().color = eventPanelColor;

			while (currentTime < duration)
			{
				currentTime = currentTime + Time.deltaTime;

				alpha = currentTime / duration;

				eventPanelColor.a = alpha;
				currentObject.GetComponent<Image>().color = eventPanelColor;

				yield return null;
			}
		}
		else // alpha animate 1 -> 0
		{
			float currentTime = duration;
			float alpha = 1f;

			Color eventPanelColor = currentObject.GetComponent<Image>().color;
			eventPanelColor.a = alpha;
			currentObject.GetComponent<Image>().color = eventPanelColor;

			while (currentTime > 0)
			{
				currentTime = currentTime - Time.deltaTime;

				alpha = currentTime / duration;

				eventPanelColor.a = alpha;
				currentObject.GetComponent<Image>().color = eventPanelColor;

				yield return null;
			}
		}
	}

	/// <summary>
	/// The offset radius grows linearly from 0 to the multiplier. Example: multiplier 25 over 2 s
	/// allows offsets up to 12.5 units after 1 s, in any direction including z. The starting local
	/// position is restored at the end.
	/// </summary>
	private IEnumerator TurbulanceObject(float duration, float turbulanceMultipl, GameObject currentObject)
	{
		Vector3 startLocalPosition = currentObject.transform.localPosition;

		float currentTime = 0f;

		while (currentTime < duration)
		{
			currentTime = currentTime + Time.deltaTime;
			float turbulanceStrenght = currentTime / duration; // increaser 

			turbulanceStrenght = turbulanceStrenght * turbulanceMultipl;

			currentObject.transform.localPosition = startLocalPosition + Random.insideUnitSphere * turbulanceStrenght;

			yield return null;
		}

		currentObject.transform.localPosition = startLocalPosition;
	}
	#endregion

	public void HideOpenShopButton()
	{
		openShopButton.SetActive(false);

		Debug.Log("GameplayController. hide open shop button.");
	}

	public void ShowOpenShopButton()
	{
		openShopButton.SetActive(true);

		Debug.Log("GameplayController. show open shop button.");
	}

	#region Toggles

	public void GamePauseShowPausedPanel()
	{
		pausePanel.SetActive(true);
		pausePanelIcon.SetActive(true);
		pausePanelDigitsText.gameObject.SetActive(false);
	}

	/// <summary>
	/// Waits 0.25 s, then counts down from 3.4 frame by frame. RoundToInt shows 3 until 2.5, 2
	/// until 1.5, and 1 until the loop stops at 0.52, so 0 is never shown; the countdown takes
	/// about 2.88 s. Only then is the game unpaused, the speed restored and the panel hidden.
	/// </summary>
	public IEnumerator GameResumedCountdownAndHidePausedPanel()
	{
		float countdownTime = 3.4f; 

		yield return new WaitForSeconds(0.25f);
		pausePanelIcon.SetActive(false);
		pausePanelDigitsText.gameObject.SetActive(true);

		while (countdownTime > 0.52) 
		{
			countdownTime = countdownTime - Time.deltaTime;

			pausePanelDigitsText.text = Mathf.RoundToInt(countdownTime).ToString();

			yield return null;
		}

		GameManager.instance.gamePaused = false;
		SpeedCounter.instance.SetTempSpeedBack();

		pausePanel.SetActive(false);

		Debug.Log("GameplayController. countdown finished. game resumed.");
	}
	#endregion
}
