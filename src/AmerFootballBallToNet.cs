/*
 * Runs one American-football kick challenge. Start picks a random ball lane and marker speed, then
 * Update animates the ball, a side-to-side marker and an optional tutorial cone until HitBall is
 * called. A coroutine then flies the ball and reports the result. The marker's x at the moment of
 * the hit decides goal or miss. In tutorial mode (controlTipsMode) the cone guides the player and
 * the hit advances the tutorial instead of scoring. The shared playerHitBall flag freezes the idle
 * animation and makes HitBall act only once.
 */
using System.Collections;
using UnityEngine;

public class AmerFootballBallToNet : MonoBehaviour {

    public Transform ball;
    public Transform net;
    public Transform cone;
    public Transform marker;

    private Vector3 ballStartPosition;

    private float tempRotationY, tempPosY, tempScale;

    private bool playerHitBall;

    /// <summary>
    /// Two lane x positions for the ball; Start picks one at random.
    /// </summary>
    private float[] arrayPositionX;
    private BoxCollider boxCollider;



    /// <summary>
    /// Signed angular speeds for the marker; the sign sets which way it first swings.
    /// </summary>
    private float[] arrayMarkerSpeed;
    private float markerSpeed;



    void Start () {

        playerHitBall = false;

        arrayPositionX = new float[2];
        arrayPositionX [0] = -2.5f;
        arrayPositionX [1] = 1.5f;

        arrayMarkerSpeed = new float[8];
        arrayMarkerSpeed [0] = -4f;
        arrayMarkerSpeed [1] = 4f;
        arrayMarkerSpeed [2] = -5f;
        arrayMarkerSpeed [3] = 5f;
        arrayMarkerSpeed [4] = -6f;
        arrayMarkerSpeed [5] = 6f;
        arrayMarkerSpeed [6] = -7f;
        arrayMarkerSpeed [7] = 7f;

        // Random.Range with int bounds excludes the upper one, so any of the 8 entries can be
        // picked, e.g. index 5 gives 6.
        markerSpeed = arrayMarkerSpeed [Random.Range (0, arrayMarkerSpeed.Length)];


        ballStartPosition = new Vector3 (arrayPositionX[Random.Range(0, arrayPositionX.Length)], 0, -13.5f);

        ball.localPosition = ballStartPosition;
        // The cone sits over the ball's start x and z but keeps its own height.
        cone.localPosition = new Vector3 (ballStartPosition.x, cone.localPosition.y, ballStartPosition.z);


        // set collider of base.

        boxCollider = GetComponent<BoxCollider> ();

        // Puts a 2-unit trigger cube at the ball's start x and z, one unit up, which is what
        // OnTriggerEnter and OnTriggerExit react to.
        boxCollider.center = new Vector3 (ballStartPosition.x, 1f, ballStartPosition.z);
        boxCollider.size = new Vector3 (2f, 2f, 2f);


        if (ControlTipsManager.instance.controlTipsMode) 
            cone.gameObject.SetActive (true);
        else 
            cone.gameObject.SetActive (false);

    }


    void Update () {

        if (!playerHitBall) {

            // BALL


            // position y

            float durationY = 2.0f;
            float magnitudeY = 0.5f;
            float offsetY = 1.5f;
            // Bob height stays between 1.0 and 2.0 (1.5 ± 0.5).
            tempPosY = Mathf.Sin(Time.time * durationY) * magnitudeY + offsetY;

            // rotation y

            float durationRotationY = 2.0f;
            float magnitudeRotationY = 100f;
            float offsetRotationY = 0f;
            // Yaw swings between -100 and 100 degrees.
            tempRotationY = Mathf.Cos(Time.time * durationRotationY) * magnitudeRotationY + offsetRotationY;

            ball.localRotation = Quaternion.Euler(0, tempRotationY, 0);


            // scale

            float durationScale = 10.0f;
            float magnitudeScale = 0.4f;
            float offsetScale = 1.4f;
            // Scale pulses between 1.0 and 1.8, five times faster than the bob.
            tempScale  = Mathf.Sin(Time.time * durationScale) * magnitudeScale + offsetScale;

            ball.localScale = new Vector3 (tempScale, tempScale, tempScale);


            // MARKER

            float magnitude = 4f;
            // Marker x swings within -4..4; markerSpeed sets the frequency, and its sign sets the
            // direction.
            float x = Mathf.Sin(Time.time * markerSpeed) * magnitude;

            marker.localPosition = new Vector3 (x, marker.localPosition.y, marker.localPosition.z);


            // CONE

            if (ControlTipsManager.instance.controlTipsMode) {

                float coneDurationPositionY = 6f;
                float coneMagnitudePositionY = 0.5f;
                float coneOffsetPositionY = 3.5f;
                // The cone bobs between 3.0 and 4.0, scales between 1.1 and 1.9 and twists ±45
                // degrees.
                float coneTempPositionY = Mathf.Sin (Time.time * coneDurationPositionY) * coneMagnitudePositionY + coneOffsetPositionY;


                float coneDurationScale = 6f;
                float coneMagnitudeScale = 0.4f;
                float coneOffsetScale = 1.5f;
                float coneTempScale = Mathf.Sin (Time.time * coneDurationScale) * coneMagnitudeScale + coneOffsetScale;

                float coneDurationAngle = -3f;
                float coneMagnitudeAngle = 45f;
                float coneTempAngle = Mathf.Cos (Time.time * coneDurationAngle) * coneMagnitudeAngle;


                cone.localPosition = new Vector3 (cone.localPosition.x, coneTempPositionY, cone.localPosition.z);
                cone.localRotation = Quaternion.Euler (0, coneTempAngle, 0);
                cone.localScale = new Vector3 (coneTempScale , coneTempScale, coneTempScale);
            }
        }
    }


    void OnTriggerEnter (Collider collider) {

        // Hides the cone while the player stands in the trigger and shows it again on exit; after
        // HitBall destroys the cone, Unity's null check makes both handlers do nothing.
        if (collider.tag == "Player")
            if (ControlTipsManager.instance.controlTipsMode)
                if (cone != null)
                    cone.gameObject.SetActive (false);

    }


    void OnTriggerExit (Collider collider) {

        if (collider.tag == "Player")
            if (ControlTipsManager.instance.controlTipsMode)
                if (cone != null)
                    cone.gameObject.SetActive (true);

    }


    public void HitBall () {

        if (!playerHitBall) {

            // Set first so repeated calls do nothing and Update stops animating the ball, marker
            // and cone.
            playerHitBall = true;

            Destroy (cone.gameObject);

            // Shrinks the trigger to a half-unit box at the local origin.
            boxCollider.center = new Vector3 (0f, 0f, 0f);
            boxCollider.size = new Vector3 (0.5f, 0.5f, 0.5f);


            float markerCurrentPosition = marker.localPosition.x;
            int itIsGoal;

            // The goal window is the open interval (-1.9, 1.9): x = -1.2 is a goal, while x = 1.9
            // or 3.0 is a miss.
            if (markerCurrentPosition < 1.9f && markerCurrentPosition > -1.9f)
                itIsGoal = 1;
            else
                itIsGoal = 0;

            // The marker position is passed as a value taken at the moment of the hit.
            StartCoroutine (CoroutineHitBall (itIsGoal, marker.localPosition));
        }
    }


    IEnumerator CoroutineHitBall (int itIsGoal, Vector3 markerLocalPos) {

        // Short pause before the flight; the ball's scale is then reset from its pulsing value.
        yield return new WaitForSeconds (0.06f);

        ball.localScale = new Vector3 (1, 1, 1);



        // ball position animation
        float transitionTime = 0.5f;
        float currentTransitionTime = 0f;
        float transitionIncreaser = 0f;

        Vector3 ballEndPosition;

        if (itIsGoal == 1) {

            marker.gameObject.SetActive (false);

            // The end point lies past the marker along the ball-to-marker line: a goal overshoots
            // by 0.75 of that offset and rises 1–5 units, e.g. ball x 1.5 and marker x 0 give end
            // x = 0 + (0 − 1.5) × 0.75 = −1.125.
            Vector3 positionDifference = markerLocalPos - ball.localPosition;
            positionDifference *= 0.75f;
            ballEndPosition = markerLocalPos + positionDifference;

            ballEndPosition = new Vector3 (ballEndPosition.x, ballEndPosition.y + Random.Range (1f, 5f), ballEndPosition.z);


        } else {

            // A miss overshoots by only half the offset, and its height is replaced outright by a
            // random 1–15.
            Vector3 positionDifference = markerLocalPos - ball.localPosition;
            positionDifference *= 0.5f;
            ballEndPosition = markerLocalPos + positionDifference;

            ballEndPosition = new Vector3 (ballEndPosition.x, Random.Range(1f, 15f), ballEndPosition.z);
        }


        // Points the ball at the marker; the child mesh then spins about its own x axis during
        // flight.
        ball.transform.LookAt(marker.transform);


        // ball rotation and position
        while (currentTransitionTime <= transitionTime)
        {
            // Time-based over 0.5 s; the last pass pushes t just above 1, which Vector3.Lerp
            // clamps, so the ball lands exactly on ballEndPosition.
            currentTransitionTime += Time.deltaTime;
            transitionIncreaser = currentTransitionTime / transitionTime;

            // The spin is a fixed amount per frame, so its speed follows the frame rate.
            ball.GetChild(0).transform.Rotate (Vector3.right * -30f);
            ball.localPosition = Vector3.Lerp (ballStartPosition, ballEndPosition, transitionIncreaser);

            yield return null;
        }


        // audio feedback
        if (itIsGoal == 1) {

            AudioManager.instance.PlayGoalAmericanFootballSound ();

            Debug.Log ("AmerFootballBallToNet. player hit ball. goal.");

        } else {

            StartCoroutine (AudioManager.instance.PlayMissedNetSound (0f));

            Debug.Log ("AmerFootballBallToNet. player hit ball. miss.");
        }


        // update score
        if (!ControlTipsManager.instance.controlTipsMode) {

            // Outside the tutorial the 0 or 1 result is stored and the score display refreshed; in
            // tutorial mode the hit only advances the tips.
            HighScoreCounter.instance.Set_ChallengeScore (itIsGoal);
            GameplayController.instance.SetChallengeScore ();

        } else { // ControlTipsManager

            ControlTipsManager.instance.TappedBottomPanel ();

            Debug.Log ("AmerFootballBallToNet. player hit ball. tutorial.");
        }


        // The ball is hidden, but this component stays alive; playerHitBall keeps later HitBall
        // calls inert.
        ball.gameObject.SetActive (false);

    }


}
