/*
 * Captures the screen into a PNG in the temporary cache and hands it to NativeShare with a subject
 * and a hashtag. DestroyScreenShot deletes that same file. canShareToSocial is a flag set from an
 * int, where 1 means true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class ShareToSocialPlatforms : MonoBehaviour 
{
	public static ShareToSocialPlatforms instance;
	[HideInInspector]
	public bool canShareToSocial;

	void Start () 
	{
		instance = this;
	}

	public void ShareSS ()
	{
		StartCoroutine (TakeScreenShotCoroutine ());
	}
	IEnumerator TakeScreenShotCoroutine()
	{
		// Waiting for the end of the frame means the frame is fully rendered before ReadPixels
		// copies it.
		yield return new WaitForEndOfFrame ();
		var texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		texture.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
		texture.Apply();
		// The file name is fixed, so each share overwrites the previous image.
		var filePath = Path.Combine(Application.temporaryCachePath, "shared img.png");
		File.WriteAllBytes(filePath, texture.EncodeToPNG());

		// To avoid memory leaks
		Destroy(texture);
		new NativeShare()
			.AddFile(filePath)
			.SetSubject("Сheck out this cool game!").SetText("#tittupgame")
			.Share();

		Debug.Log ("Shared SCREENSHOT");
	}
	public void DestroyScreenShot ()
    {
		var filePath = Path.Combine(Application.temporaryCachePath, "shared img.png");
		if (File.Exists(filePath)) File.Delete(filePath);
    }

	public void SetCanShareToSocial (int currentState)
	{
		// Any value other than 1 clears the flag.
		if (currentState == 1) 
		{
			canShareToSocial = true;
        }else
        {
			canShareToSocial = false;
        }
	}
}
