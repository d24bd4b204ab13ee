/*
 * Randomizes the two halves of a platform on start. Each half gets its own iceberg mesh and a pale
 * random colour over the full hue range, with saturation 0.25 to 0.5 and value 0.8 to 0.9.
 */
using UnityEngine;

public class PlatformScript : MonoBehaviour
{
    Animator platformAnimRight, platformAnimLeft;
    public GameObject platformRight, platformLeft;
    public Mesh[] platform_Icebergs;

    void Start()
    {
        platformRight.GetComponentInChildren<MeshFilter>().mesh = platform_Icebergs[Random.Range(0, platform_Icebergs.Length)];
        platformLeft.GetComponentInChildren<MeshFilter>().mesh = platform_Icebergs[Random.Range(0, platform_Icebergs.Length)];

        platformRight.GetComponentInChildren<Renderer>().material.color = Random.ColorHSV(0f, 1f, 0.25f, 0.5f, 0.8f, 0.9f);
        platformLeft.GetComponentInChildren<Renderer>().material.color = Random.ColorHSV(0, 1, 0.25f, 0.5f, 0.8f, 0.9f);
    }
}
