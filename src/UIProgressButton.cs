/*
 * Handles the progress-panel buttons by comparing this GameObject's name with the names of objects
 * held by GameplayController. The ads-to-coins, free-gift, challenge-gift and app-store buttons
 * get palette 03 colors and a blinking color loop. The two label objects only get a color. On
 * release the matching action runs and the parent object is then hidden, even when no name
 * matched. Matching is by plain string, so two objects sharing a name get the same behaviour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIProgressButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    private Vector3 pressedPosition, unPressedPosition;
    private bool touched;
    private int pointerID;

    private Color pressedColor;
    private Color unpressedColor;

    private Color colorForAnimationA;
    private Color colorForAnimationB;

    private string adsToCoins_Button;
    private string freeGiftReady_Button;
    private string challengeDoneGift_Button;
    private string appStore_Button;
    private string freeGift_Plashka;
    private string challenge_Plashka;
    private string coinsLeftToGo_Plashka;

    void Awake()
    {
        touched = false;

        pressedPosition.Set(0f, 0f, 0f);
        unPressedPosition.Set(0f, 5f, 0f);
    }

    void Start()
    {
        // Names are read in Start, so GameplayController.instance and all these references must be
        // set by then.
        adsToCoins_Button = GameplayController.instance.adsToCoins_Button.gameObject.name;
        freeGiftReady_Button = GameplayController.instance.freeGiftReady_Button.gameObject.name;
        challengeDoneGift_Button = GameplayController.instance.challengeDoneGiftReady_Button.gameObject.name;
        appStore_Button = GameplayController.instance.appStore_Button.gameObject.name;
        freeGift_Plashka = GameplayController.instance.freeGift_Plashka.gameObject.name;
        challenge_Plashka = GameplayController.instance.сhallenge_Plashka.gameObject.name;

        if (gameObject.name == adsToCoins_Button ||
            gameObject.name == freeGiftReady_Button ||
            gameObject.name == challengeDoneGift_Button ||
            gameObject.name == appStore_Button)
        {
            gameObject.GetComponent<Graphic>().color = ColorManager.instance.buttonColorPalette03_Unpressed;
            gameObject.transform.parent.GetComponent<Graphic>().color = ColorManager.instance.buttonColorPalette03_Pressed;

            // The colors are read back from the Graphics just set, so they equal the palette
            // values above.
            unpressedColor = gameObject.GetComponent<Graphic>().color;
            pressedColor = gameObject.transform.parent.GetComponent<Graphic>().color;
            // The loop alternates between the normal unpressed color (B) and the palette animation
            // color (A).
            colorForAnimationB = unpressedColor;
            colorForAnimationA = ColorManager.instance.buttonColorPalette03_Animation;

            UnpressedButton();

            StartCoroutine(ColorAnimationAdsButton());
        }
        else if (gameObject.name == freeGift_Plashka ||
                 gameObject.name == challenge_Plashka)
        {
            gameObject.GetComponent<Graphic>().color = ColorManager.instance.buttonColorPalette03_Unpressed;
        }
        else
        {
            // An unmatched name still gets the press handlers; its release runs no action but
            // still hides the parent.
            Debug.Log("ProgressPanelButton. WARNING! can't find button with name: " + gameObject.name);
        }

        Debug.Log("ProgressPanelButton. active button: " + gameObject.name);
    }

    private void PressedButton()
    {
        // Only the position changes; the color is left to the blinking loop.
        transform.localPosition = pressedPosition;
    }

    public void UnpressedButton()
    {
        transform.localPosition = unPressedPosition;
    }

    public void UnpressedButtonPlaySound()
    {
        AudioManager.instance.ButtonPressed();
    }

    public void OnPointerDown(PointerEventData data)
    {
        SwipeTapButton.instance.CheckIfScreenTouched();

        if (SwipeTapButton.instance.touchCount == 1 && !touched)
        {
            touched = true;
            pointerID = data.pointerId;
            PressedButton();
            // The click sound plays on every accepted press, whatever the button does on release.
            UnpressedButtonPlaySound();
        }
    }

    public void OnPointerUp(PointerEventData data)
    {
        if (data.pointerId == pointerID && touched)
        {
            UnpressedButton();
            
            if (gameObject.name == adsToCoins_Button)
            {
                AdManager.instance.ShowAd();
            }
            else if (gameObject.name == appStore_Button)
            {
                GoAppStore();
            }
            else if (gameObject.name == freeGiftReady_Button)
            {
                ChallengesManager.instance.FreeGiftWasTakenByUser_SetWeCanAnonseChallengeStatus_SetFreeGiftStatus_SetDateFreeGiftWasTaken();
            }
            else if (gameObject.name == challengeDoneGift_Button)
            {
            }

            // Deactivating the parent also stops the blinking coroutine. Start does not run again
            // on reactivation, so the blinking does not resume by itself.
            gameObject.transform.parent.gameObject.SetActive(false);
        }
    }

    public void OnPointerExit(PointerEventData data)
    {
        if (data.pointerId == pointerID && touched)
        {
            touched = false;
            UnpressedButton();
        }
    }

    private void GoSendEmail()
    {
        
    }

    private void GoGameInstagram()
    {
        
    }

    private void GoGameFacebook()
    {
        
    }

    private void GoAppStore()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }

    private void GoDeveloperTwitter()
    {
        
    }

    private void GoDeveloperInstagram()
    {
        
    }

    /// <summary>
    /// Each color is held for 0.3 seconds, plus one extra frame per cycle, giving a period of about
    /// 0.6 seconds. The loop ends only when the object is disabled or destroyed.
    /// </summary>
    public IEnumerator ColorAnimationAdsButton()
    {
        float waitTime = 0.3f;

        while (true)
        {
            this.gameObject.GetComponent<Graphic>().color = colorForAnimationB;

            yield return new WaitForSeconds(waitTime);

            this.gameObject.GetComponent<Graphic>().color = colorForAnimationA;

            yield return new WaitForSeconds(waitTime);

            yield return null;
        }
    }
}
