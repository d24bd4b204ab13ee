using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    // Объект этого класса
    public static GameManager instance;

    // Проверяем была ли перезапущена игра
    [HideInInspector]
    public bool gameStartedFromMainMenu;
    [HideInInspector]
    public bool gameRestartedAfterPlayerDied;
    [HideInInspector]
    public bool gameContinueAfterLevelDone;
    [HideInInspector]
    public bool isDead;

    // Игровое время
    [HideInInspector]
    public float levelTime;

    // Монеты
    [HideInInspector]
    public int coins;

    // Игровые объекты
    [HideInInspector]
    public bool itIs_Phone;
    [HideInInspector]
    public bool shopMode;
    [HideInInspector]
    public bool gamePaused;
    [HideInInspector]
    public int gettedTime;
    [HideInInspector]
    public int panelOpenIndex;

    // Сцены
    [HideInInspector]
    public Scene currentScene;
    [HideInInspector]
    public string sceneGamaplay = "Gameplay";
    [HideInInspector]
    public string sceneMainMenu = "MainMenu";

    // Делаем этот класс как объект, проверяем работоспособность устройства
    private void Awake()
    {
        Application.targetFrameRate = 60;

        MakeSingleton();
        CheckIPhoneOrIPad();

        shopMode = false;
        gamePaused = false;
        currentScene = SceneManager.GetActiveScene();
    }

    // Создаем объект
    void MakeSingleton()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Запускаем игровые настройки
    private void Start()
    {
        string[] allQualities = QualitySettings.names;
        foreach (string qualityName in allQualities)
        {
        }
    }

    // Загружаем сцены
    private void OnEnable()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    // Проверяем параметры сцены
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        panelOpenIndex = 0;
        currentScene = scene;

        if (currentScene.name == sceneGamaplay)
        {
            isDead = false;

            // Игра начинается впервые
            if (gameStartedFromMainMenu == true)
            {
                HighScoreCounter.instance.GetCoinScore();
                Debug.Log("GAME STARTED. SCORE SETTED");
            }
            // Игра начинается после смерти игрока
            else if (gameRestartedAfterPlayerDied == true)
            {
                HighScoreCounter.instance.GetCoinScore();
                Debug.Log("GAME RESTARTED. SCORE SETTED");
            }
        }

    }

    // Установить статус, жив игрок или нет
    public void SetPlayerDead(int deadStatus)
    {
        // Игрок мертв
        if (deadStatus == 1)
        {
            isDead = true;
        }
        // Игрок жив
        else
        {
            isDead = false;
        }
    }

    // Вызвать при повреждении игрока
    public void HurtCheckGameStatus()
    {
        // Сообщить игре, что игрок мертв
        SetPlayerDead(1);

        // Сбросить текущее значение движения
        SpeedCounter.currentTransitionTime = 0.0f;
        SpeedCounter.transitionIncreaser = 0;

        // Говорим, что игра начнется заново после смерти игрока
        gameRestartedAfterPlayerDied = true;
        gameStartedFromMainMenu = false;
        gameContinueAfterLevelDone = false;

        // Задержка для звука
        float waitTime = 0.75f;
        StartCoroutine(PlayerDied_ShowProgressPanel(waitTime));

        // Звук крэша
        if (FakePlayerMovement.instance.playerDiedFromScreen)
        {
            AudioManager.instance.PlayPlayerHitScreenBorderSound();
        }
        else
        {
            StartCoroutine(AudioManager.instance.PlayFailSound());
        }

        // Понизить звук основного саунд-трека
        StartCoroutine(AudioManager.instance.TurnBGSoundVolume(3f, AudioManager.instance.volumeBGSoundMin));
    }

    // Показать панель прогресса
    IEnumerator PlayerDied_ShowProgressPanel(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        GameplayController.instance.PlayerDied_ShowProgressPanel();
    }

    // Флаг, что открыт магазин
    public void SetShopModeTrue()
    {
        shopMode = true;
        Debug.Log("GameManager. it's shop mode.");
    }

    // Флаг, что магазин закрыт
    public void SetShopModeFalse()
    {
        shopMode = false;
        Debug.Log("GameManager. it's not shop mode.");
    }

    // Событие, что игрок посмотрел рекламу
    public void AdWatched()
    {
        // Игнорировать игровые события, под каждое событие свой скрипт
        GameplayController.instance.adWathced = true;

        // Мониторим, какая панель продиалогов сейчас открыта
        panelOpenIndex = 1;

        // Событие
        string panelMessage = "earned";

        // Даем монеты за просмотр рекламы
        int coinsEarnedForAd = 100;
        coins += coinsEarnedForAd;
        HighScoreCounter.instance.SetCoinScore(coins);

        // Переход к информации
        StartCoroutine(GameplayController.instance.ShowEventPanel(panelMessage, coinsEarnedForAd));
    }

    // Событие, что игрок побил рекорд
    public void ReachedNewBest()
    {
        // Мониторим, какая панель продиалогов сейчас открыта
        panelOpenIndex = 2;

        // Событие
        string panelMessage;
        int questsDone = 0;

        panelMessage = "new best";
        questsDone = ChallengesManager.instance.howManyQuestsDone;

        // Переход к информации
        StartCoroutine(GameplayController.instance.ShowEventPanel(panelMessage, questsDone));

        // Понизить звук основного саунд-трека
        StartCoroutine(AudioManager.instance.TurnBGSoundVolume(3f, AudioManager.instance.volumeBGSoundMin));
    }

    // Событие, что игрок взял ежедневный подарок
    public void TakingFreeGift()
    {
        // Мониторим, какая панель продиалогов сейчас открыта
        panelOpenIndex = 3;

        // Событие
        string panelMessage = "free gift";

        // Даем монеты за ежедневный подарок
        int coinsEarnedForFreeGift = ChallengesManager.instance.freeGiftCoinsAmount;
        coins += coinsEarnedForFreeGift;
        HighScoreCounter.instance.SetCoinScore(coins);

        // сообщить в аналитику, что игрок взял подарок
        AnalyticsManager.instance.UserTakeFreeGift();

        // Переход к информации
        StartCoroutine(GameplayController.instance.ShowEventPanel(panelMessage, coinsEarnedForFreeGift));
    }

    // Событие, игрок взял подарок за выполненные задачи
    public void TakingGiftForChallenge()
    {
        panelOpenIndex = 4;
        string panelMessage = "gift for challenge";

        // Даем монеты за награду
        int coinsEarnedForChallenge = 50;
        coins += coinsEarnedForChallenge;
        HighScoreCounter.instance.SetCoinScore(coins);

        // сообщить в аналитику, что игрок взял подарок
        AnalyticsManager.instance.UserTakeGiftForChallenge();

        // Переход к информации
        StartCoroutine(GameplayController.instance.ShowEventPanel(panelMessage, coinsEarnedForChallenge));
    }

    // Удалить скриншот экрана при выходе из игры
    private void OnApplicationQuit()
    {
        if (currentScene.name == sceneGamaplay)
        {
            ShareToSocialPlatforms.instance.DestroyScreenShot();
        }
        Debug.Log("QUIT");
    }

    // Действия при постановке игры на паузу и запуске обратно
    void OnApplicationPause(bool pauseStatus)
    {
        if (currentScene.name != sceneMainMenu)

        if (pauseStatus == true)
        {
            if (GameplayController.instance.gameStarted == true && isDead == false)
            {
                Debug.Log("GameManager. game paused.");
                this.gamePaused = pauseStatus;

                GameplayController.instance.GamePauseShowPausedPanel();
                SpeedCounter.instance.SetTempSpeed();
            }
        }
        else
        {
           if (GameplayController.instance.gameStarted == true && isDead == false)
           {
                Debug.Log("GameManager. game resumed.");
                StartCoroutine(GameplayController.instance.GameResumedCountdownAndHidePausedPanel());
           }
            
        }
    }

    // Функция для проверки устройства
    private void CheckIPhoneOrIPad()
    {
        float height = Screen.height;
        float width = Screen.width;
        float proportion = height / width;

        // iPhone 10 1940 / 1080 = 1.7977
        //iPhone 6+ 1920 / 1080 = 1.7777
        //iPad 1536 / 2048 = 1.333
        if (proportion > 1.6f)
        {
            itIs_Phone = true;
        }
        else
        {
            itIs_Phone = false;
        }
    }
}
