/*
 * Reads UI colors from referenced scene objects in Awake and exposes them through a static
 * instance, so other scripts can reuse the look of existing buttons and panels. For each button,
 * the color of its own Graphic is stored as pressed and the color of its first child as unpressed.
 */
using UnityEngine;

public class ColorManager : MonoBehaviour
{
    public static ColorManager instance;

    public GameObject uiButton;
    public GameObject uiButtonFromSettings;

    public GameObject buttonColorPalette_01;
    public GameObject buttonColorPalette_02;
    public GameObject buttonColorPalette_03;
    public GameObject buttonColorPalette_04;

    /// <summary>
    /// Fields that have a matching object reference are overwritten in Awake; the rest keep their
    /// Inspector values.
    /// </summary>
    public Color uiButtonColorPressed;
    public Color uiButtonColorUnpressed;
    public Color uiButtonColorPressedInSettings;

    public Color buttonColorPalette01_Pressed;
    public Color buttonColorPalette01_Unpressed;
    public Color buttonColorPalette01_Animation;

    public Color buttonColorPalette02_Pressed;
    public Color buttonColorPalette02_Unpressed;
    public Color buttonColorPalette02_Animation;

    public Color buttonColorPalette03_Pressed;
    public Color buttonColorPalette03_Unpressed;
    public Color buttonColorPalette03_Animation;

    public Color uiButtonInactiveColor_Pressed;
    public Color uiButtonInactiveColor_Unpressed;

    public Color bgColor;

    public Color shadowColorNewBestTimeText;

    public Color shadowColorCoinText;

    public Color panelsBGColor;

    public GameObject shopPanel;

    private void Awake()
    {
        instance = this;

        // Each referenced object needs a UI Graphic, and each button needs at least one child, or
        // Awake throws before the later fields are filled.
        uiButtonColorPressed = uiButton.GetComponent<UnityEngine.UI.Graphic>().color;
        uiButtonColorPressedInSettings = uiButtonFromSettings.GetComponent<UnityEngine.UI.Graphic>().color;
        uiButtonColorUnpressed = uiButton.transform.GetChild(0).GetComponent<UnityEngine.UI.Graphic>().color;

        buttonColorPalette01_Pressed = buttonColorPalette_01.GetComponent<UnityEngine.UI.Graphic>().color;
        buttonColorPalette01_Unpressed = buttonColorPalette_01.transform.GetChild(0).GetComponent<UnityEngine.UI.Graphic>().color;

        buttonColorPalette02_Pressed = buttonColorPalette_02.GetComponent<UnityEngine.UI.Graphic>().color;
        buttonColorPalette02_Unpressed = buttonColorPalette_02.transform.GetChild(0).GetComponent<UnityEngine.UI.Graphic>().color;

        buttonColorPalette03_Pressed = buttonColorPalette_03.GetComponent<UnityEngine.UI.Graphic>().color;
        buttonColorPalette03_Unpressed = buttonColorPalette_03.transform.GetChild(0).GetComponent<UnityEngine.UI.Graphic>().color;

        // The shop panel's color becomes the shared panel background color.
        panelsBGColor = shopPanel.GetComponent<UnityEngine.UI.Graphic>().color;
    }
}
