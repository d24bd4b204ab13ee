using System.Collections;
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public static CameraMovement instance;

    public Transform cameraShakeNode;
    [HideInInspector]
    public bool isShaking;

    public bool cameraFollowPlayer;

    // сила и скорость, и продолжительность тряски камеры.
    private float shakeTime = 0.2f;     // продолжительность
    private float shakeStrenght = 3;    // сила
    private float shakeTimeForCoroutine;

    // следование камерой за игроком. 
    public Transform playerTransform;
    private Vector3 positionOut;    // для корутины.
    private float playerStartPosZ;
    private float cameraStartPosZ;
    private float cameraBottomMin;
    private float cameraTopMax;
    private float posZ;
    private float cameraPosZ;
    private float difference;
    private float differenceZ;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        SetShakeTime();

        playerStartPosZ = playerTransform.position.z;
        cameraStartPosZ = transform.position.z;
        posZ = playerStartPosZ;

        //вычисляем смесщение между игроком и камерой.
        difference = playerStartPosZ - cameraStartPosZ;

        // горизонт внутри камеры от -4 до 5.
        cameraBottomMin = cameraStartPosZ - 4f;
        cameraTopMax = cameraStartPosZ + 5f;
    }
    
    // метод для реализации следднеия камерой за игроком.
    void Update()
    {
        if (cameraFollowPlayer == true && GameManager.instance.isDead == false)
        {           
            posZ = Mathf.SmoothStep(posZ, playerTransform.position.z, 0.04f);
            cameraPosZ = posZ - difference;

            // пресет ограничения камер.
            if (cameraPosZ < cameraBottomMin)
            {
                cameraPosZ = cameraBottomMin;
            }
            else if (cameraPosZ > cameraTopMax)
            {
                cameraPosZ = cameraTopMax;
            }

            // выполняем позиционирование.
            positionOut = new Vector3(transform.position.x, transform.position.y, cameraPosZ);
            transform.position = positionOut;
        }
    }

    // метод для вызова встряхивания камеры, если она ещё не трясётся.
    public void CameraShake()
    {
        if (isShaking == false)
        {
            SetShakeTime();
            StartCoroutine(Shake());
        }
    }

    // корутина для встряхивания.
    private IEnumerator Shake()
    {
        isShaking = true;

        // продолжительность встряхивания камеры.
        while (shakeTimeForCoroutine >= 0)
        {
            // задаём время до окончания встряхивания.
            shakeTimeForCoroutine -= Time.deltaTime;

            // встряхиваем
            Vector3 shakePosition = Random.insideUnitSphere * shakeStrenght * shakeTimeForCoroutine;
            cameraShakeNode.position = shakePosition;

            yield return null;
        }
        // отключаем встряхивание.
        isShaking = false;

        // устанавливаем камеру в центр.
        cameraShakeNode.position = Vector3.zero;
    }

    // обнуляем времени проигрывания shake.
    private void SetShakeTime()
    {
        shakeTimeForCoroutine = shakeTime;
    }
}
