/*
 * Toggle buttons for shadows and sounds in the settings panel, plus a restore-purchase button
 * whose parent is hidden at start. The pressed look means on and the raised look means off. Start
 * calls HighScoreCounter's state getters and then reads the static state fields, which are shared
 * by every instance, to pick the initial look. A press always shows the pressed look. The release
 * flips the state, saves it through HighScoreCounter and applies it through SettigsController, and
 * leaving the button restores the look that matches the unchanged state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UISettingsButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    private Vector3 pressedPosition, unPressedPosition;
    /// <summary>
    /// Any value other than 0 or 1 makes Start skip both branches, so the flag stays false and the
    /// button keeps its scene look.
    /// </summary>
    public static int currentShadowState; // 0 - off, 1 - on
    public static int currentSoundsState; // 0 - off, 1 - on
    public static int currentRecordingState; // 0 - off, 1 - on

    private bool shadowOn,
                 soundsOn,
                 recordingOn;

    private bool touched;
    private int pointerID;

    private Color pressedColor;
    private Color unpressedColor;

    void Awake()
    {
        touched = false;

        // These are full vectors, so each look change also sets local x and z to 0.
        pressedPosition.Set(0f, 0f, 0f);
        unPressedPosition.Set(0f, 5f, 0f);
    }

    void Start()
    {
        // The settings screen uses its own pressed color, which marks the on state.
        pressedColor = ColorManager.instance.uiButtonColorPressedInSettings;
        unpressedColor = ColorManager.instance.uiButtonColorUnpressed;

        HighScoreCounter.instance.GetSoundsState();
        HighScoreCounter.instance.GetShadowState();

        // Example: a stored shadow state of 1 sets shadowOn and shows the button pressed at local
        // y 0.
        if (gameObject.CompareTag("ShadowButton"))
        {
            if (currentShadowState == 0)
            {
                shadowOn = false;
                UnpressedButton();
            }
            else if (currentShadowState == 1)
            {
                shadowOn = true;
                PressedButton();
            }
        }
        else if (gameObject.CompareTag("RestorePurchase"))
        {
            gameObject.transform.parent.gameObject.SetActive(false);
        }
        else if (gameObject.CompareTag("SoundsButton"))
        {
            if (currentSoundsState == 0)
            {
                soundsOn = false;
                UnpressedButton();
            }
            else if (currentSoundsState == 1)
            {
                soundsOn = true;
                PressedButton();
            }
        }
    }

    private void PressedButton()
    {
        gameObject.GetComponent<Graphic>().color = pressedColor;
        transform.localPosition = pressedPosition;
    }

    private void UnpressedButton()
    {
        gameObject.GetComponent<Graphic>().color = unpressedColor;
        transform.localPosition = unPressedPosition;
    }

    public void OnPointerDown(PointerEventData data)
    {
        SwipeTapButton.instance.CheckIfScreenTouched();

        if (SwipeTapButton.instance.touchCount == 1 && !touched)
        {
            touched = true;

            pointerID = data.pointerId;

            // Both branches press, so the state is only decided on release.
            if (gameObject.CompareTag("ShadowButton"))
            {
                if (shadowOn)
                {
                    PressedButton();
                }
                else if (!shadowOn)
                {
                    PressedButton();
                }
            }
            else if (gameObject.CompareTag("RestorePurchase"))
            {
                PressedButton();
            }
            else if (gameObject.CompareTag("SoundsButton"))
            {
                if (soundsOn)
                {
                    PressedButton();
                }
                else if (!soundsOn)
                {
                    PressedButton();
                }
            }

            // Every accepted press clicks, including the restore-purchase button.
            AudioManager.instance.ButtonPressed();
        }
    }

    public void OnPointerUp(PointerEventData data)
    {
        if (data.pointerId == pointerID && touched)
        {
            if (gameObject.CompareTag("ShadowButton"))
            {
                // Example: while on, a release sets the state to 0, raises the button, saves 0 and
                // calls SwitchShadow(0). The other branch does the reverse with 1.
                if (shadowOn)
                {
                    UnpressedButton();
                    shadowOn = false;
                    currentShadowState = 0;
                    HighScoreCounter.instance.SetShadowState(currentShadowState);
                    SettigsController.instance.SwitchShadow(currentShadowState);
                }
                else if (!shadowOn)
                {
                    PressedButton();
                    shadowOn = true;
                    currentShadowState = 1;
                    HighScoreCounter.instance.SetShadowState(currentShadowState);
                    SettigsController.instance.SwitchShadow(currentShadowState);
                }
            }
            else if (gameObject.CompareTag("RestorePurchase"))
            {
            }
            else if (gameObject.CompareTag("SoundsButton"))
            {
                // Mirrors the shadow toggle, using the sound state and SwitchSounds.
                if (soundsOn)
                {
                    UnpressedButton();
                    soundsOn = false;
                    currentSoundsState = 0;
                    HighScoreCounter.instance.SetSoundsState(currentSoundsState);
                    SettigsController.instance.SwitchSounds(currentSoundsState);
                }
                else if (!soundsOn)
                {
                    PressedButton();
                    soundsOn = true;
                    currentSoundsState = 1;
                    HighScoreCounter.instance.SetSoundsState(currentSoundsState);
                    SettigsController.instance.SwitchSounds(currentSoundsState);
                }
            }
        }
    }

    public void OnPointerExit(PointerEventData data)
    {
        // Nothing has toggled yet at this point, so the look returns to the current on or off
        // state.
        if (data.pointerId == pointerID && touched)
        {
            touched = false;

            if (gameObject.CompareTag("ShadowButton"))
            {
                if (shadowOn)
                {
                    PressedButton();
                }
                else if (!shadowOn)
                {
                    UnpressedButton();
                }
            }

            if (gameObject.CompareTag("RestorePurchase"))
            {
                UnpressedButton();
            }

            if (gameObject.CompareTag("SoundsButton"))
            {
                if (soundsOn)
                {
                    PressedButton();
                }
                else if (!soundsOn)
                {
                    UnpressedButton();
                }
            }
        }
    }
}
