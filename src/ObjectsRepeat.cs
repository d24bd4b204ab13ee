/*
 * Wraps scenery pieces into an endless loop. Start picks a threshold and a loop length from the
 * object's name and LocationManager's shared counts. Whenever the piece has scrolled back past the
 * threshold on Z, Update moves it forward by the whole loop length.
 */
using System;
using UnityEngine;

public class ObjectsRepeat : MonoBehaviour
{
    float minDistance, maxDistance;
    

    // Start is called before the first frame update
    void Start()
    {
        float platformLenght = 0;
        int platfromCount = 0;
        // The first name match wins, so a name containing two markers follows the earlier branch.
        if (this.gameObject.name.Contains("_iceHockeyRink"))
        {
            minDistance = -20; 
            platformLenght = LocationManager.instance.iceRinkLenght;
            platfromCount = LocationManager.instance.iceRinksCount;
        }
        else if (this.gameObject.name.Contains("_americanFootballField"))
        {
            minDistance = -70;
            platformLenght = LocationManager.instance.americanFootballFieldLenght;
            platfromCount = LocationManager.instance.americanFootballFieldsCount;
        }
        else if (this.gameObject.name.Contains("_bottomWater"))
        {
            minDistance = -2;
            platformLenght = LocationManager.instance.platformsDistanceZ;
            platfromCount = LocationManager.instance.platformsCount;
        }
        else if (this.gameObject.name.Contains("_platform"))
        {
            minDistance = -5;
            platformLenght = LocationManager.instance.platformsDistanceZ;
            platfromCount = LocationManager.instance.platformsCount;
        }
        else
        {
            Debug.Log("ObjectsRepeat. repeat unknown object: " + this.gameObject.name);
        }

        // Worked values: platforms and bottom water 4 * 15 = 60, rinks 40 * 2 = 80, football
        // fields 128 * 2 = 256. An unknown name leaves both values at 0, so the jump adds nothing.
        maxDistance = platformLenght * platfromCount;

    }

    // Update is called once per frame
    void Update()
    {
        // Example: when the platform that started at z 0 reaches -5, the one from z 56 is at 51.
        // The jump puts the first one at 55, 4 units beyond it, which keeps the spacing.
        if (this.transform.position.z <= minDistance)
        {
            RepositionBG();
        }
    }

    private void RepositionBG()
    {
        Vector3 distanceToReposition = new Vector3(0, 0, maxDistance);
        this.transform.position = this.transform.position + distanceToReposition;
    }
}
