/*
 * Blinks the Graphic on this object between randColor1 and randColor2 with an endless coroutine
 * started in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonsColorAnimation : MonoBehaviour
{
    [Header("Restart Button Colors")]
    public Color[] restartButtonColorPool1;
    public Color[] restartButtonColorPool2;

    [Header("Ad Button Colors")]
    public Color[] adButtonColorPool1;
    public Color[] adButtonColorPool2;

    public Color randColor1;
    public Color randColor2;

    private Graphic thisRenderer;
    private Color outColor;
    private float animSpeed;

    void Start()
    {
        // Needs a Graphic such as an Image or Text on the same object, or the color writes in the
        // loop will fail.
        thisRenderer = GetComponent<Graphic>();
        StartCoroutine(ColorAnimation());
    }

    private IEnumerator ColorAnimation()
    {
        // Each color shows for 0.3 s, so one full blink takes 0.6 s plus the extra frame at the
        // end of the loop.
        float waitTime = 0.3f;

        while (true)
        {
            // поочерёдно переключаем два цвета.
            thisRenderer.color = randColor1;
            yield return new WaitForSeconds(waitTime);

            thisRenderer.color = randColor2;
            yield return new WaitForSeconds(waitTime);

            yield return null;
        }
    }
}
