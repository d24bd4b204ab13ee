/*
 * Turns presses on a screen-wide UI element into shop swipes or left and right tap flags.
 * OnPointerDown records where a press starts, but only when exactly one touch is down, no press is
 * already tracked and the player is not dead. OnPointerUp compares the release point against that
 * start. In shop mode the sign of the horizontal drag picks the next character. Otherwise the
 * screen half where the press began sets tapLeftButton or tapRightButton, and in control-tips mode
 * each side works only when its panel allows it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class SwipeTapButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    /// <summary>
    /// Set in Awake; if several instances exist, the last one to wake replaces the others.
    /// </summary>
    public static SwipeTapButton instance;

    [HideInInspector]
    public bool tapRightButton, tapLeftButton,
                swipeRight, swipeLeft;

    private Vector2 startPosition;
    private Vector2 deltaPosition;
    [HideInInspector]
    public int touchCount;

    private bool touched;
    private int pointerID;

    /// <summary>
    /// Screen.width is an int, so the division truncates before the result becomes a float: a width
    /// of 1081 gives 540. It is computed once, so a later change of screen width is not picked up.
    /// </summary>
    private float halfDeviceWidht;

    void Awake()
    {
        instance = this;
        touched = false;
        halfDeviceWidht = Screen.width / 2;

        gameObject.SetActive(true);
    }

    void Start()
    {
        tapRightButton = false;
        tapLeftButton = false;
        swipeRight = false;
        swipeLeft = false;
    }

    #region ALL INPUT STUFF
    public void OnPointerDown(PointerEventData data)
    {
        CheckIfScreenTouched();

        // A second touch, or a new press while one is tracked, is ignored, so only one gesture is
        // resolved at a time.
        if (touchCount == 1 && !touched)
        {
            if (!GameManager.instance.isDead)
            {
                touched = true;
                pointerID = data.pointerId;
                startPosition = data.position;
            }
        }
    }

    public void OnPointerUp(PointerEventData data)
    {
        // Only the pointer that started the tracked press can finish it. Clearing touched first
        // lets the next press begin.
        if (data.pointerId == pointerID && touched)
        {
            touched = false;
            Vector2 currentPosition = data.position;
            // Example: a press at x 300 released at x 180 gives a delta x of -120, which is a
            // leftward drag.
            deltaPosition = currentPosition - startPosition;

            if (GameManager.instance.shopMode == true)
            {
                // Swipes that end while this animation plays are dropped, not queued.
                if (CharactersDetector.instance.playingDampAnimation == false)
                {
                    // A rightward drag selects from the left and a leftward drag from the right.
                    // Zero horizontal movement selects nothing.
                    if (deltaPosition.x > 0)
                    {
                        Shop.instance.SelectNextCharacterFromLeft();
                    }

                    if (deltaPosition.x < 0)
                    {
                        Shop.instance.SelectNextCharacterFromRight();
                    }
                }
            }
            else if (ControlTipsManager.instance.controlTipsMode == true)
            {
                // Uses the start point, not the release point. A start exactly on the midline
                // counts as the left side.
                if (startPosition.x <= halfDeviceWidht)
                {
                    if (ControlTipsManager.instance.canTapLeftPanel == true)
                    {
                        // The flags are always written as a pair, so at most one side is true.
                        // This method never clears them; OnPointerExit and Start do.
                        tapRightButton = false;
                        tapLeftButton = true;
                    }
                }
                else
                {
                    if (ControlTipsManager.instance.canTapRightPanel == true)
                    {
                        tapRightButton = true;
                        tapLeftButton = false;
                    }
                }
            }
            else
            {
                if (startPosition.x <= halfDeviceWidht)
                {
                    tapRightButton = false;
                    tapLeftButton = true;
                }
                else
                {
                    tapRightButton = true;
                    tapLeftButton = false;
                }
            }
        }
    }

    /// <summary>
    /// Dragging off the element cancels the press and clears both tap flags, so a later release
    /// produces no action.
    /// </summary>
    public void OnPointerExit(PointerEventData data)
    {
        if (data.pointerId == pointerID && touched)
        {
            touched = false;
            tapRightButton = false;
            tapLeftButton = false;
        }
    }

    public void CheckIfScreenTouched()
    {
        touchCount = Input.touchCount;
    }

    #endregion ALL INPUT STUFF
}
