/*
 * One script drives many buttons and picks its behaviour from the GameObject tag. An accepted
 * press plays a sound, drops the button to local y 0 and recolors it. A release restores y 5 and
 * the normal colors, then runs the action for the tag. Leaving the button cancels the press
 * without an action. For the shop-start, coin-buy, leaderboard and share buttons, the color and
 * sound show whether the action is currently possible. That state is read from the Shop,
 * IAPManager, Leaderboard and ShareToSocialPlatforms singletons each time, so those must exist
 * before such a button is pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    /// <summary>
    /// Only actionButtonPosition is used: it holds the local position captured in Start.
    /// </summary>
    private Vector3 pressedPosition,
                    unPressedPosition,
                    actionButtonPosition;
    private bool touched;
    private int pointerID;

    private Color pressedColor;
    private Color unpressedColor;

    [HideInInspector]
    public Color inactiveColor_Pressed;
    [HideInInspector]
    public Color inactiveColor_Unpressed;

    private Color colorForAnimationA;
    private Color colorForAnimationB;

    /// <summary>
    /// Local y values for the two looks; only y changes, while x and z are kept.
    /// </summary>
    private float pressedPos;
    private float unPressedPos;

    void Awake()
    {
        touched = false;

        // Example: an unpressed button sits at local y 5 and drops to y 0 while held.
        pressedPos = 0f;
        unPressedPos = 5f;
    }

    void Start()
    {
        // Read from ColorManager in Start, so ColorManager.instance must already be set by then.
        inactiveColor_Pressed = ColorManager.instance.uiButtonInactiveColor_Pressed;
        inactiveColor_Unpressed = ColorManager.instance.uiButtonInactiveColor_Unpressed;

        pressedColor = ColorManager.instance.uiButtonColorPressed;
        unpressedColor = ColorManager.instance.uiButtonColorUnpressed;

        // Captured before UnpressedButton moves anything. The ActionButton branches restore this
        // position, so that button never shifts.
        actionButtonPosition = transform.localPosition;

        // Gives the initial raised position and the colors that match current availability.
        UnpressedButton();
    }

    /// <summary>
    /// Moves the button down first, then colors it. The tag decides whether the normal pressed
    /// color or the inactive color applies.
    /// </summary>
    private void PressedButton()
    {
        transform.localPosition = new Vector3(transform.localPosition.x,
                                              pressedPos,
                                              transform.localPosition.z);

        // Counts as available when currentProductCharacter_Index is 1 or IAPManager reports the
        // character purchasable. The same test appears in UnpressedButton, ButtonsPlaySound and
        // the sound logic, so changing it means changing all of them.
        if (gameObject.CompareTag("CloseShopStartButton"))
        {
            if (Shop.instance.currentProductCharacter_Index == 1 || IAPManager.instance.characterAvailableToPurchase == true)
            {
                gameObject.GetComponent<Graphic>().color = pressedColor;
            }
            else
            {
                // When unavailable, both the parent backing and the face take the inactive pressed
                // color, so the button shows one flat inactive tone.
                gameObject.transform.parent.GetComponent<Graphic>().color = inactiveColor_Pressed;
                gameObject.GetComponent<Graphic>().color = inactiveColor_Pressed;
            }
        }
        else if (gameObject.CompareTag("BuyCharacterForCoins"))
        {
            // Uses the same pattern as above, with weCanBuyCharacterForCoins in place of IAP
            // availability.
            if (Shop.instance.currentProductCharacter_Index == 1 || Shop.instance.weCanBuyCharacterForCoins == true)
            {
                gameObject.GetComponent<Graphic>().color = pressedColor;
            }
            else
            {
                gameObject.transform.parent.GetComponent<Graphic>().color = inactiveColor_Pressed;
                gameObject.GetComponent<Graphic>().color = inactiveColor_Pressed;
            }
        }
        else if (gameObject.CompareTag("LeaderboardButton"))
        {
            if (Leaderboard.instance.canShowLeaderboard == true)
            {
                gameObject.GetComponent<Graphic>().color = pressedColor;
            }
            else
            {
                gameObject.transform.parent.GetComponent<Graphic>().color = inactiveColor_Pressed;
                gameObject.GetComponent<Graphic>().color = inactiveColor_Pressed;
            }
        }
        else if (gameObject.CompareTag("ActionButton"))
        {
            // The y change above is undone here, so the action button keeps its scene position
            // when pressed.
            transform.localPosition = actionButtonPosition;
        }
        else if (gameObject.CompareTag("ShareButton"))
        {
            if (ShareToSocialPlatforms.instance.canShareToSocial == true)
            {
                gameObject.GetComponent<Graphic>().color = pressedColor;
            }
            else
            {
                gameObject.transform.parent.GetComponent<Graphic>().color = inactiveColor_Pressed;
                gameObject.GetComponent<Graphic>().color = inactiveColor_Pressed;
            }
        }
        else
        {
            gameObject.GetComponent<Graphic>().color = pressedColor;
        }
    }

    /// <summary>
    /// Public so other code can reset the look. It also clears touched, which is how OnPointerUp
    /// ends a press.
    /// </summary>
    public void UnpressedButton()
    {
        transform.localPosition = new Vector3(transform.localPosition.x,
                                              unPressedPos,
                                              transform.localPosition.z);
        touched = false;

        if (gameObject.CompareTag("CloseShopStartButton"))
        {
            if (Shop.instance.currentProductCharacter_Index == 1 || IAPManager.instance.characterAvailableToPurchase == true)
            {
                gameObject.GetComponent<Graphic>().color = unpressedColor;
            }
            else
            {
                // When unavailable, the parent gets the inactive pressed tone and the face gets
                // the inactive unpressed tone, keeping the raised two-tone look in inactive
                // colors.
                gameObject.transform.parent.GetComponent<Graphic>().color = inactiveColor_Pressed;
                gameObject.GetComponent<Graphic>().color = inactiveColor_Unpressed;
            }
        }
        else if (gameObject.CompareTag("BuyCharacterForCoins"))
        {
            if (Shop.instance.currentProductCharacter_Index == 1 || Shop.instance.weCanBuyCharacterForCoins == true)
            {
                gameObject.GetComponent<Graphic>().color = unpressedColor;
            }
            else
            {
                gameObject.transform.parent.GetComponent<Graphic>().color = inactiveColor_Pressed;
                gameObject.GetComponent<Graphic>().color = inactiveColor_Unpressed;
            }
        }
        else if (gameObject.CompareTag("LeaderboardButton"))
        {
            if (Leaderboard.instance.canShowLeaderboard == true)
            {
                gameObject.GetComponent<Graphic>().color = unpressedColor;
            }
            else
            {
                gameObject.transform.parent.GetComponent<Graphic>().color = inactiveColor_Pressed;
                gameObject.GetComponent<Graphic>().color = inactiveColor_Unpressed;
            }
        }
        else if (gameObject.CompareTag("ActionButton"))
        {
            transform.localPosition = actionButtonPosition;
        }
        else if (gameObject.CompareTag("ShareButton"))
        {
            if (ShareToSocialPlatforms.instance.canShareToSocial == true)
            {
                gameObject.GetComponent<Graphic>().color = unpressedColor;
            }
            else
            {
                gameObject.transform.parent.GetComponent<Graphic>().color = inactiveColor_Pressed;
                gameObject.GetComponent<Graphic>().color = inactiveColor_Unpressed;
            }
        }
        else
        {
            gameObject.GetComponent<Graphic>().color = unpressedColor;
        }
    }

    /// <summary>
    /// Uses the same availability tests as the visuals: an available action plays ButtonPressed and
    /// an unavailable one plays PlayNoWaySound. The action button plays nothing.
    /// </summary>
    public void ButtonsPlaySound()
    {
        if (gameObject.CompareTag("CloseShopStartButton"))
        {
            if (Shop.instance.currentProductCharacter_Index == 1 || IAPManager.instance.characterAvailableToPurchase == true)
            {
                AudioManager.instance.ButtonPressed();
            }
            else
            {
                AudioManager.instance.PlayNoWaySound();
            }
        }
        else if (gameObject.CompareTag("BuyCharacterForCoins"))
        {
            if (Shop.instance.currentProductCharacter_Index == 1 || Shop.instance.weCanBuyCharacterForCoins == true)
            {
                AudioManager.instance.ButtonPressed();
            }
            else
            {
                AudioManager.instance.PlayNoWaySound();
            }
        }
        else if (gameObject.CompareTag("LeaderboardButton"))
        {
            if (Leaderboard.instance.canShowLeaderboard == true)
            {
                AudioManager.instance.ButtonPressed();
            }
            else
            {
                AudioManager.instance.PlayNoWaySound();
            }
        }
        else if (gameObject.CompareTag("ActionButton"))
        {
        }
        else if (gameObject.CompareTag("ShareButton"))
        {
            if (ShareToSocialPlatforms.instance.canShareToSocial == true)
            {
                AudioManager.instance.ButtonPressed();
            }
            else
            {
                AudioManager.instance.PlayNoWaySound();
            }
        }
        else
        {
            AudioManager.instance.ButtonPressed();
        }
    }

    public void OnPointerDown(PointerEventData data)
    {
        // Reuses SwipeTapButton's touch count, so a press is accepted only while exactly one touch
        // is on screen.
        SwipeTapButton.instance.CheckIfScreenTouched();

        if (SwipeTapButton.instance.touchCount == 1 && !touched)
        {
            touched = true;
            pointerID = data.pointerId;
            // The sound and the visual read availability at the same moment, so they always agree
            // for one press.
            ButtonsPlaySound();
            PressedButton();
        }
    }

    public void OnPointerUp(PointerEventData data)
    {
        // Only the pointer that began the press triggers the action, and only once, because
        // UnpressedButton clears touched.
        if (data.pointerId == pointerID && touched)
        {
            UnpressedButton();

            if (gameObject.CompareTag("ActionButton"))
            {
                // In control-tips mode the challenge runs only when the bottom panel may be
                // tapped. Outside that mode it always runs.
                if (ControlTipsManager.instance.controlTipsMode == true)
                {
                    if (ControlTipsManager.instance.canTapBottomPanel == true)
                    {
                        PlayerScore.instance.ExecuteCurrentChallenge();
                    }
                }
                else
                {
                    PlayerScore.instance.ExecuteCurrentChallenge();
                }
            }
            else if (gameObject.CompareTag("RestartButton"))
            {
                GameplayController.instance.RestartGame();
                FadeInOut.instance.FadeIn();
            }
            else if (gameObject.CompareTag("ContinueButton"))
            {
                FadeInOut.instance.FadeIn();
            }
            else if (gameObject.CompareTag("SettingsButton"))
            {
                GameplayController.instance.OpenSettingsPanel();
            }
            else if (gameObject.CompareTag("OpenShopButton"))
            {
                // Opening the shop switches to shop mode and swaps the visible panels and
                // controls. The shop then reads the saved character name, builds the list and sets
                // the public name. The IAP price lookup is passed
                // Shop.instance.characterSystemName as it stands after those calls.
                GameManager.instance.SetShopModeTrue();
                GameplayController.instance.HideOpenShopButton();
                GameplayController.instance.ShowShopPanel();
                ControlsFromMac.instance.HideControlsFromMac();
                HighScoreCounter.instance.GetCharacterSystemName();
                Shop.instance.OpeningShop_SetCharactersList();
                Shop.instance.FindOut_CharacterPublicName_BasedOnSystemName_AndSetIt();
                CharactersDetector.instance.CharacterRotate();
                IAPManager.instance.CheckIfProductAvailableAndGetPrice(Shop.instance.characterSystemName);
                Shop.instance.CheckButtonsVisibilityAcordingToCharacterAndSkinIndex();
            }
            else if (gameObject.CompareTag("CloseShopRandomButton"))
            {
                // Stores random selection as 1, leaves shop mode and restarts with a fade.
                HighScoreCounter.instance.SetRandomSelectionInShopIndex(1);
                GameManager.instance.SetShopModeFalse();
                GameplayController.instance.RestartGame();
                FadeInOut.instance.FadeIn();
            }
            else if (gameObject.CompareTag("CloseShopStartButton"))
            {
                // At index 1 the shown character is saved as the chosen one, with random selection
                // set to 0. Any other index starts an IAP purchase for it instead.
                if (Shop.instance.currentProductCharacter_Index == 1)
                {
                    HighScoreCounter.instance.SetCharacterSystemName(Shop.instance.characterSystemName);
                    HighScoreCounter.instance.SetRandomSelectionInShopIndex(0);

                    // goWithRestart chooses between a full restart with a fade and simply closing
                    // the shop panel and restoring the touch hints and controls.
                    if (Shop.instance.goWithRestart == true)
                    {
                        GameplayController.instance.RestartGame();
                        FadeInOut.instance.FadeIn();

                    }
                    else
                    {
                        FakePlayerMovement.instance.ShowTouch();
                        ControlsFromMac.instance.ShowControlsFromMac();
                        GameplayController.instance.HideShopPanel();
                        GameplayController.instance.ShowOpenShopButton();
                    }

                    // Shop mode is left and the idle animations are stopped on both of the index-1
                    // paths above.
                    GameManager.instance.SetShopModeFalse();
                    Shop.instance.StopIdleAnimations();
                }
                else
                {
                    IAPManager.instance.BuyProduct(Shop.instance.characterSystemName);
                }
            }
            else if (gameObject.CompareTag("BuyCharacterForCoins"))
            {
                if (Shop.instance.currentProductCharacter_Index == 1)
                {
                    HighScoreCounter.instance.SetCharacterSystemName(Shop.instance.characterSystemName);
                    HighScoreCounter.instance.SetRandomSelectionInShopIndex(0);

                    GameplayController.instance.RestartGame();
                    FadeInOut.instance.FadeIn();
                }
                else
                {
                    if (Shop.instance.weCanBuyCharacterForCoins == true)
                    {
                        // Example: with 500 coins and a price of 300, the balance becomes 200.
                        // That value is shown, saved and followed by storing the character and
                        // logging the purchase.
                        GameManager.instance.coins -= Shop.instance.characterCoinPrice;
                        GameplayController.instance.SetCoinScoreAndCheckIfHideOrUnhide(GameManager.instance.coins);
                        HighScoreCounter.instance.SetCoinScore(GameManager.instance.coins);
                        HighScoreCounter.instance.SetProductCharacter_Index(Shop.instance.characterSystemName);
                        AnalyticsManager.instance.BuyCharacterForCoins(Shop.instance.characterSystemName);
                        FadeInOut.instance.StartSplash(1);

                        // Rechecks affordability so the next press sees the new balance and
                        // ownership.
                        Shop.instance.CheckIfWeCanBuyCharacterForCoins();
                    }
                    else
                    {
                        Debug.Log("UIButton. not enought coins.");
                    }
                }
            }
            else if (gameObject.CompareTag("CloseSettingsButton"))
            {
                GameplayController.instance.CloseSettingsPanel();
            }
            else if (gameObject.CompareTag("ShareButton"))
            {
                // Sharing runs only when allowed. An unavailable press only gave the refusal sound
                // and look.
                if (ShareToSocialPlatforms.instance.canShareToSocial == true)
                {
                    ShareToSocialPlatforms.instance.ShareSS();
                }
            }
            else if (gameObject.CompareTag("LeaderboardButton"))
            {
                // Called whatever canShowLeaderboard is; that flag only affects the color and
                // sound here.
                Leaderboard.instance.ShowLeaderboard();
            }
        }
    }

    /// <summary>
    /// Cancels the press and restores the raised look without running any action.
    /// </summary>
    public void OnPointerExit(PointerEventData data)
    {
        if (data.pointerId == pointerID && touched)
        {
            touched = false;
            UnpressedButton();
        }
    }
}
