/*
 * Gives a piece of a broken obstacle a damped bob and wobble. Height and tilt oscillate under the
 * factor speed^-t, so the motion settles at rest.
 */
using DG.Tweening;
using UnityEngine;

public class ObstacleDestroyedAnimationScript : MonoBehaviour
{
    float speed = 1.4f;
    float frequency = 4f;
    float timeMultipl;
    float tempTime;
    float randPosY;
    float localPosY;
    float randRotationX, randRotationY, randRotationZ;

    private void Start()
    {
        // Replaces the 1.4 initializer, so each piece decays at its own rate.
        speed = Random.Range(1.25f, 2f);

        timeMultipl = Random.Range(1.25f, 2f);
        randPosY = Random.Range(3f, 4f);
        localPosY = this.transform.localPosition.y;

        randRotationX = Random.Range(-10f, 10f);
        randRotationY = Random.Range(-10f, 10f);
        randRotationZ = Random.Range(-10f, 10f);
    }

    private void Update()
    {
        tempTime += Time.deltaTime * timeMultipl;
        // Example with speed 2 and randPosY 3.5: at t 0 the height is 3.5 - 1.5 = 2. At t 1 the
        // envelope has halved, and over time the height settles at -1.5.
        var posY = (Mathf.Pow(speed, -tempTime)) * (Mathf.Cos(frequency * tempTime)) * randPosY - 1.5f;
        this.transform.localPosition = new Vector3(transform.localPosition.x, posY, transform.localPosition.z);
        float rotationX = (Mathf.Pow(speed, -tempTime)) * (Mathf.Sin(frequency * tempTime)) * randRotationX;
        float rotationY = (Mathf.Pow(speed, -tempTime)) * (Mathf.Sin(frequency * tempTime)) * randRotationY; 
        // Z starts at its full random tilt of up to 10 degrees, while X and Y start at zero
        // because of the sine; all three decay to zero.
        float rotationZ = (Mathf.Pow(speed, -tempTime)) * (Mathf.Cos(frequency * tempTime)) * randRotationZ;
        var rotation = Quaternion.Euler(rotationX, rotationY, rotationZ);
        this.transform.localRotation = rotation;
    }
}
