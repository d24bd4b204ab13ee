/*
 * Chooses a challenge for the active character and times the free coin gift, reading and writing
 * status through HighScoreCounter. Awake fills the challenge name strings. Start fetches the gift
 * and challenge status and the current challenge with its display name, then checks that challenge
 * against the list built for the current Shop character, picking a new one if it does not fit, and
 * finally evaluates the free gift. Select_CHALLENGE rebuilds the list, picks a random entry,
 * passes it to HighScoreCounter and removes it from the list. The gift path uses the gift number
 * to choose a wait and a coin amount, measures time since the gift date and schedules a
 * notification.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChallengesManager : MonoBehaviour
{
    /// <summary>
    /// Set to whichever ChallengesManager ran Awake last; other scripts reach it through this
    /// field.
    /// </summary>
    public static ChallengesManager instance;

    /// <summary>
    /// Copied from Shop.instance.characterSystemName by Get_CurrentCharacter_SystemName; list
    /// building compares it with HighScoreCounter's CHAR_ names.
    /// </summary>
    private string characterSystemName;

    /// <summary>
    /// Challenge identifiers, assigned in Awake so they are set before any Start runs. Each
    /// character's list holds these strings, and FindOut_ChallengePublicName_AcordingToSystemName
    /// maps them to display text; CHALL_empty has no display name and falls to the 'no quest'
    /// branch.
    /// </summary>
    [HideInInspector]
    public string CHALL_empty;

    [HideInInspector]
    public string CHALL_AxeToTarget;
    [HideInInspector]
    public string CHALL_SpearToTarget;
    [HideInInspector]
    public string CHALL_PuckToNet;
    [HideInInspector]
    public string CHALL_AmerFootballBallToNet;

    [HideInInspector]
    public List<string> listChallenges_Unlocked = new List<string>();

    /// <summary>
    /// Challenge pool for the current character. Each known character gets its single challenge
    /// twice, so one pick and removal leaves one entry.
    /// </summary>
    private List<string> listChallenges_ForCurrentCharacter = new List<string>();

    [HideInInspector]
    public string currentChallengeSystemName;
    [HideInInspector]
    public string currentChallengePublicName;

    [HideInInspector]
    public int weCanAnonseChallenge_Status;
    [HideInInspector]
    public int itIsChallengeNow;

    /// <summary>
    /// Becomes 1 when the gift wait has passed and 0 when the user takes the gift; while it is 1,
    /// CheckIf_WeCanGiveFreeGift skips the time check.
    /// </summary>
    [HideInInspector]
    public int itIsGift;
    [HideInInspector]
    public int challengeComplete_ShowButton_Status;

    [HideInInspector]
    public int challengeCurrentScore;
    [HideInInspector]
    public int challengeMaximumScore;

    /// <summary>
    /// Chosen from freeGiftInterval01..07 by the gift number and added to lastFreeGiftDate to get
    /// the notification time.
    /// </summary>
    private TimeSpan currentFreeGiftInterval;

    private DateTime nextChallengeDate;
    public DateTime lastChallengeDate;

    private DateTime nextFreeGiftDate;
    public DateTime lastFreeGiftDate;

    // FOR INTERVALS:  days, hours, mins, sec;
    private TimeSpan freeGiftInterval01 = new TimeSpan(0, 0, 0, 0);    
    private TimeSpan freeGiftInterval02 = new TimeSpan(0, 0, 5, 59);   // 5.59 min.
    private TimeSpan freeGiftInterval03 = new TimeSpan(0, 0, 15, 59);  // 15.59 min.
    private TimeSpan freeGiftInterval04 = new TimeSpan(0, 0, 30, 59);  // 30.59 min.
    /// <summary>
    /// TimeSpan normalizes 60 min 59 s to 1:00:59; the next two become 2:00:59 and 3:00:59.
    /// </summary>
    private TimeSpan freeGiftInterval05 = new TimeSpan(0, 0, 60, 59);
    private TimeSpan freeGiftInterval06 = new TimeSpan(0, 0, 120, 59);
    private TimeSpan freeGiftInterval07 = new TimeSpan(0, 0, 180, 59);

    /// <summary>
    /// Remaining wait split into whole hours and minutes, written only while the gift is not ready;
    /// once it is ready they keep their last values.
    /// </summary>
    [HideInInspector]
    public int hoursToFreeGift;
    [HideInInspector]
    public int minutesToFreeGift;

    /// <summary>
    /// Gift tier: values 1 to 6 pick the matching interval, and any other value, including 0 or
    /// above 6, falls to freeGiftInterval07.
    /// </summary>
    [HideInInspector]
    public int freeGiftNumber_WeCanGive;
    [HideInInspector]
    public int freeGiftCoinsAmount;

    /// <summary>
    /// Random coin amounts for tiers 2 and up, created in Start; tier 1 pays Shop's character price
    /// instead.
    /// </summary>
    private int[] freeGiftCoinsAmountsArray;

    [HideInInspector]
    public int howManyQuestsDone;

    private void Awake()
    {
        instance = this;

        Set_ChallengesSystemNames();
    }

    void Start()
    {
        // Fixed at 5 on every start.
        challengeMaximumScore = 5;

        freeGiftCoinsAmountsArray = new int[] {100, 150, 200, 250, 300};

        // These status calls come before itIsChallengeNow and, later, itIsGift are read.
        HighScoreCounter.instance.Get_FreeGiftStatus();
        HighScoreCounter.instance.Get_ItIsChallenge_Status();

        // When no challenge is active, the announce flag is set to 1 and passed to
        // HighScoreCounter.
        if (itIsChallengeNow == 0)
        {
            weCanAnonseChallenge_Status = 1;

            HighScoreCounter.instance.Set_WeCanAnonseChallengeStatus(weCanAnonseChallenge_Status);
        }

        // The challenge name is fetched and turned into display text before the character check,
        // so the check's log and any replacement start from it.
        HighScoreCounter.instance.Get_ChallengeSystemName();
        FindOut_ChallengePublicName_AcordingToSystemName();

        // Order matters: the character name feeds the list, and the check needs that list; it
        // picks a new challenge if the current one is not in it.
        Get_CurrentCharacter_SystemName();
        Create_ListWithChallenges_AcordingTo_CharacterSystemName();
        Check_If_CurrentChallengeSystemName_CanBeUsedForCurrentCharacter();

        // Runs last, after freeGiftCoinsAmountsArray is created, since tiers 2 and up index into
        // it.
        CheckIf_WeCanGiveFreeGift();
    }

    void Set_ChallengesSystemNames()
    {
        CHALL_empty = "challenge_empty";

        CHALL_AxeToTarget = "challenge_AxeToTarget";
        CHALL_SpearToTarget = "challenge_SpearToTarget";
        CHALL_PuckToNet = "challenge_PuckToNet";
        CHALL_AmerFootballBallToNet = "challenge_AmerFootballBallToNet";
    }

    /// <summary>
    /// Starts from a fresh list for the Shop character, so for a known character the pair shrinks
    /// to one entry and the empty-list branch of the delete step is not reached from here.
    /// </summary>
    public void Select_CHALLENGE()
    {
        Get_CurrentCharacter_SystemName();

        Create_ListWithChallenges_AcordingTo_CharacterSystemName();

        Select_RandomChallengeSystemName_FromList_AndFindOut_PublicName();

        Delete_SelectedChallenge_FromList_AndCreateNewList_IfEmpty();
    }

    /// <summary>
    /// Contains compares strings by value. On a miss the list is rebuilt and a new challenge is
    /// picked, passed to HighScoreCounter and removed, like Select_CHALLENGE but without re-reading
    /// the Shop character.
    /// </summary>
    public void Check_If_CurrentChallengeSystemName_CanBeUsedForCurrentCharacter()
    {
        if (listChallenges_ForCurrentCharacter.Contains(currentChallengeSystemName))
        {
            Debug.Log("ChallengeManager. current challenge: " + currentChallengePublicName + " is in the list for current character: " + characterSystemName);
        }
        else
        {
            Debug.Log("ChallengeManager. WARNING! current challenge: " + currentChallengePublicName + " is not in the list for current character: " + characterSystemName);

            Create_ListWithChallenges_AcordingTo_CharacterSystemName();

            Select_RandomChallengeSystemName_FromList_AndFindOut_PublicName();

            Delete_SelectedChallenge_FromList_AndCreateNewList_IfEmpty();
        }
    }

    public void CheckIf_WeCanGiveFreeGift()
    {
        // Must run before the tier test, because freeGiftNumber_WeCanGive is read right after it.
        HighScoreCounter.instance.Get_FreeGiftNumber_WeCanGive();

        // Example: tier 1 has no wait and pays Shop.instance.characterCoinPrice; tier 3 waits
        // 0:15:59 and pays one of 100 to 300.
        if (freeGiftNumber_WeCanGive == 1)
        {            
            currentFreeGiftInterval = freeGiftInterval01;
            freeGiftCoinsAmount = Shop.instance.characterCoinPrice;
        }
        else if (freeGiftNumber_WeCanGive == 2)
        {
            currentFreeGiftInterval = freeGiftInterval02;

            // Random.Range with int bounds excludes the upper bound, so the index runs 0 to 4 and
            // the amount is one of the five values.
            freeGiftCoinsAmount = freeGiftCoinsAmountsArray[UnityEngine.Random.Range(0, freeGiftCoinsAmountsArray.Length)];
        }
        else if (freeGiftNumber_WeCanGive == 3)
        {
            currentFreeGiftInterval = freeGiftInterval03;
            freeGiftCoinsAmount = freeGiftCoinsAmountsArray[UnityEngine.Random.Range(0, freeGiftCoinsAmountsArray.Length)];
        }
        else if (freeGiftNumber_WeCanGive == 4)
        {
            currentFreeGiftInterval = freeGiftInterval04;
            freeGiftCoinsAmount = freeGiftCoinsAmountsArray[UnityEngine.Random.Range(0, freeGiftCoinsAmountsArray.Length)];
        }
        else if (freeGiftNumber_WeCanGive == 5)
        {
            currentFreeGiftInterval = freeGiftInterval05;
            freeGiftCoinsAmount = freeGiftCoinsAmountsArray[UnityEngine.Random.Range(0, freeGiftCoinsAmountsArray.Length)];
        }
        else if (freeGiftNumber_WeCanGive == 6)
        {
            currentFreeGiftInterval = freeGiftInterval06;
            freeGiftCoinsAmount = freeGiftCoinsAmountsArray[UnityEngine.Random.Range(0, freeGiftCoinsAmountsArray.Length)];
        }
        else
        {
            currentFreeGiftInterval = freeGiftInterval07;
            freeGiftCoinsAmount = freeGiftCoinsAmountsArray[UnityEngine.Random.Range(0, freeGiftCoinsAmountsArray.Length)];
        }

        if (itIsGift == 0) // no one free_gift was taken
        {
            HighScoreCounter.instance.Get_DateFreeGiftWasGiven();
            Debug.Log(lastFreeGiftDate);

            // The notification time is the gift date plus the tier interval. It is scheduled on
            // every run of this branch, even when the gift turns out to be ready.
            nextFreeGiftDate = lastFreeGiftDate.Add(currentFreeGiftInterval);

            NotificationManager.instance.SendNotification(nextFreeGiftDate);

            Debug.Log(nextFreeGiftDate);

            // Remaining wait is the interval minus the time since the last gift, and goes negative
            // once the interval has passed.
            TimeSpan currentTimeToWait = currentFreeGiftInterval - (DateTime.Now - lastFreeGiftDate);

            // Only the Hours and Minutes parts are tested, not totals. Example with tier 2 (5:59):
            // after 2 min the wait is 3:59, so Hours 0 and Minutes 3, not ready; after 5 min 30 s
            // it is 0:29, so Minutes 0, ready; a negative wait such as minus 10 min also passes
            // both tests.
            if (currentTimeToWait.Hours < 1)
            {
                if (currentTimeToWait.Minutes < 1)
                {
                    // Stores the ready flag, so later evaluations take the final else branch until
                    // the user takes the gift.
                    itIsGift = 1;
                    HighScoreCounter.instance.Set_FreeGiftStatus(itIsGift);
                    Debug.Log("ChallengeManager. we can give FreeGift. number: " + freeGiftNumber_WeCanGive);
                }
                else
                {
                    // Copies the remaining hours and minutes into the public fields.
                    CheckTimeFreeGiftWillBeReady(currentTimeToWait);
                    Debug.Log("ChallengeManager. we can't give FreeGift. to go: " + currentTimeToWait.Hours + " h, " + currentTimeToWait.Minutes + " min.");
                    Debug.Log("ChallengeManager. we can anonse NewChallenge.");
                }
            }
            else
            {
                CheckTimeFreeGiftWillBeReady(currentTimeToWait);
                Debug.Log("ChallengeManager. we can't give FreeGift. to go: " + currentTimeToWait.Hours + " h, " + currentTimeToWait.Minutes + " min.");
                Debug.Log("ChallengeManager. we can anonse NewChallenge.");
            }
        }
        else
        {
            // A gift is already pending: no time check or notification is made, though the amount
            // above has been drawn again.
            Debug.Log("ChallengeManager. FreeGift was not taken. we can give FreeGift. number: " + freeGiftNumber_WeCanGive);
            Debug.Log("ChallengeManager. FreeGift was not taken. we can give FreeGift. amount: " + freeGiftCoinsAmount);
        }
    }

    void CheckTimeFreeGiftWillBeReady(TimeSpan currentTimeToWait)
    {
        hoursToFreeGift = currentTimeToWait.Hours;
        minutesToFreeGift = currentTimeToWait.Minutes;
    }

    /// <summary>
    /// Clears the ready flag and records the take time and tier before GameManager reacts. Pending
    /// notifications are cancelled, and a new one is scheduled only when CheckIf_WeCanGiveFreeGift
    /// runs again.
    /// </summary>
    public void FreeGiftWasTakenByUser_SetWeCanAnonseChallengeStatus_SetFreeGiftStatus_SetDateFreeGiftWasTaken()
    {
        itIsGift = 0;
        HighScoreCounter.instance.Set_FreeGiftStatus(itIsGift);

        // technical - SET lastFreeGiftDate to the latest date when FreeGift was taken
        HighScoreCounter.instance.Set_DateFreeGiftWasTakenByUser(DateTime.Now);

        HighScoreCounter.instance.Set_FreeGiftNumber_UserWillTake(freeGiftNumber_WeCanGive);

        Debug.Log("ChallengeManager. free gift taken by user. saved free gift date and free gift number.");

        NotificationManager.instance.CancelAllNotifications();

        GameManager.instance.TakingFreeGift();
    }

    #region FOR ACTIVE CHARACTER
    public void Get_CurrentCharacter_SystemName()
    {
        characterSystemName = Shop.instance.characterSystemName;
    }

    /// <summary>
    /// Each known character clears the list and adds its single challenge twice; HockeyReferee gets
    /// CHALL_empty. An unmatched name leaves the previous list untouched and only logs a warning.
    /// </summary>
    public void Create_ListWithChallenges_AcordingTo_CharacterSystemName()
    {
        if (characterSystemName == HighScoreCounter.instance.CHAR_VikingBoy)
        {
            listChallenges_ForCurrentCharacter.Clear();

            listChallenges_ForCurrentCharacter.Add(CHALL_AxeToTarget);
            listChallenges_ForCurrentCharacter.Add(CHALL_AxeToTarget);
        }
        else if (characterSystemName == HighScoreCounter.instance.CHAR_VikingGirl)
        {
            listChallenges_ForCurrentCharacter.Clear();

            listChallenges_ForCurrentCharacter.Add(CHALL_SpearToTarget);
            listChallenges_ForCurrentCharacter.Add(CHALL_SpearToTarget);
        }
        else if (characterSystemName == HighScoreCounter.instance.CHAR_HockeyPlayer)
        {
            listChallenges_ForCurrentCharacter.Clear();

            listChallenges_ForCurrentCharacter.Add(CHALL_PuckToNet);
            listChallenges_ForCurrentCharacter.Add(CHALL_PuckToNet);
        }
        else if (characterSystemName == HighScoreCounter.instance.CHAR_HockeyReferee)
        {
            listChallenges_ForCurrentCharacter.Clear();

            listChallenges_ForCurrentCharacter.Add(CHALL_empty);
            listChallenges_ForCurrentCharacter.Add(CHALL_empty);
        }
        else if (characterSystemName == HighScoreCounter.instance.CHAR_AmericanFootbalPlayer)
        {
            listChallenges_ForCurrentCharacter.Clear();

            listChallenges_ForCurrentCharacter.Add(CHALL_AmerFootballBallToNet);
            listChallenges_ForCurrentCharacter.Add(CHALL_AmerFootballBallToNet);
        }
        else
        {
            Debug.Log("ChallengeManager. WARNING! can't create list with challenges for: " + characterSystemName);
        }

        Debug.Log("ChallengeManager. total challenges for " + characterSystemName + ": " + listChallenges_ForCurrentCharacter.Count);
    }
    #endregion 

    public void Select_RandomChallengeSystemName_FromList_AndFindOut_PublicName()
    {
        // Random.Range excludes the upper bound, so the index is 0 to Count minus 1. The choice
        // goes to HighScoreCounter before its display name is derived.
        currentChallengeSystemName = (listChallenges_ForCurrentCharacter[UnityEngine.Random.Range(0, listChallenges_ForCurrentCharacter.Count)]);

        HighScoreCounter.instance.Set_ChallengeSystemName(currentChallengeSystemName);

        FindOut_ChallengePublicName_AcordingToSystemName();

        Debug.Log("ChallengeManager. selected challenge: " + currentChallengePublicName);
    }

    /// <summary>
    /// Compares against the names set in Awake. Anything else, including CHALL_empty or an unset
    /// value, gets 'no quest :(' and a warning.
    /// </summary>
    public void FindOut_ChallengePublicName_AcordingToSystemName()
    {
        if (currentChallengeSystemName == CHALL_AxeToTarget)
        {
            currentChallengePublicName = "'throw axes'";
        }
        else if (currentChallengeSystemName == CHALL_SpearToTarget)
        {
            currentChallengePublicName = "'spear a target'";
        }
        else if (currentChallengeSystemName == CHALL_PuckToNet)
        {
            currentChallengePublicName = "'score good goals'";
        }
        else if (currentChallengeSystemName == CHALL_AmerFootballBallToNet)
        {
            currentChallengePublicName = "'score field goals'";
        }
        else
        {
            currentChallengePublicName = "'no quest :('";
            Debug.Log("ChallengeManager. WARNING! can't find challenge public name for challenge system name: " + currentChallengeSystemName);
        }
    }

    public void Delete_SelectedChallenge_FromList_AndCreateNewList_IfEmpty()
    {
        // List.Remove drops only the first matching entry, so with a duplicate pair one copy
        // stays.
        listChallenges_ForCurrentCharacter.Remove(currentChallengeSystemName);

        Debug.Log("ChallengeManager. deleted challenge: " + currentChallengePublicName);
        Debug.Log("ChallengeManager. challenges in the list left: " + listChallenges_ForCurrentCharacter.Count);

        // When the pool is used up it is rebuilt for the current Shop character, and the challenge
        // just picked is removed again; with two copies, one remains.
        if (listChallenges_ForCurrentCharacter.Count == 0)
        {
            Debug.Log("ChallengeManager. no challenges in the list.");
            Get_CurrentCharacter_SystemName();
            Create_ListWithChallenges_AcordingTo_CharacterSystemName();

            // If Unlocked_Challenge_for_Character consists only 1 element!
            listChallenges_ForCurrentCharacter.Remove(currentChallengeSystemName);

            Debug.Log("ChallengeManager. deleted challenge again: " + currentChallengePublicName);
            Debug.Log("ChallengeManager. challenges in the list left: " + listChallenges_ForCurrentCharacter.Count);
        }
    }
}
