/*
 * Drives one full-screen panel for three effects. On scene start it fades out from the background
 * color over 0.1 s. FadeIn fades to that color over 0.1 s and then reloads the current scene.
 * StartSplash plays a short white flash that can end with shop confetti. The panel is switched off
 * after the fade-out and the flash, and Start needs ColorManager.instance to exist already.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FadeInOut : MonoBehaviour {

	public static FadeInOut instance;

	[SerializeField]
	GameObject fadePanel;

	float fadeInTime;
	float fadeOutTime;
	/// <summary>
	/// Background color from ColorManager; only its alpha is changed here.
	/// </summary>
	Color tempColor;

	// 0 is false, 1 is true
	int playConfetiStatus;

	void Awake () { 
		instance = this; 

		fadePanel.SetActive (false);
	}

	void Start () {
		tempColor = ColorManager.instance.bgColor;

		fadeInTime = 0.1f;
		fadeOutTime = fadeInTime;

		playConfetiStatus = 0;

		FadeOut ();
	}

	public void FadeIn () {
		StartCoroutine (FadeIn_Coroutine ());
	}

	public void FadeOut () {
		StartCoroutine (FadeOut_Coroutine ());
	}

	IEnumerator FadeIn_Coroutine () {
		float alpha = 0f;

		float currentTime = 0f;
	
		fadePanel.SetActive (true);

		while (currentTime < fadeInTime) {
			currentTime += Time.deltaTime;
			alpha = currentTime / fadeInTime;
			tempColor.a = alpha;
			fadePanel.GetComponent<Graphic> ().color = tempColor;

			yield return null;
		}

		// Reloads the active scene by build index once the panel is fully opaque.
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
	}

	IEnumerator FadeOut_Coroutine () {
		float alpha = 1f;

		float currentTime = fadeOutTime;

		fadePanel.SetActive (true);

		// currentTime can go slightly negative on the last frame; the panel is switched off right
		// after anyway.
		while (currentTime > 0) {
			currentTime -= Time.deltaTime;
			alpha = currentTime / fadeOutTime;
			tempColor.a = alpha;
			fadePanel.GetComponent<Graphic> ().color = tempColor;

			yield return null;
		}

		fadePanel.SetActive (false);
	}

	/// <summary>
	/// The flag is set just after the flash starts, but StartSplashIn yields before it finishes.
	/// The flag is therefore read only at the end of StartSplashOut, about 0.2 s later (0.06 in,
	/// 0.08 hold, 0.06 out).
	/// </summary>
	public void StartSplash (int confetiStatus) {
		StartCoroutine (StartSplashIn());
		playConfetiStatus = confetiStatus;
	}

	IEnumerator StartSplashIn () {
		float alpha = 0f;

		float currentTime = 0f;

		float splashInTime = 0.06f;
		float splashStaysTime = 0.08f;
		float splashOutTime = splashInTime;

		fadePanel.SetActive (true);

		Color whiteColor = Color.white;

		while (currentTime < splashInTime) {
			currentTime += Time.deltaTime;
			alpha = currentTime / splashInTime;
			whiteColor.a = alpha;
			fadePanel.GetComponent<Graphic> ().color = whiteColor;

			yield return null;
		}

		StartCoroutine (StartSplashOut (splashStaysTime, splashOutTime));
	}

	IEnumerator StartSplashOut (float splashStaysTime, float splashOutTime) {

		yield return new WaitForSeconds (splashStaysTime);

		float alpha = 1f;

		float currentTime = splashOutTime;

		fadePanel.SetActive (true);

		Color whiteColor = Color.white;

		while (currentTime > 0 ) {
			currentTime -= Time.deltaTime;
			alpha = currentTime / splashOutTime ;
			whiteColor.a = alpha;
			fadePanel.GetComponent<Graphic> ().color = whiteColor;

			yield return null;
		}

		if (playConfetiStatus == 1) {
			// playing the animation confeti when bought new shop item
			Shop.instance.PlayKonfetiParticleSystem ();
		}

		fadePanel.SetActive (false);
	}
}
