/*
 * Holds debug readout texts and a button that wipes saved preferences. Outside a debug build,
 * Start hides them all, and each setter only writes while its text is active in the hierarchy, so
 * calls from other scripts then change nothing on screen. Every field is null-checked, so any of
 * them can be left unassigned.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class DebugManager : MonoBehaviour {

	public static DebugManager instance;

	public Text leaderboardText;
	public Text iapText;
	public Text gameStartTimeText;
	public Text speedText;
	public Text fpsText;
	public Text tempText;
	public GameObject deletePlayerPrefsButton;

	void Awake () {
		instance = this;
	}

	void Start () {
		if (!Debug.isDebugBuild) {
			SetObjectsInactive ();
		}
	}

	void SetObjectsInactive () {
		if (leaderboardText != null) {
			leaderboardText.gameObject.SetActive (false);
		}
		if (iapText != null) {
			iapText.gameObject.SetActive (false);
		}
		if (gameStartTimeText != null) {
			gameStartTimeText.gameObject.SetActive (false);
		}
		if (speedText != null) {
			speedText.gameObject.SetActive (false);
		}
		if (fpsText != null) {
			fpsText.gameObject.SetActive (false);
		}
		if (deletePlayerPrefsButton != null) {
			deletePlayerPrefsButton.SetActive (false);
		}
		if (tempText != null) {
			tempText.gameObject.SetActive (false);
		}
	}

	void Update () {
		if (Debug.isDebugBuild) {
			GameStartTimeText ();
		}
	}

	/// <summary>
	/// Shows whole seconds since startup; for example, Time.time 12.7 displays 12.
	/// </summary>
	void GameStartTimeText () {
		if (gameStartTimeText != null && gameStartTimeText.gameObject.activeInHierarchy) {
			gameStartTimeText.text = Mathf.FloorToInt (Time.time).ToString ();
		}
	}

	public void LeaderboardText (string currentText) {
		if (leaderboardText != null && leaderboardText.gameObject.activeInHierarchy) {
			leaderboardText.text = currentText;
		}
	}

	public void IAPText (string currentText) {
		if (iapText != null && iapText.gameObject.activeInHierarchy) {
			iapText.text = currentText;
		}
	}

	public void SpeedText (string currentText) {
		if (speedText != null && speedText.gameObject.activeInHierarchy) {
			speedText.text = currentText;
		}
	}

	/// <summary>
	/// Below 60 the number turns red; for example, 59 is red and 60 is white.
	/// </summary>
	public void FPSText (float currentFPS) {
		if (fpsText != null && fpsText.gameObject.activeInHierarchy) {
			fpsText.text = currentFPS.ToString ();
			if (currentFPS < 60) {
				fpsText.color = Color.red;
			} else {
				fpsText.color = Color.white;
			}
		}
	}

	public void TempText (string currentText) {
		if (tempText != null && tempText.gameObject.activeInHierarchy) {
			tempText.text = currentText;
		}
	}

	/// <summary>
	/// Clears every PlayerPrefs key for this app, not just one value.
	/// </summary>
	public void DeletePlayerPrefs () {
		PlayerPrefs.DeleteAll ();
	}
}
