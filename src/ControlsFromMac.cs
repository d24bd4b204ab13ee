/*
 * Keyboard input for jumping and challenges: releasing A or D raises a one-frame jump flag, and
 * Space runs the current challenge. The object deactivates itself in Awake, so Update runs only
 * after ShowControlsFromMac.
 */
using UnityEngine;

public class ControlsFromMac : MonoBehaviour
{
    public static ControlsFromMac instance;

    public bool canJumpLeft;
    public bool canJumpRight;

    bool touched;

    void Awake()
    {
        // Keeps the first instance that registers; a later copy does not replace it.
        MakeInstance();

        gameObject.SetActive(false);
        Debug.Log("iOS. DISABLED - CONTROLS FROM MAC ");
    }


    void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Update()
    {
        // Cleared every frame, so each flag is true only in the frame its key is released.
        canJumpLeft = false;
        canJumpRight = false;

        // IF TIPS MODE IS ACTIVE
        if (ControlTipsManager.instance.controlTipsMode)
        {
            if (Input.GetKeyUp(KeyCode.A))
            {
                if (ControlTipsManager.instance.canTapLeftPanel)
                {
                    touched = false;
                    canJumpLeft = true;
                }
            }
            else if (Input.GetKeyUp(KeyCode.D))
            {
                if (ControlTipsManager.instance.canTapRightPanel)
                {
                    touched = false;
                    canJumpRight = true;
                }
            }
            else if (Input.GetKeyUp(KeyCode.Space))
            {
                if (ControlTipsManager.instance.canTapBottomPanel)
                {
                    touched = false;
                    PlayerScore.instance.ExecuteCurrentChallenge();
                }
            }
        }

        // default control tips mode
        else
        {
            if (Input.GetKeyUp(KeyCode.A))
            {
                touched = false;
                canJumpLeft = true;
            }
            else if (Input.GetKeyUp(KeyCode.D))
            {
                touched = false;
                canJumpRight = true;
            }
            else if (Input.GetKeyUp(KeyCode.Space))
            {
                touched = false;
                PlayerScore.instance.ExecuteCurrentChallenge();
            }
        }
    }

    public void HideControlsFromMac()
    {
        gameObject.SetActive(false);
    }

    public void ShowControlsFromMac()
    {
        gameObject.SetActive(true);
    }
}
