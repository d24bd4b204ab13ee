/*
 * Controls an obstacle's intact and cracked look. Awake shows the intact node for iceberg and
 * special obstacles. HideNormanObstacleShowCracked swaps to the cracked node and fills it with a
 * random cracked prefab. ObstacleShake jitters the intact node with an offset that decays over
 * time.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObstacleDestroyScript : MonoBehaviour
{
    public GameObject obstacleHideNode, obstacleCrackedShowNode;
    public GameObject[] obstaclesCrackedPrefabs;
    float[] crackedPrefabsAngles = { 0, 180 };
    bool isShaking;
    float shakeTimeForCoroutine;
    float shakeTime = 0.2f;
    float shakeStrenght = 3f;

    private void Awake()
    {
        // Obstacles with other tags keep whatever active state the nodes have in the prefab.
        if (this.gameObject.CompareTag("ObstacleIceberg") == true || this.gameObject.CompareTag("ObstacleSpecial") == true)
        {
            obstacleHideNode.SetActive(true);
            obstacleCrackedShowNode.SetActive(false);
        }
    }

    void Start()
    {
        SetShakeTime();
    }

    
    public void HideNormanObstacleShowCracked()
    {
        obstacleHideNode.SetActive(false);
        obstacleCrackedShowNode.SetActive(true);
        // Any cracked prefab can be picked, because the int overload of Random.Range excludes the
        // upper bound.
        GameObject obstacle = obstaclesCrackedPrefabs[Random.Range(0, obstaclesCrackedPrefabs.Length)];
        GameObject obstacleObj = Instantiate(obstacle, this.transform.position, Quaternion.identity);
        obstacleObj.transform.parent = obstacleCrackedShowNode.transform;
        obstacleObj.transform.localPosition = obstacleCrackedShowNode.transform.localPosition;

        if (this.gameObject.CompareTag("ObstacleIceberg")== true)
        {
            //........Random Rotation for ice
            float rotation = crackedPrefabsAngles[Random.Range(0, crackedPrefabsAngles.Length)];
            // Icebergs face 0 or 180 degrees around Y at random; all other obstacles keep zero
            // rotation.
            obstacleObj.transform.localRotation = Quaternion.Euler(0, rotation, 0);
        }
        else
        {
            obstacleObj.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }


    }

    public void ObstacleShake()
    {
        // isShaking blocks a second coroutine while one runs, so calls during a shake are ignored
        // rather than restarting it.
        if (isShaking == false)
        {
            SetShakeTime();
            StartCoroutine(Shake());
        }
        
    }

    IEnumerator Shake()
    {
        isShaking = true;
        while (shakeTimeForCoroutine >= 0)
        {
            shakeTimeForCoroutine -= Time.deltaTime;
            // The offset scales with the time left, so its radius shrinks from at most 0.6 (3 *
            // 0.2) toward zero over about 0.2 seconds.
            var pos = Random.insideUnitSphere * shakeStrenght * shakeTimeForCoroutine;
            obstacleHideNode.transform.localPosition = pos;
            yield return null;
        }
        isShaking = false;
        // Resets the node afterwards, since the last frame can leave a small offset from a
        // slightly negative remaining time.
        obstacleHideNode.transform.localPosition = Vector3.zero;
    }

    void SetShakeTime()
    {
        shakeTimeForCoroutine = shakeTime;
    }
}
