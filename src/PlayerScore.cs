/*
 * Turns the player's trigger contacts into game events. Entering a response platform marks the
 * player grounded and resets FakePlayerMovement's rotation. Entering a challenge object stores it,
 * so that ExecuteCurrentChallenge can later start the matching throw or shot, and a short
 * coroutine keeps reparenting the player onto the left or right platform it last entered. During
 * play, hitting an iceberg or bridge obstacle parents the player to it and slides it back over
 * 0.165 seconds, while a coin contact counts the coin, updates the UI and plays an effect. Exits
 * clear the stored references again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerScore : MonoBehaviour 
{
	public static PlayerScore instance;
	public Transform tempTransform;
	private Vector3 tempVector;
	private float currentTransitionTimeDied;
	private float transitionIncreaserDied;
	private bool fixPlayerPosWhenDied;
	private ObstacleDestroyScript obstacleDestroyScript;
	private SpearToTarget spearToTargetScript;
	private AxeToTarget axeToTargetScript;
	private PuckToNet puckToNetScript;
	private AmerFootballBallToNet amerFootballBallToNetScript;
	private float transitionTimeDied = 0.165f;
	public bool isGrounded = true;
	public GameObject coinParticleSystem;
	public Gradient whiteGray;
    [HideInInspector]
    public Collider currentCollider;
	private GameObject rightOrLeftPlatformGameObject;

    /// <summary>
    /// This zero rotation becomes the fake player's target angle when it lands on a response
    /// platform.
    /// </summary>
    Quaternion turnZero = Quaternion.Euler(0f, 0f, 0f);

    void Awake ()
	{
		instance = this;
	}
        
    void Start ()
	{
		currentCollider = null;
		isGrounded = true;
		fixPlayerPosWhenDied = false;
		currentTransitionTimeDied = 0;
	}
	void Update ()
	{
		// died
		if (fixPlayerPosWhenDied)
		{
			// The time is clamped, so the fraction rises from 0 to 1 over 0.165 seconds and then
			// stays at 1; after 0.1 seconds it is about 0.61.
			currentTransitionTimeDied += Time.deltaTime;
			if (currentTransitionTimeDied >= transitionTimeDied)
				currentTransitionTimeDied = transitionTimeDied;
			transitionIncreaserDied = currentTransitionTimeDied / transitionTimeDied;
			transform.position = Vector3.Slerp (tempVector, tempTransform.position, transitionIncreaserDied);
		}
	}
	/// <summary>
	/// Makes five checks 0.01 seconds apart. Each one reads rightOrLeftPlatformGameObject afresh,
	/// so a platform entered during these 0.05 seconds is also picked up, and an exit in that time
	/// stops the later calls.
	/// </summary>
	IEnumerator CheckIfPlayerStillOnChallengeObject ()
    {
		yield return new WaitForSeconds (0.01f);
		if (rightOrLeftPlatformGameObject != null) 
		{
			FakePlayerMovement.instance.ParentFakePlayerAndPlayerBack (rightOrLeftPlatformGameObject.gameObject);
		}
		yield return new WaitForSeconds (0.01f);
		if (rightOrLeftPlatformGameObject != null) 
		{
			FakePlayerMovement.instance.ParentFakePlayerAndPlayerBack (rightOrLeftPlatformGameObject.gameObject);
		}
		yield return new WaitForSeconds (0.01f);
		if (rightOrLeftPlatformGameObject != null) 
		{
			FakePlayerMovement.instance.ParentFakePlayerAndPlayerBack (rightOrLeftPlatformGameObject.gameObject);
		}
		yield return new WaitForSeconds (0.01f);
		if (rightOrLeftPlatformGameObject != null) 
		{
			FakePlayerMovement.instance.ParentFakePlayerAndPlayerBack (rightOrLeftPlatformGameObject.gameObject);
		}
		yield return new WaitForSeconds (0.01f);
		if (rightOrLeftPlatformGameObject != null) 
		{
			FakePlayerMovement.instance.ParentFakePlayerAndPlayerBack (rightOrLeftPlatformGameObject.gameObject);
		}
    }    
	void OnTriggerEnter (Collider collider)
    {
		// целиком очищаем стринг от (Clone), так как процедура не срабатывает для инстантиированных в рантайме объектов
		collider.name = collider.name.Replace ("(Clone)", string.Empty);

		// изменяет состояние isGrounded=true для того чтобы при clickTap можно было оттолкнуться
		if (collider.tag == "ResponsePlatform")
		{
			// The Animator must sit on the platform itself; the exit handler switches it to
			// "PlatformResponce".
			collider.GetComponent<Animator> ().Play ("PlatformWithPlayer");
			isGrounded = true;

			// While FakePlayerMovement is in its delay, a landing leaves its rotation state alone.
			if (!FakePlayerMovement.instance.itIsDelayNow)
			{
				FakePlayerMovement.instance.targetAngle = turnZero;
				FakePlayerMovement.instance.currentRotationTime = 0;
				FakePlayerMovement.instance.rotationIncreaser = 0;
            }
        }
		//triggerEnter, когда входишь в активный ChallengeObject
		if (collider.tag == "ChallengeObject") 
        {
			// This value stays set until OnTriggerExit clears it, and ExecuteCurrentChallenge
			// reads it.
			currentCollider = collider;
			// при любом ChallengeObject: показывает на UI готовность к проигрыванию спец анимации при completeChallenge, когда fakePlayer выпрямляется и зависает на одной лапе
			PlayerAnimation.instance.PlayAnimationReady ();
			FakePlayerMovement.instance.SetItIsAction ();

			StartCoroutine(CheckIfPlayerStillOnChallengeObject());
		}
		//триггер для поиска объекта платформы, на который pParentPlayer, для дополнительных проверок, что игрок на активном ChallengeObject
		if (collider.CompareTag ("RightPlatform") || collider.CompareTag("LeftPlatform")) 
		{
			// Only the most recently entered platform is kept; entering another one replaces it.
			rightOrLeftPlatformGameObject = collider.gameObject;
		}

		// триггер нужен для расчета столкновений с препятствиями (обстаклами)
		if (!GameManager.instance.isDead && GameplayController.instance.gameStarted)
        {
			if (collider.tag == "ObstacleIceberg" || collider.tag == "ObstacleBridge")
			{
				CameraMovement.instance.CameraShake ();
				// In control-tips mode an obstacle only shakes the camera, and the player is not
				// hurt.
				if (!ControlTipsManager.instance.controlTipsMode)
				{
					obstacleDestroyScript = (ObstacleDestroyScript)collider.GetComponent (typeof(ObstacleDestroyScript));
					obstacleDestroyScript.ObstacleShake ();
					// With both objects parented to the obstacle, the slide target moves along
					// with it.
					transform.parent = collider.transform;
					tempTransform.parent = collider.transform;
					// The slide ends at the player's own x and y, two units before the obstacle's
					// z.
					tempTransform.position = new Vector3 (transform.position.x, transform.position.y, collider.transform.position.z - 2.00f);
					// This is the slide's starting point, which Update interpolates from.
					tempVector = transform.position;
					fixPlayerPosWhenDied = true;
					GameManager.instance.HurtCheckGameStatus ();
					PlayerAnimation.instance.PlayAnimationDied ();
				}
			}
			//триггер нужен для рассчета сбора монет
			else if (collider.name == SpawnManager.instance.object_Coin.name)
			{
				ActivateParticleSystem (collider.gameObject);
				// The coin's first child is hidden at once; ActivateParticleSystem destroys the
				// whole coin 0.25 seconds later.
				collider.gameObject.transform.GetChild (0).gameObject.SetActive (false);
				GameManager.instance.coins++;

				GameplayController.instance.SetCoinScoreAndCheckIfHideOrUnhide (GameManager.instance.coins);

				HighScoreCounter.instance.SetCoinScore (GameManager.instance.coins);

				AudioManager.instance.PlayCoinSound ();
                Debug.Log("PlayerScore. player collide with: " + collider.name);
            }
		}
	}
	/// <summary>
	/// Plays the action animation and sound, then picks the challenge component by comparing
	/// currentCollider's name with SpawnManager's prefab names. A name that matches none of the
	/// four still gets the animation and sound. If no challenge object is being touched, only a
	/// warning is logged.
	/// </summary>
	public void ExecuteCurrentChallenge()
	{
		if (currentCollider != null) 
		{
			PlayerAnimation.instance.PlayAnimationAction ();
			AudioManager.instance.PlayActionSound ();
			//наложение спец анимации при completeChallenge
			if (currentCollider.name == SpawnManager.instance.object_SpearToTarget.name)
			{
				spearToTargetScript = (SpearToTarget)currentCollider.GetComponent (typeof(SpearToTarget));
				spearToTargetScript.ThrowSpear ();
			}
			else if (currentCollider.name == SpawnManager.instance.object_AxeToTarget.name)
			{
				axeToTargetScript = (AxeToTarget)currentCollider.GetComponent (typeof(AxeToTarget));
				axeToTargetScript.ThrowAxe ();
			}
		    else if (currentCollider.name == SpawnManager.instance.object_PuckToNet.name) 
		    {
			    puckToNetScript = (PuckToNet)currentCollider.GetComponent (typeof(PuckToNet));
			    puckToNetScript.ShootPuck ();
		    }
			else if (currentCollider.name == SpawnManager.instance.object_AmerFootballBallToNet.name) 
			{
				amerFootballBallToNetScript = (AmerFootballBallToNet)currentCollider.GetComponent (typeof(AmerFootballBallToNet));
				amerFootballBallToNetScript.HitBall();
			}
			Debug.Log("PlayerScore. executing challenge: " + currentCollider.name);
        }
		else
        {
			Debug.Log("PlayerScore. WARNING! no challenge for execute. currentCollider.");
        }
        
	}

	void OnTriggerExit (Collider collider)
    {
		// чтобы когда выходили с платформы, не оставались falling, а запускалась анимация платформ                    

		if (collider.tag == "ResponsePlatform")
		{
			collider.GetComponent<Animator> ().Play ("PlatformResponce");
			// After death the player keeps isGrounded true when it leaves a response platform.
			if (!GameManager.instance.isDead)
				isGrounded = false;
		}

        if (collider.tag == "ChallengeObject")
        {
            currentCollider = null;
        }
        
		if (collider.CompareTag ("RightPlatform") || collider.CompareTag("LeftPlatform"))
        {
			rightOrLeftPlatformGameObject = null;
        }
	}
	/// <summary>
	/// Unlike an obstacle death, there is no parenting or slide here; the flag on
	/// FakePlayerMovement records this cause of death.
	/// </summary>
	public void PlayerDiedFromScreenBorder ()
    {
		CameraMovement.instance.CameraShake ();
		FakePlayerMovement.instance.playerDiedFromScreen = true;
		GameManager.instance.HurtCheckGameStatus ();
		PlayerAnimation.instance.PlayAnimationDied ();
    }
	public void ChallengeDoneShowProgresPanel()
    {
    }
	/// <summary>
	/// Spawns the coin effect, parents it to the coin at a fixed local offset and plays it. Because
	/// it is a child of the coin, it goes when the coin is destroyed 0.25 seconds later.
	/// </summary>
	public void ActivateParticleSystem (GameObject colliderGameObject)
	{
		GameObject coinParticleSystemClone = Instantiate (coinParticleSystem, transform.position, Quaternion.identity) as GameObject;
		coinParticleSystemClone.transform.parent = colliderGameObject.transform;
		coinParticleSystemClone.transform.localPosition = new Vector3(-1.5f, 2.5f, -1.5f);
		var coinParticleSystemClonePs = coinParticleSystemClone.GetComponentInChildren<ParticleSystem> ();
		coinParticleSystemClonePs.Play ();
		Destroy (colliderGameObject, 0.25f);

	}
}
