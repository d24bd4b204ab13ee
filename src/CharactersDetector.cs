/*
 * Builds the character selection row and reacts to characters entering and leaving this object's
 * trigger. Start instantiates every Shop prefab as a child of charactersScroller along negative x
 * and tints them all dark. It then slides the scroller so the Shop's current character sits at the
 * scroller's start position and starts a rotation coroutine for each character. An entering
 * character is brightened (or tinted as unavailable), scaled up and given a short sideways damping
 * motion. A leaving one is darkened and scaled back down. The Move methods shift the scroller by
 * one spacing step.
 */
using System;
using System.Collections;
using UnityEngine;

public class CharactersDetector : MonoBehaviour
{
    public static CharactersDetector instance;

    public GameObject charactersScroller;

    private Vector3 scaleUp;
    private Vector3 scaleNormal;

    [HideInInspector]
    public float distanceScrollerCharacter;
    [HideInInspector]
    public float distanceBetweenCharacters;

    /// <summary>
    /// Local position captured in Awake; Start offsets from it to bring the current character into
    /// place.
    /// </summary>
    private Vector3 charScrollerStartLocPos;

    /// <summary>
    /// Last object to enter and last to leave the trigger; the scale and damping coroutines animate
    /// whatever these point to while they run.
    /// </summary>
    private GameObject currentCharacterInScroller_Enter;
    private GameObject currentCharacterInScroller_Exit;

    [HideInInspector]
    public float characterOffset;
    /// <summary>
    /// Amplitude of the damping motion. It stays 0 until Set_CharacterOffSet is called, so until
    /// then the damping leaves x unchanged.
    /// </summary>
    private float currentCharacterOffset;

    /// <summary>
    /// True while Play_Damping_Animation runs; OnTriggerEnter starts no new damping or scale-up
    /// while it is set.
    /// </summary>
    [HideInInspector]
    public bool playingDampAnimation;

    private float hue;
    private float hueUnavailableCharacter;

    private float saturationNormal;
    private float valueNormal;

    private float saturationDark;
    private float valueDark;

    void Awake()
    {
        instance = this;

        charScrollerStartLocPos = charactersScroller.transform.localPosition;
        distanceBetweenCharacters = 3.5f;

        currentCharacterOffset = 0;
        characterOffset = 0.75f;

        currentCharacterInScroller_Enter = null;
        currentCharacterInScroller_Exit = null;

        playingDampAnimation = false;

        Debug.Log("CharactersDetector. instance: " + instance.name);
    }

    void Start()
    {
        float characterScaleUp = Shop.instance.characterScaleUp;
        float characterScaleNormal = Shop.instance.characterScaleNormal;

        hue = 0.6111111f;
        hueUnavailableCharacter = 0.16666667f;

         //saturation & value for active characters
        saturationNormal = 0f;
        valueNormal = 1f;

        //saturation & value for characters not in use
        saturationDark = 0f;
        valueDark = 0.3f;

        scaleUp = new Vector3(characterScaleUp, characterScaleUp, characterScaleUp);
        scaleNormal = new Vector3(characterScaleNormal, characterScaleNormal, characterScaleNormal);

        // Named placeholders replace the null references, so OnTriggerEnter can read .name on its
        // first call.
        currentCharacterInScroller_Enter = new GameObject();
        currentCharacterInScroller_Exit = new GameObject();

        currentCharacterInScroller_Enter.name = "emptyEnter";
        currentCharacterInScroller_Exit.name = "emptyExit";

        Shop.instance.CreateListWith_CharactersAllPrefabs();

        int charactersCount = Shop.instance.listCharactersAllPrefabs.Count;

        float charPosX = 0f;

        Vector3 charPos = new Vector3(0f, 0f, 0f);

        // With spacing 3.5, prefabs 0, 1 and 2 land at local x 0, minus 3.5 and minus 7.
        for (int c = 0; c < charactersCount; c++)
        {
            charPos = new Vector3(charPosX, 0, 0);

            GameObject tempChar = Instantiate(Shop.instance.listCharactersAllPrefabs[c],
                this.transform.position, Quaternion.identity) as GameObject;

            tempChar.transform.parent = charactersScroller.transform;
            tempChar.transform.localPosition = charPos;
            tempChar.transform.localRotation = Quaternion.identity;
            tempChar.transform.localScale = scaleNormal;

            // Removing the "(Clone)" suffix lets the name match
            // Shop.instance.currentCharacterForInstantiate.name below.
            tempChar.name = tempChar.name.Replace("(Clone)", String.Empty);

            SetMaterial(tempChar, hue, saturationDark, valueDark);

            charPosX = charPosX - distanceBetweenCharacters;
        }

        // Only logs; it counts against listCharactersAll, while instantiation used
        // listCharactersAllPrefabs.
        if (charactersScroller.transform.childCount == Shop.instance.listCharactersAll.Count)
        {
            Debug.Log("CharactersDetector. characters count match! it's: " + charactersScroller.transform.childCount);
        }
        else
        {
            Debug.Log("CharactersDetector. characters count does't match!");
            Debug.Log("CharactersDetector. characters in shop: " + Shop.instance.listCharactersAll.Count);
            Debug.Log("CharactersDetector. characters in scroller: " + charactersScroller.transform.childCount);
        }

        // Shifts the scroller by minus the matching child's x. A child at minus 7 moves the
        // scroller to start x plus 7, putting that child where the first one starts.
        foreach (Transform child in charactersScroller.transform)
        {
            if (child.gameObject.name == Shop.instance.currentCharacterForInstantiate.name)
            {
                Debug.Log("CharactersDetector. characters in detector: " + child.gameObject.name);
                Debug.Log("CharactersDetector. characters in shop: " + Shop.instance.currentCharacterForInstantiate.name);

                float selectedCharPosX = child.localPosition.x;
                Debug.Log("CharactersDetector. characters position x: " + selectedCharPosX);
                charactersScroller.transform.localPosition = new Vector3(charScrollerStartLocPos.x - selectedCharPosX,
                    charScrollerStartLocPos.y, charScrollerStartLocPos.z);
            }
        }

        CharacterRotate();
    }

    public void CharacterRotate()
    {
        // One Shop coroutine per child, all running on this component, so they stop if this
        // GameObject is deactivated or destroyed.
        foreach (Transform child in charactersScroller.transform)
        {
            StartCoroutine(Shop.instance.CoroutineCharacterRotate(child));
        }
    }

    private void SetMaterial(GameObject currentObject, float currentHue, float currentSaturation, float currentValue)
    {
        // Renderer.material gives each renderer its own material instance, so tinting one
        // character leaves the shared asset unchanged.
        Component[] renderers = currentObject.GetComponentsInChildren(typeof(Renderer));

        foreach (Renderer childRenderer in renderers)
        {
            // to preserve transparency efects
            var color = childRenderer.material.color;
            float alpha = color.a;

            // With saturation 0, HSVToRGB returns gray at the given value whatever the hue: normal
            // gives white, dark gives 0.3 gray.
            Color smallObjectColor = Color.HSVToRGB(currentHue, currentSaturation, currentValue);
            smallObjectColor.a = alpha;

            childRenderer.material.color = smallObjectColor;
        }
    }

    void OnTriggerEnter(Collider characterEnter)
    {
        Debug.Log(Shop.instance.characterSystemName);
        // change size and direction
        if (characterEnter.gameObject.name == currentCharacterInScroller_Enter.gameObject.name)
        {
            Debug.Log("CharactersDetector. same character.");
        }
        else
        {
            // Re-entry of an object with the same name is ignored. A new object becomes the
            // target, and both coroutines start only when no damping is running.
            currentCharacterInScroller_Enter = characterEnter.gameObject;

            if (playingDampAnimation == false)
            {
                StartCoroutine(Play_Damping_Animation());
                StartCoroutine(Play_ScaleUp_Animation());
            }
        }

        // Availability is read from Shop's current characterSystemName, not from the entering
        // object's name, so the tint follows Shop's selection when the trigger fires.
        if (Shop.instance.listCharactersUnavailable.Contains(Shop.instance.characterSystemName))
        {
            SetMaterial(characterEnter.gameObject, hueUnavailableCharacter, saturationDark, valueDark);
            Shop.instance.PlayNoAnimations(characterEnter.gameObject);
        }
        else
        {
            SetMaterial(characterEnter.gameObject, hue, saturationNormal, valueNormal);
            Shop.instance.PlayIdleAnimations(characterEnter.gameObject);
        }
    }

    private void OnTriggerExit(Collider characterExit)
    {
        // On exit, idle animations stop, the leaving character is set to no animation, scaled down
        // and darkened.
        Shop.instance.StopIdleAnimations();

        Shop.instance.PlayNoAnimations(characterExit.gameObject);

        currentCharacterInScroller_Exit = characterExit.gameObject;
        StartCoroutine(Play_ScaleDown_Animation());

        SetMaterial(characterExit.gameObject, hue, saturationDark, valueDark);
    }

    #region MOVE SCROLLER EDITOR
    public void MoveCharacterScrollerRight()
    {
        // Moves right by one spacing step, so the character one step further along negative x
        // takes the previous one's place.
        float charPosX = charactersScroller.transform.localPosition.x + distanceBetweenCharacters;
        charactersScroller.transform.localPosition = new Vector3(charPosX, charactersScroller.transform.localPosition.y,
            charactersScroller.transform.localPosition.z);
    }

    public void MoveCharacterScrollerLeft()
    {
        float charPosX = charactersScroller.transform.localPosition.x - distanceBetweenCharacters;
        charactersScroller.transform.localPosition = new Vector3(charPosX, charactersScroller.transform.localPosition.y,
            charactersScroller.transform.localPosition.z);
    }
    #endregion

    #region WORK WITH ANIMATIONS
    public void Set_CharacterOffSet(float characterOffSetIn)
    {
        currentCharacterOffset = characterOffSetIn;
    }

    // Coroutine for playing the character damping animation
    public IEnumerator Play_Damping_Animation()
    {
        // Speed 5 gives a run of 1/5 = 0.2 s. The x offset sin(5πt) times the amplitude rises from
        // 0 to its peak at t = 0.1 s and returns to 0 at 0.2 s.
        float speed = 5.0f;
        float time = 0.0f;
        float nominalPositionX = currentCharacterInScroller_Enter.transform.localPosition.x;

        float maxAngle = 10.0f;
        float playingTime = 1f / speed;

        playingDampAnimation = true;

        while (playingTime >= 0f)
        {
            time = time + Time.deltaTime;
            playingTime -= Time.deltaTime;

            float tempPosX = Mathf.Sin(speed * time * Mathf.PI) * currentCharacterOffset;
            currentCharacterInScroller_Enter.transform.localPosition = new Vector3(nominalPositionX + tempPosX, currentCharacterInScroller_Enter.transform.localPosition.y, currentCharacterInScroller_Enter.transform.localPosition.z);

            float tempRotationZ = Mathf.Pow(maxAngle, (-time + 1) * Mathf.Sin(2 * Mathf.PI * time * speed));

            yield return null;
        }

        // Clears the flag and snaps x back to its starting value, removing any offset left from
        // the last frame.
        playingDampAnimation = false;
        currentCharacterInScroller_Enter.transform.localPosition = new Vector3(nominalPositionX,
            currentCharacterInScroller_Enter.transform.localPosition.y, currentCharacterInScroller_Enter.transform.localPosition.z);
    }

    IEnumerator Play_ScaleUp_Animation()
    {
        float currentTime = 0f;
        float time = 0.2f;

        while (currentTime <= time)
        {
            currentTime += Time.deltaTime;
            // On the last frame the ratio can pass 1; Vector3.Lerp clamps it, and the assignment
            // after the loop sets the exact end scale.
            float animationIncreaser = currentTime / time;
            currentCharacterInScroller_Enter.transform.localScale = Vector3.Lerp(scaleNormal, scaleUp, animationIncreaser);
            yield return null;
        }

        currentCharacterInScroller_Enter.transform.localScale = scaleUp;
    }

    IEnumerator Play_ScaleDown_Animation()
    {
        float currentTime = 0f;
        float time = 0.2f;

        while (currentTime <= time)
        {
            currentTime += Time.deltaTime;
            float animationIncreaser = currentTime / time;
            // Vector3.Slerp also clamps the ratio; it interpolates direction and length, so the
            // path differs slightly from the linear scale-up.
            currentCharacterInScroller_Exit.transform.localScale = Vector3.Slerp(scaleUp, scaleNormal, animationIncreaser);

            yield return null;
        }

        currentCharacterInScroller_Exit.transform.localScale = scaleNormal;
    }
    #endregion
}
