/*
 * Applies saved shadow and sound settings at start, shows each as "on" or "off" text, and prints
 * the application version. Start calls HighScoreCounter's state getters before passing the static
 * shadowState and soundsState fields to the switch methods.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SettigsController : MonoBehaviour 
{
	public static SettigsController instance;
	public static Light dirLight;
	public static int shadowState;
	public static int soundsState;

	public Text buildVersionText;

	[Header ("Shadow On Off Text")]
	public Text shadowStateText;

	[Header ("Sounds On Off Text")]
	public Text soundsStateText;

	void Awake ()
    {
		instance = this;
    }

	void Start () 
	{
		// The first Light found is the one whose shadows are switched.
		dirLight = FindObjectOfType<Light>();
		HighScoreCounter.instance.GetShadowState ();
		SwitchShadow (shadowState);
		HighScoreCounter.instance.GetSoundsState ();
		SwitchSounds (soundsState);
		buildVersionText.text = ("v" + Application.version);
	}
	public void SwitchSounds (int _currentSoundsState)
	{
		// Only 0 and 1 are handled; any other value leaves both the sound and the text unchanged.
		if (_currentSoundsState == 0) 
		{
			AudioManager.instance.TurnSoundsOff ();
			soundsStateText.text = "off";

		} else if (_currentSoundsState == 1) 
		{
			AudioManager.instance.TurnSoundsOn ();
			soundsStateText.text = "on";
		}
	}
	public void SwitchShadow (int _currentShadowState)
	{
		// As with sounds, 0 turns shadows off, 1 sets hard shadows, and other values are ignored.
		if (_currentShadowState == 0) 
		{
			dirLight.shadows = LightShadows.None;
			shadowStateText.text = "off";

		} else if (_currentShadowState == 1) 
		{
			dirLight.shadows = LightShadows.Hard;
			shadowStateText.text = "on";
		}
	}


}
