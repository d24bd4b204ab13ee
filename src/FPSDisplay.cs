/*
 * In debug builds, adds a frame rate sample every frame and every 0.25 s sends the rounded mean to
 * DebugManager.FPSText, then clears the sums.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Utilities/HUDFPS")]
public class FPSDisplay : MonoBehaviour
{
	public float frequency = 0.25f;
	private float accum;
	private int   frames;
	private float sFPS;


	void Start()
	{
		if (Debug.isDebugBuild) {
			StartCoroutine( FPS() );
		}
	}

	void Update()
	{
		if (Debug.isDebugBuild) {
			// timeScale divided by deltaTime is that frame's rate; for example, deltaTime 0.02 at
			// timeScale 1 adds 50.
			accum += Time.timeScale / Time.deltaTime;
			++frames;
		}
	}

	IEnumerator FPS()
	{
		while(true)
		{
			float fps = frames > 0 ? accum / frames : 0f;
			sFPS = Mathf.Round (fps * 1) / 1;

			DebugManager.instance.FPSText (sFPS);

			accum = 0f;
			frames = 0;

			yield return new WaitForSeconds( frequency );
		}
	}
}
