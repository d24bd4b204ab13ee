using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AxeToTarget : MonoBehaviour
{
    public Transform axe;                           // компонент топора в мишень.
    public Transform target;                        // компонент мишени.
    public Transform cone;                          // компонент кости с контроллом.
    public Transform marker;                        // компонент меткой марксишени.

    private Vector3 targetStartPosition;            // вектор позиция старт для мишени.
    private Vector3 axeStartPosition;               // топор стартовое положение.
    private float tempRotationY;                    // временная переменная для Мишени.
    private float tempPosY;                         // временная переменная для топора.
    private float tempScale;                        // временная переменная для марки.
    private bool playerThrowAx;                     // метка для блокировки трогания мишени и оси броска.
    private float[] arrayPositionX;                 // рандомизатор позиции смещения по Х.
    private BoxCollider boxCollider;                // колайдер для броска.
    private float[] arrayMarkerSpeed;               // массив рандомизация скорости движения х маркер.
    private float markerSpeed;                      // скорость движения маркера в range.

    void Start()
    {
        // выставляем метку улица на тыкание б мишень и ось по всей линии.
        playerThrowAx = false;

        // выставляем смещение по х по вертикали с топором и маркером.
        arrayPositionX = new float[2] { -2, 2 };

        // выставляем разную скорость передвижения маркера.
        arrayMarkerSpeed = new float[10] { -3, 3, -4, 4, -5, 5, -6, 6, -7, 7 };
        markerSpeed = arrayMarkerSpeed[Random.Range(0, arrayMarkerSpeed.Length)];

        // выставляем старт позицию мишени.
        targetStartPosition = new Vector3(0f, 0f, 0f);
        target.localPosition = targetStartPosition;

        // выставляем старт позицию оси.
        axeStartPosition = new Vector3(arrayPositionX[Random.Range(0, arrayPositionX.Length)], 1f, -10f);
        axe.localPosition = axeStartPosition;

        // выставляем старт позицию кости юза.
        cone.localPosition = new Vector3(axeStartPosition.x, cone.localPosition.y, axeStartPosition.z);

        // компонент бокс трансформа.
        boxCollider = GetComponent<BoxCollider>();

        // перескючаем колайдер.
        boxCollider.center = new Vector3(axeStartPosition.x, 1f, axeStartPosition.z);
        boxCollider.size = new Vector3(2f, 2f, 2f);

        // показываем конус-подсказку только в режиме обучения.
        if (ControlTipsManager.instance.controlTipsMode == true)
            cone.gameObject.SetActive(true);
        else
            cone.gameObject.SetActive(false);
    }

    void Update()
    {
        // если игрок не нажал на ось, то движемся ось и мишень анимируются.
        if (playerThrowAx == false)
        {
            // задаём динамику движения оси и мишени.
            float t_axeSpeedY = 2f;
            float t_axeHeightTop = 1.5f;
            float t_axeHeightDelta = 0.5f;
            tempPosY = Mathf.Sin(Time.time * t_axeSpeedY) * t_axeHeightDelta + t_axeHeightTop;

            float t_scaleSpeedY = 5f;
            float t_scaleHeightTop = 1.6f;
            float t_scaleHeightDelta = 0.6f;
            tempScale = Mathf.Sin(Time.time * t_scaleSpeedY) * t_scaleHeightDelta + t_scaleHeightTop;

            float t_rotationSpeedY = 2f;
            float t_rotationCenter = 0f;
            float t_rotationDelta = 135f;
            tempRotationY = Mathf.Cos(Time.time * t_rotationSpeedY) * t_rotationDelta + t_rotationCenter;

            // задаём позиции для осуования метки.
            axe.localPosition = new Vector3(axe.localPosition.x, tempPosY, axe.localPosition.z);
            axe.localRotation = Quaternion.Euler(0f, tempRotationY, 0f);
            axe.localScale = new Vector3(tempScale, tempScale, tempScale);

            // задаём позиции для маркера.
            float local_posX = Mathf.Sin(Time.time * markerSpeed) * 3;      // скорость лево-право.
            marker.localPosition = new Vector3(local_posX, marker.localPosition.y, marker.localPosition.z);

            if (ControlTipsManager.instance.controlTipsMode == true)
            {
                // управляющий псевдо-конус управляется.
                float t_posY = Mathf.Sin(Time.time * 6) * 0.5f + 3.5f;
                float t_scale = Mathf.Sin(Time.time * 6) * 0.4f + 1.5f;
                float t_degrees = Mathf.Cos(Time.time * -3f) * 45f;

                cone.localPosition = new Vector3(cone.localPosition.x, t_posY, cone.localPosition.z);
                cone.localRotation = Quaternion.Euler(0f, t_degrees, 0f);
                cone.localScale = new Vector3(t_scale, t_scale, t_scale);
            }           
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "Player")
        {
            if (playerThrowAx == false)
                axe.gameObject.SetActive(false);

            if (ControlTipsManager.instance.controlTipsMode == true)
            {
                if (cone != null)
                    cone.gameObject.SetActive(false);
            }
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (collider.tag == "Player")
        {
            if (playerThrowAx == false)
                axe.gameObject.SetActive(true);

            if (ControlTipsManager.instance.controlTipsMode == true)
            {
                if (cone != null)
                    cone.gameObject.SetActive(true);
            }
        }
    }

    //..................................................   МЕТОДЫ    ................................................................................................

    public void ThrowAxe()
    {
        if (playerThrowAx == false)
        {
            playerThrowAx = true;

            Destroy(cone.gameObject);       // удаляем кость вместе с трансформами.

            // перескючаем колайдер.
            boxCollider.center = new Vector3(0f, 0f, 0f);
            boxCollider.size = new Vector3(0.5f, 0.5f, 0.5f);

            // узнаём была ли попытка поотива (мимо цели XHIT XMISS).
            float markerX = marker.localPosition.x;
            int itIsGoal;
            if (markerX < 0.95f && markerX > -0.95f)
            {
                itIsGoal = 1;   // попытка сопротивления была, игрок смог бросить ось на мишень.
            }
            else
            {
                itIsGoal = 0;   // игрок промахнулся.
            }

            StartCoroutine(CoroutineThrowAxe(itIsGoal, marker.localPosition));
        }
    }

    // корутина для задержки приземления снаряда, анимации и записи highscore.
    private IEnumerator CoroutineThrowAxe(int itIsGoal, Vector3 markerLocalPos)
    {
        yield return new WaitForSeconds(0.12f);

        // делаем видимой ось.
        axe.gameObject.SetActive(true);
        axe.localScale = new Vector3(1f, 1f, 1f);

        // ось направляется на марк.
        axe.transform.LookAt( marker.transform);

        // величина цикла времени для плавного движения топора.
        float transitionTime = 0.12f;           // вычисление времени за которое копьё долетит.
        float currentTransitionTime = 0f;       // время пролетевшее копья.
        float transitionIncreaser = 0f;         // интенсивность приближения.

        // условия если что то попало в цель.
        Vector3 axeEndPosition;
        if (itIsGoal == 1)
        {
            // Кидок копья, если попали.
            // выключаем метка-серый цилиндр header.
            marker.gameObject.SetActive(false);

            // вычисляем если топор попал в щель между белой колонной или зеной чертой.
            Vector3 t_difference = markerLocalPos - axe.localPosition;
            t_difference *= 0f;

            // выставляем конечную точку.
            axeEndPosition = markerLocalPos + t_difference;
            axeEndPosition = new Vector3(axeEndPosition.x, Random.Range(1f, 1.75f), -0.5f);         // глубина попадания копья.
        }
        else
        {
            // кидок копья, если промахулись.
            transitionTime = 0.2f;      // время полёта копья больше чем для пробитой мишени.

            // вычисляем если топор попал в щель между белой колонной или зеной чертой.
            Vector3 t_difference = markerLocalPos - axe.localPosition;
            float ratioMulti = 0.4f;
            t_difference *= ratioMulti;

            // выставляем конечную точку.
            axeEndPosition = markerLocalPos + t_difference;
            axeEndPosition = new Vector3(axeEndPosition.x, Random.Range(1f, 1.75f), axeEndPosition.z);     // глубина попадания копья.
        }

        // делаем ось летящую.
        while (currentTransitionTime <= transitionTime)
        {
            currentTransitionTime += Time.deltaTime;
            transitionIncreaser = currentTransitionTime / transitionTime;

            // движение копья (пролет).
            axe.localPosition = Vector3.Lerp(axeStartPosition, axeEndPosition, transitionIncreaser);

            yield return null;
        }

        // делаем скрытой ось и проигрываем звук.
        // player succeed удачный бросок.
        if (itIsGoal == 1)
        {
            // елец попал топором в мишень (цель).
            AudioManager.instance.PlayHitWoodSound();

            // включаем корутину для приятного подрагивания.
            StartCoroutine(TurbulanceObject());

            // выводим логи.
            Debug.Log("SpearToTarget. player throw ax. goal.");
        }
        // player missed не удачный бросок.
        else
        {
            // игрок промахнулся топором в мишень.
            AudioManager.instance.PlayAirSound();
            axe.gameObject.SetActive(false);

            // выводим логи.
            Debug.Log("SpearToTarget. player throw ax. miss.");
        }      

        // настраиваем игровые очки своего highscore, вывод на экран UI и конец челенджа.
        // проверка если это не тутториал.
        if (ControlTipsManager.instance.controlTipsMode == false)
        {
            // настраиваем игровые очки своего highscore.
            HighScoreCounter.instance.Set_ChallengeScore(itIsGoal);

            // вывод на экран UI очков.
            GameplayController.instance.SetChallengeScore();
        }
        // если обучение (tutorial).
        else
        {
            // прекращаем тутор.
            ControlTipsManager.instance.TappedBottomPanel();

            // выводим логи.
            Debug.Log("SpearToTarget. player throw ax. tutorial.");
        }
    }

    // корутина для приятного подрагивания мишени, в какую игрок кинул копьё.
    private IEnumerator TurbulanceObject()
    {
        // обновляем позицию для Х, после чего эти значения будут браться за чистые. Не будет заедать сдвиг на Х в масштабе.
        Vector3 startPos = transform.localPosition;

        // длительность турбуленса.
        float duration = 0.5f;
        float currentDuration = duration;

        // скорость движения.
        float speedZ = Random.Range(15f, 20f);
        float speedX;
        if (axeStartPosition.x > 0f) speedX = -speedZ;
        else speedX = speedZ;

        // сила интенсивности вибрации.
        float strenght = Random.Range(0.3f, 0.5f);
        float currentStrenght = strenght;

        float currentTime = Time.time;      // время с которого стартует альтернатива вибрации.

        while (currentDuration >= 0f)
        {
            currentDuration -= Time.deltaTime;
            currentStrenght = currentDuration * strenght / duration;

            float posZ = Mathf.Sin(speedZ * (Time.time - currentTime)) * currentStrenght;
            float posX = Mathf.Sin(speedX * (Time.time - currentTime)) * (currentStrenght / 3.5f);

            transform.localPosition = new Vector3(startPos.x + posX, startPos.y, startPos.z + posZ);
            yield return null;     
        }
        transform.localPosition = startPos;
    }
}
