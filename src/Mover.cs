/*
 * Slides the object along Z every frame. Objects tagged OtherIceFish use a fixed random speed of
 * their own; all others follow SpeedCounter's shared speedOut.
 */
using System;
using UnityEngine;

public class Mover : MonoBehaviour
{
    float fishSpeed, speed;

    void Start()
    {
        if (this.gameObject.CompareTag("OtherIceFish") == true)
        {
            // This value is negated when applied, so these fish drift toward positive Z at 1 to 3
            // units per second.
            fishSpeed = UnityEngine.Random.Range(-3f, -1f);
        }
    }


    void Update()
    {
        if (this.gameObject.CompareTag("OtherIceFish") == true)
        {
            speed = fishSpeed;
        }
        else
        {
            speed = SpeedCounter.instance.speedOut;
        }
        
        this.transform.position += Vector3.forward * Time.deltaTime * -speed;
    }
}
