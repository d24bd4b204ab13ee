using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    private bool playBGSound;

    [Header("Audio Sources")]
    public AudioSource audioBGSource;       // аудио сорс для бек граунд ХАЙ саунда.
    public AudioSource audioSource;         // аудио сорс для всех саунд эффектов.
    public AudioSource audioSourceFootSteps;// аудио сорс для звуков бега.

    [Header("Clips")]
    public AudioClip buttonPressed;                 // нажатие кнопок.
    public AudioClip hitIceberg;                    // уничтожение Айсберга (Викинги).
    public AudioClip hitMetall;                     // аудио удара по металлу.
    public AudioClip timeGreaterBestTime;           // Новый рекорд по времени.
    public AudioClip cashRegister;                  // звук монетки.
    public AudioClip reachClip;
    public AudioClip[] footsteps;                   // шаги.
    public AudioClip[] icebergDestruction;          // уничтожение Айсберга (все).

    public AudioClip coinClip;                      // монета упала на стол или монетка получена.
    public AudioClip coinFail;                      // получение монетки не удалось.
    public AudioClip openGiftBoxClip;               // звук открытия клеты с подарком.
    public AudioClip[] shield;                      // щит открыт и закрыт.
    public AudioClip[] breackingGoing;              // поломка (пошла).
    public AudioClip[] breackingFinish;             // поломка завершена.
    public AudioClip[] noWay;                       // клип для звука "Никаких соблазнов!".

    public AudioClip[] weaponSwingClips;            // игрок бросает копье \ топор (для свапа оружия Викинги).

    [Header("Vikings Ocean Location")]
    public List<AudioClip> list_vikingLocationBGClips = new List<AudioClip>();      // список мелодий звучащих в дополнительном окне Викингов.
    public AudioClip[] hitWood;                     // копье попало в мишень.
    [Header("Ice Rink Location")]
    public List<AudioClip> list_iceRinkLocationBGClips = new List<AudioClip>();     // список мелодий звучащих в дополнительном окне Ледяной арены.
    public AudioClip[] shootPuckClips;              // шайба в сетке ворот.
    public AudioClip[] shootPuckNoGoalClips;        // шайба не в сетке ворот.
    public AudioClip[] footstepsIceSkateClips;      // скольжение на льду.
    public AudioClip[] airClips;                    // копье \ шайба летит мимо воротT.
    public AudioClip[] goalHockeyClips;             // гоол хоккей.
    [Header("American Football Location")]
    public AudioClip[] footstepsGrassClips;         // шаги по траве.
    public AudioClip[] kickBallClips;               // удар ногой по мячу.
    public AudioClip[] goalAmericanFootballClips;   // Аплодисменты и угары в трибунах.
    public AudioClip[] missedNetClips;              // сетка ударилась. гол не засчитан.

    [Header("...Location")]
    private string _locationSystemName;

    //переменные для таймера для перетекания BG звуков.
    [HideInInspector]
    public float volumeBGSoundMin;
    [HideInInspector]
    public float volumeBGSoundMax;

    private List<AudioClip> currentlist_BGClips = new List<AudioClip>();   // текущий список для BG музыки.

    //.................................................... AWAKE...START ВЫЗЫВАЕМЫЕ ФУНКЦИИ .........................................................................................

    // триггер срабатывает при загрузке объекта.
    void Awake()
    {
        // создаем синглтон.
        instance = this;
    }

    // триггер срабатывает при старте объекта.
    void Start()
    {
        // присваиваем значения.
        volumeBGSoundMin = 0.05f;
        volumeBGSoundMax = 0.3f;

        // разрешаем проигрывать BG саунд.
        playBGSound = true;

        // определяем, какие мелодии будут крутиться в BG.
        SetListWithBGClipsBasedOnLocation();

        if (currentlist_BGClips.Count != 0)
        {
            if (playBGSound == true)
            {
                // запускаем корутину для проигрывания музыки в фоне.
                StartCoroutine(CoroutinePlayBGMusic());

                // запускаем корутину для определения уровня громкости фона.
                StartCoroutine(TurnBGSoundVolume(10f, volumeBGSoundMax));
            }
        }
    }

    //..................................................... МЕТОДЫ УСТАНОВКИ BG ЗВУКА ПО ЛОКАЦИЯМ СЦЕН...VIKINGS_OCEAN...ICE_ARENA обёртка для (AudioManager) ................................

    // определяем, какие мелодии будут крутиться в BG.
    private void SetListWithBGClipsBasedOnLocation()
    {
        _locationSystemName = Shop.instance.locationSystemName;

        // Локация Vikings - океан.
        if (_locationSystemName == HighScoreCounter.instance.LOCATION_vikingsOcean)
        {
            // добавляем клипы из текущего листа локации.
            for (int i = 0; i < list_vikingLocationBGClips.Count; i++)
            {
                // в список звучащих добавляем все клипы.
                currentlist_BGClips.Add(list_vikingLocationBGClips[i]);
            }
        }
        // Локация Vikings - тёмный океан.
        else if (_locationSystemName == HighScoreCounter.instance.LOCATION_vikingsOceanDark)
        {
            // добавляем клипы из текущего листа локации.
            for (int i = 0; i < list_vikingLocationBGClips.Count; i++)
            {
                // в список звучащих добавляем все клипы.
                currentlist_BGClips.Add(list_vikingLocationBGClips[i]);
            }
        }
        // Локация ice rink - хоккейная арена.
        else if (_locationSystemName == HighScoreCounter.instance.LOCATION_iceRinkHockey)
        {
            // добавляем клипы из текущего листа локации.
            for (int i = 0; i < list_iceRinkLocationBGClips.Count; i++)
            {
                // в список звучащих добавляем все клипы.
                currentlist_BGClips.Add(list_iceRinkLocationBGClips[i]);
            }
        }
        // Локация American Football - американский футбол.
        else if (_locationSystemName == HighScoreCounter.instance.LOCATION_americanFootballField)
        {
            // добавляем клипы из текущего листа локации.
            for (int i = 0; i < list_iceRinkLocationBGClips.Count; i++)
            {
                // в список звучащих добавляем все клипы.
                currentlist_BGClips.Add(list_iceRinkLocationBGClips[i]);
            }
        }
        // неопознанная локация.
        else
        {
            // если что то пошло не так - выходим.
            currentlist_BGClips.Clear();
        }
    }

    //.............................................. МЕТОДЫ СЕССИИ BG МЕЛОДИИ.............................................................................................................

    // (КОРУТИНА) проигрывания случайны BG саунды.
    private IEnumerator CoroutinePlayBGMusic()
    {
        // присваиваем стартовое значение.
        audioBGSource.volume = volumeBGSoundMin;

        // выбираем случайный звук с листа.
        AudioClip currentBG_clip = currentlist_BGClips[Random.Range(0, currentlist_BGClips.Count)];

        //определяем время стартового клипа(трека) в пределах его длины.
        float currentClipStartTime = Random.Range(0f, currentBG_clip.length);

        while (true)
        {
            // присваиваем клип аудио источникам(источнику).
            audioBGSource.clip = currentBG_clip;

            // запускаем текущий клип с рандомного сэмпла.
            audioBGSource.time = currentClipStartTime;

            // проигрываем.
            audioBGSource.Play();

            // удаляем текущий клип с листа BGSounds и список обновляем, если список опустошается.
            Delete_CurrentBGSound_FromList_AndCreateNewList_IfEmpty(currentBG_clip);

            // запускаем таймер на длину трека.
            float waitTime = currentBG_clip.length - currentClipStartTime;
            yield return new WaitForSeconds(waitTime);

            // получаем новый, случайный клип.
            currentBG_clip = currentlist_BGClips[Random.Range(0, currentlist_BGClips.Count)];
            // присваиваем новое значение переменной.
            currentClipStartTime = 0f;
            // определяем длину клипов.
            waitTime = currentBG_clip.length - currentClipStartTime;

            // присваиваем источнику звука.
            audioBGSource.clip = currentBG_clip;

            // запускаем текущий клип с рандомного сэмпла.
            audioBGSource.time = currentClipStartTime;

            // проигрываем.
            audioBGSource.Play();

            // удаляем текущий клип с листа BGSounds и список обновляем, если список опустошается.
            Delete_CurrentBGSound_FromList_AndCreateNewList_IfEmpty(currentBG_clip);

            // запускаем таймер на длину следующего трека.
            yield return new WaitForSeconds(waitTime);

            // получаем новый, случайный клип.
            currentBG_clip = currentlist_BGClips[Random.Range(0, currentlist_BGClips.Count)];

            yield return null;
        }
    }

    // корутина для определения уровня громкости фона.
    public IEnumerator TurnBGSoundVolume(float duration, float targetVolume)
    {
        float currentTime = 0; // текущее время.
        float currentVolume = audioBGSource.volume; // получаем уровень громкости.

        while (currentTime < duration)
        {
            currentTime += Time.deltaTime;
            float volumeIncreaser = currentTime / duration; // устанавливаем долю в которую входит текущее время.
            audioBGSource.volume = Mathf.Lerp(currentVolume, targetVolume, volumeIncreaser);
            yield return null;
        }
    }

    // удаляем текущую мелодию с листа currentBGSounds и список, если список опустошается создадим новый используя существующие клипы.
    private void Delete_CurrentBGSound_FromList_AndCreateNewList_IfEmpty(AudioClip currentBG_clip)
    {
        // убираем взятую музыку с листа BGSounds.
        currentlist_BGClips.Remove(currentBG_clip);

        // если после удаления список опустел.
        if (currentlist_BGClips.Count == 0)
        {
            // создаем заново пул BG мелодий.
            SetListWithBGClipsBasedOnLocation();

            // удаляем только что воспроизведённую мелодию, если она в пуле не одна.
            if (currentlist_BGClips.Count > 1)
                currentlist_BGClips.Remove(currentBG_clip);
        }
    }

    //................................................МЕТОДЫ XXXX AIR-REJECT XXXX ............................................................................

    // метод для звука брошеного копья или шайбы  (в звуках самого копья нет Air) (мимо цели).
    public void PlayAirSound()
    {
        audioSource.volume = 1f;

        AudioClip playAirSound = airClips[Random.Range(0, airClips.Length)];

        audioSource.PlayOneShot(playAirSound);
    }

    //...............................................МЕТОДЫ ACTION-SWING-THROW-KICK-IMPACT............................. ..................................

    // метод для звука броска\удара броска копья \ кида топора \ удара по шайбе или футбольному мячу.
    public void PlayActionSound()
    {
        string currentChallenge = ChallengesManager.instance.currentChallengeSystemName;

        AudioClip actionClip = null;

        // броски.
        if (currentChallenge == ChallengesManager.instance.CHALL_SpearToTarget)
        {
            actionClip = weaponSwingClips[Random.Range(0, weaponSwingClips.Length)];
        }
        else if (currentChallenge == ChallengesManager.instance.CHALL_AxeToTarget)
        {
            actionClip = weaponSwingClips[Random.Range(0, weaponSwingClips.Length)];
        }
        // удары.
        else if (currentChallenge == ChallengesManager.instance.CHALL_PuckToNet)
        {
            actionClip = shootPuckClips[Random.Range(0, shootPuckClips.Length)];
        }
        else if (currentChallenge == ChallengesManager.instance.CHALL_AmerFootballBallToNet)
        {
            actionClip = kickBallClips[Random.Range(0, kickBallClips.Length)];
        }
        else
        {
            Debug.Log("AudioManager. WARNING! no clip was found for challenge: " + (currentChallenge));
        }

        if (actionClip != null)
        {
            audioSource.volume = 1f;

            audioSource.PlayOneShot(actionClip);
        }
    }

    //...............................................МЕТОДЫ XXXX РУТИНИ АТАКИ РАЗЛИЧНЫХ ПЕРСОНАЖЕЙ...XXXXXXX.................................................

    // метод для звука броска\удара broke снаряда. (Мимо ворот в хоккее);
    public void PlayShootPuckNoGoalSound()
    {
        audioSource.volume = 1f;

        AudioClip playShotNoGoalSound = shootPuckNoGoalClips[Random.Range(0, shootPuckNoGoalClips.Length)];

        audioSource.PlayOneShot(playShotNoGoalSound);
    }

    // метод для звука удара снаряда по дереву (попадание в мишень);
    public void PlayHitWoodSound()
    {
        audioSource.volume = 1f;

        AudioClip playHitWoodSound = hitWood[Random.Range(0, hitWood.Length)];

        audioSource.PlayOneShot(playHitWoodSound);
    }

    // HOCKEY GOAL хоккейный гол.
    public void PlayGoalHockeySound()
    {
        audioSource.volume = 0.6f;

        AudioClip playGoalSound = goalHockeyClips[Random.Range(0, goalHockeyClips.Length)];

        audioSource.PlayOneShot(playGoalSound);
    }

    // AMERICAN FOOTBALL GOAL американский футбол гол.
    public void PlayGoalAmericanFootballSound()
    {
        audioSource.volume = 0.7f;

        AudioClip playGoalSound = goalAmericanFootballClips[Random.Range(0, goalAmericanFootballClips.Length)];

        audioSource.PlayOneShot(playGoalSound);
    }

    // AMERICAN FOOTBALL MISSED NET удар по сетке ворот снаружи.    
    // корутина для задержки между ударом и издаванием клипа.
    public IEnumerator PlayMissedNetSound(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        audioSource.volume = 0.6f;

        AudioClip playMissedNetSound = missedNetClips[Random.Range(0, missedNetClips.Length)];

        audioSource.PlayOneShot(playMissedNetSound);

        yield return null;
    }

    // создаём синглтон.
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

    //.............................................. МЕТОДЫ XXXXXX РАЗНЫЕ ЗВУКИ XXXXXX ...........................................................................................

    // метод для вызова clip button pressed.
    public void ButtonPressed()
    {
        audioSource.volume = 1f;
        audioSource.PlayOneShot(buttonPressed);
    }

    // метод для вызова звука удара об металлическую стену.
    public void PlayPlayerHitScreenBorderSound()
    {
        audioSource.volume = 1f;
        audioSource.PlayOneShot(hitMetall);
    }

    // метод для вызова звука достижения игроком ледяного айсберга.
    public void PlayReachedSound()
    {
        audioSource.volume = 1f;
        audioSource.PlayOneShot(reachClip);
    }

    // метод для воспроизведения звука шагов текущего персонажа.
    public void PlayFootstepSound()
    {
        float setVolume = 0.5f;

        string currentChar = Shop.instance.characterSystemName;
        AudioClip footstepSoundClip = null;

        // Викинг мальчик или девочка.
        if (currentChar == HighScoreCounter.instance.CHAR_VikingBoy)
        {
            setVolume = 0.4f;
            footstepSoundClip = footsteps[Random.Range(0, footsteps.Length)];
        }
        else if (currentChar == HighScoreCounter.instance.CHAR_VikingGirl)
        {
            setVolume = 0.4f;
            footstepSoundClip = footsteps[Random.Range(0, footsteps.Length)];
        }
        // Хоккей игрок или судья.
        else if (currentChar == HighScoreCounter.instance.CHAR_HockeyPlayer)
        {
            setVolume = 0.4f;
            footstepSoundClip = footstepsIceSkateClips[Random.Range(0, footstepsIceSkateClips.Length)];
        }
        else if (currentChar == HighScoreCounter.instance.CHAR_HockeyReferee)
        {
            setVolume = 0.4f;
            footstepSoundClip = footstepsIceSkateClips[Random.Range(0, footstepsIceSkateClips.Length)];
        }
        // Американский футбол игрок.
        else if (currentChar == HighScoreCounter.instance.CHAR_AmericanFootbalPlayer)
        {
            setVolume = 0.25f;
            footstepSoundClip = footstepsGrassClips[Random.Range(0, footstepsGrassClips.Length)];
        }
        else
        {
            Debug.Log("AudioManager. WARNING! no footstep clip was found for challenge: " + (currentChar));
        }

        if (footstepSoundClip != null)
        {
            audioSourceFootSteps.volume = setVolume;
            audioSourceFootSteps.PlayOneShot(footstepSoundClip);
        }
    }

    //.................................................ПРОГРАВАНИЕ ЗВУКОВ МЕХАНИКИ МОНЕТ..........ДОНАТА И ПОКУПКА АПГРЕЙДОВ, ПОКУПКА ПЕРСОНАЖЕЙ .................................................................................

    // звук для монетки падающей на стол или прибавки монеток (новое значение монет, donate)и подарка внутри (игрок получил монетки или соиски).
    public void PlayCoinSound()
    {
        audioSource.volume = 1f;
        audioSource.PlayOneShot(coinClip);
    }

    // корутина для звука получения монетки не удалось (no donate).
    public IEnumerator PlayFailSound()
    {
        yield return new WaitForSeconds(0.5f);

        audioSource.volume = 1f;
        audioSource.PlayOneShot(coinFail);

        yield return null;
    }

    // метод для регуляции продолжительности проигрывания аудио клипа получения подарка в корутине.
    public void PlayOpenGiftBoxSound(float duration)
    {
        StartCoroutine(CoroutinePlayOpenGiftBoxSound(duration));
    }
    // корутина для плавного нарастания громкости звука, после чего клип перезапускается с 2.5 секунды.
    private IEnumerator CoroutinePlayOpenGiftBoxSound(float duration)
    {
        float currentTime = 0f;
        float startVolume = 0f;
        float endVolume = 1f;
        audioSource.volume = startVolume;

        audioSource.clip = openGiftBoxClip;
        audioSource.time = 0f;
        audioSource.Play();

        while (currentTime < duration)
        {
            currentTime += Time.deltaTime;
            float increaser = currentTime / duration;
            audioSource.volume = Mathf.Lerp(startVolume, endVolume, increaser);
            yield return null;
        }
        audioSource.Stop();
        audioSource.time = 2.5f;
        audioSource.Play();
    }

    // проигрывание Никаких соблазнов.
    public void PlayNoWaySound()
    {
        audioSource.volume = 0.65f;

        AudioClip playNoWaySound = noWay[Random.Range(0, noWay.Length)];

        audioSource.PlayOneShot(playNoWaySound);
    }

    //....................................................ОПЦИИ ГРОМКОСТИ............................................................................................

    // метод для изменения значения громкости звуков на включённый.
    public void TurnSoundsOn()
    {
        AudioListener.volume = 1f;
    }

    // метод для изменения значения громкости звуков на выключенный.
    public void TurnSoundsOff()
    {
        AudioListener.volume = 0f;
    }
}
