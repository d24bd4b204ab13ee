using System;
using UnityEngine;

public class PlatfromCubesRandomTransform : MonoBehaviour
{
    float yPosMax;
    float yPosMin = -1.5f;
    // Start is called before the first frame update
    void Start()
    {
        float yPos = UnityEngine.Random.Range(yPosMin, yPosMax);
        this.transform.localPosition = new Vector3(transform.localPosition.x, yPos, transform.localPosition.z);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
