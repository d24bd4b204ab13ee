/*
 * Builds the scenery for the location chosen in the shop and keeps decorative fish coming. Start
 * compares Shop's location name with HighScoreCounter's location constants. Both ocean variants
 * get rows of water tiles, snow, a ship and an initial school of fish, while the ice rink and
 * football field get two alternating segments. Platforms are spawned in every case. The counts and
 * lengths set in Awake are shared with ObjectsRepeat, which reads them in its own Start to know
 * how far to wrap each piece. Update then adds one fish at random intervals until the player dies.
 */
using DG.Tweening;
using UnityEngine;

public class LocationManager : MonoBehaviour
{
    public static LocationManager instance;
    [HideInInspector]
    public string _locationSystemName;
    public Texture vikingsOceanTexture, vikingsOceanNightTexture;
    public Color vikingsOceanColor, vikingsOceanNightColor;
    [HideInInspector]
    public Texture selectedTexture;
    [HideInInspector]
    public Color selectedColor;
    [Header("GameObjectForParent")]
    public GameObject _platformParent;
    public GameObject _bottomWaterParent, _fishesParent;
    [Header("Platform")]
    public GameObject _platformPrefab;
    [HideInInspector]
    public int platformsCount;
    [HideInInspector]
    public float platformsDistanceZ, shiftDistanceX;
    [Header("BottomWater")]
    public GameObject _bottomWaterPrefab;
    [Header("TopWater")]
    public GameObject _topWaterPrefab;
    [Header("Location_IceHockeyRink")]
    public GameObject _iceHockeyRinkPrefab;
    public Mesh iceHockeyRink_MeshA, iceHockeyRink_MeshB;
    [HideInInspector]
    public float iceRinkLenght;
    [HideInInspector]
    public int iceRinksCount;
    [Header("Location_VikingsOcean")]
    public Mesh[] icebergs;
    public GameObject snowParticleSystem;
    public GameObject ship;
    public GameObject[] fishes;
    /// <summary>
    /// Fish timing and placement state. FishesOnStart fills these bounds, GetFishEmittPosition
    /// writes fishEmittPos and fishScale from them, and the spawners read those two results right
    /// after.
    /// </summary>
    float nextFishTimeMin, nextFishTimeMax, nextFishTime, currentTime;
    float minScale, maxScale, fishScale;
    float minPosX, maxPosX, minPosY, maxPosY, minPosZ, maxPosZ;
    Vector3 fishEmittPos;
    /// <summary>
    /// Stays false until FishesOnStart runs, so Update spawns no fish in the rink and football
    /// locations.
    /// </summary>
    bool spawnFish;
    [Header("Location_AmericanFootball")]
    public GameObject _americanFootballFieldPrefab;
    public Mesh americanFootballFieldMeshA, americanFootballFieldMeshB;
    [HideInInspector]
    public float americanFootballFieldLenght;
    [HideInInspector]
    public int americanFootballFieldsCount;

    void Awake()
    {
        instance = this;
        spawnFish = false;
        // Fifteen platforms spaced 4 apart along Z cover 60 units, from z 0 to 56. ObjectsRepeat
        // multiplies the same pair to get the jump it applies to each platform and water tile.
        platformsCount = 15;
        platformsDistanceZ = 4;
        shiftDistanceX = 13;
        // Two rink segments of 40 make an 80-unit loop; two football fields of 128 make a 256-unit
        // loop.
        iceRinkLenght = 40;
        iceRinksCount = 2;
        americanFootballFieldLenght = 128;
        americanFootballFieldsCount = 2;
    }

    void Start()
    {
        _locationSystemName = Shop.instance.locationSystemName;
        // The vikingsOcean and vikingsOceanDark branches build the same objects. The variant only
        // changes the textures and colours chosen later, when the name is compared again.
        if(_locationSystemName == HighScoreCounter.instance.LOCATION_vikingsOcean)
        {
            Spawn_TopAndBottomWater();
            Spawn_Snow();
            Spawn_Ship();
            FishesOnStart();
        }
        else if (_locationSystemName == HighScoreCounter.instance.LOCATION_vikingsOceanDark)
        {
            Spawn_TopAndBottomWater();
            Spawn_Snow();
            Spawn_Ship();
            FishesOnStart();
        }
        else if (_locationSystemName == HighScoreCounter.instance.LOCATION_iceRinkHockey)
        {
            Spawn_IceHockeyRink();
        }
        else if (_locationSystemName == HighScoreCounter.instance.LOCATION_americanFootballField)
        {
            Spawn_AmericanFootballField();
        }
        else
        {
            // An unknown name still gets the plain platforms below, without water, fish or other
            // scenery.
            Debug.Log("LocationManager. WARNING! location not found. current lockation: " + _locationSystemName);
        }
        Spawn_Platforms();
    }

    void Spawn_Platforms()
    {
        Vector3 spawnPosition = new Vector3(0, 0, 0);
        // Each platform is placed before the position advances, so the first sits at the origin
        // and platform i at z = 4 * i with the Awake values.
        GameObject[] platformsObject = new GameObject[platformsCount];
        for (int i = 0; i < platformsCount; i++)
        {
            platformsObject[i] = Instantiate(_platformPrefab, spawnPosition, Quaternion.identity);
            platformsObject[i].transform.parent = _platformParent.transform;
            spawnPosition = new Vector3(spawnPosition.x, spawnPosition.y, spawnPosition.z + platformsDistanceZ);
            if (_locationSystemName == HighScoreCounter.instance.LOCATION_vikingsOcean)
            {
                // In the ocean variants every MeshFilter under the platform gets its own random
                // iceberg mesh. The int overload of Random.Range excludes the upper bound, so any
                // index of icebergs can be picked.
                Component[] platformIcebergs = platformsObject[i].GetComponentsInChildren(typeof(MeshFilter));
                foreach (MeshFilter platformIceberg in platformIcebergs)
                {
                    platformIceberg.mesh = icebergs[Random.Range(0, icebergs.Length)];
                }

                SetMaterialAndTexture(platformsObject[i]);

            }
            else if(_locationSystemName == HighScoreCounter.instance.LOCATION_vikingsOceanDark)
            {
                Component[] platformIcebergs = platformsObject[i].GetComponentsInChildren(typeof(MeshFilter));
                foreach (MeshFilter platformIceberg in platformIcebergs)
                {
                    platformIceberg.mesh = icebergs[Random.Range(0, icebergs.Length)];
                }

                SetMaterialAndTexture(platformsObject[i]);
            }
        }
    }

    void Spawn_Snow()
    {
        // Spawned at this manager's position and not parented to anything.
        GameObject snowObj = Instantiate(snowParticleSystem, this.transform.position, Quaternion.identity);
        snowObj.GetComponentInChildren<ParticleSystem>().Play();
    }

    void Spawn_Ship()
    {
        // The ship is spawned at fixed z 10.5 and not parented.
        Vector3 spawnPositionShip = new Vector3(0, 0,10.5f);
        GameObject shipObj = Instantiate(ship, spawnPositionShip, Quaternion.identity);
    }

    void Spawn_TopAndBottomWater()
    {
        // Bottom water tiles sit 13 units to the side on X and follow the platform spacing on Z,
        // giving 15 tiles from z 0 to 56.
        Vector3 spawnPositionBottomWater = new Vector3(shiftDistanceX, 0, 0);
        Vector3 spawnPositionTopWater = new Vector3(0, 0, 0);
        GameObject[] bottomWaterObject = new GameObject[platformsCount];
        for (int i = 0; i < platformsCount; i++)
        {
            bottomWaterObject[i] = Instantiate(_bottomWaterPrefab, spawnPositionBottomWater, Quaternion.identity);
            // Renderer.material gives each tile its own material instance, so the per-tile depth
            // set below stays on that tile.
            Material material = bottomWaterObject[i].GetComponentInChildren<Renderer>().material;
            // Alternates the shader's _Depth, 16.5 on even and 15.5 on odd tiles, so neighbouring
            // tiles differ.
            if (i % 2 == 0)
            {
                material.SetFloat("_Depth", 16.5f);
            }
            else
            {
                material.SetFloat("_Depth", 15.5f);
            }

            if (_locationSystemName == HighScoreCounter.instance.LOCATION_vikingsOcean)
            {
                material.SetTexture("_Gradient", vikingsOceanTexture);
            }
            else if (_locationSystemName == HighScoreCounter.instance.LOCATION_vikingsOceanDark)
            {
                material.SetTexture("_Gradient", vikingsOceanNightTexture);
            }

            spawnPositionBottomWater = new Vector3(spawnPositionBottomWater.x, spawnPositionBottomWater.y, spawnPositionBottomWater.z + platformsDistanceZ);
            bottomWaterObject[i].transform.parent = _bottomWaterParent.transform;
        }

        // One top water surface at the origin, tinted with the ocean variant's colour and parented
        // with the bottom tiles.
        GameObject topWaterObj = Instantiate(_topWaterPrefab, spawnPositionTopWater, Quaternion.identity);
        topWaterObj.transform.parent = _bottomWaterParent.transform;
        Material matT = topWaterObj.GetComponentInChildren<Renderer>().material;

        if (_locationSystemName == HighScoreCounter.instance.LOCATION_vikingsOcean)
        {
            matT.color = vikingsOceanColor;
        }
        else if(_locationSystemName == HighScoreCounter.instance.LOCATION_vikingsOceanDark)
        {
            matT.color = vikingsOceanNightColor;
        }

    }

    void Spawn_IceHockeyRink()
    {
        // Segments start at z 10 and advance by iceRinkLenght. With the Awake values the two rinks
        // sit at z 10 and 50, the even index using mesh A and the odd one mesh B.
        Vector3 spawnPositionIceHockeyRink = new Vector3(0f, 0f, 10f);
        GameObject[] iceHockeryRinksObject = new GameObject[iceRinksCount];
        for (int i = 0; i < iceRinksCount; i++)
        {
            iceHockeryRinksObject[i] = Instantiate(_iceHockeyRinkPrefab, spawnPositionIceHockeyRink, Quaternion.identity);

            if (i % 2 == 0)
            {
                iceHockeryRinksObject[i].GetComponentInChildren<MeshFilter>().mesh = iceHockeyRink_MeshA;
            }
            else
            {
                iceHockeryRinksObject[i].GetComponentInChildren<MeshFilter>().mesh = iceHockeyRink_MeshB;
            }

            spawnPositionIceHockeyRink = new Vector3(spawnPositionIceHockeyRink.x, spawnPositionIceHockeyRink.y, spawnPositionIceHockeyRink.z + iceRinkLenght);
            iceHockeryRinksObject[i].transform.parent = this.transform;

        }

    }

    void Spawn_AmericanFootballField()
    {
        // Same pattern as the rink: with a length of 128 the fields sit at z 10 and 138, alternate
        // meshes A and B, and are parented to this manager.
        Vector3 spawnPosition = new Vector3(0f, 0f, 10f);
        GameObject[] americanFootballFields = new GameObject[americanFootballFieldsCount];
        for (int i = 0; i < americanFootballFieldsCount; i++)
        {
            americanFootballFields[i] = Instantiate(_americanFootballFieldPrefab, spawnPosition, Quaternion.identity);

            if (i % 2 == 0)
            {
                americanFootballFields[i].GetComponentInChildren<MeshFilter>().mesh = americanFootballFieldMeshA;
            }
            else
            {
                americanFootballFields[i].GetComponentInChildren<MeshFilter>().mesh = americanFootballFieldMeshB;
            }

            spawnPosition = new Vector3(spawnPosition.x, spawnPosition.y, spawnPosition.z + americanFootballFieldLenght);
            americanFootballFields[i].transform.parent = this.transform;

        }

    }

    void FishesOnStart()
    {
        spawnFish = true;
        int fishSpawnCount = 0;
        // Phones get a narrower X band, -6 to 18, and fewer starting fish. The int overload of
        // Random.Range excludes the top, so phones get 4 or 5 fish and other devices 7 or 8.
        if (GameManager.instance.itIs_Phone == true)
        {
            maxPosX = 18;
            minPosX = -6;
            fishSpawnCount = Random.Range(4, 6);
        }
        else
        {
            maxPosX = 23;
            minPosX = -8;
            fishSpawnCount = Random.Range(7, 9);
        }

        minPosY = -3.5f;
        maxPosY = -8.5f;
        
        minScale = 0.5f;
        maxScale = 2.75f;
        
        minPosZ = 0;
        maxPosZ = 38;

        nextFishTimeMin = 5f;
        nextFishTimeMax = 10f;

        // The first timed spawn in Update comes 5 to 10 seconds in, and the same bounds are reused
        // for each later interval.
        nextFishTime = Random.Range(nextFishTimeMin, nextFishTimeMax);
        GameObject[] fishesObjectArray = new GameObject[fishSpawnCount];
        for (int i = 0; i < fishSpawnCount; i++)
        {
            
            // Sets fishEmittPos and fishScale, which the next lines read, so it must run before
            // Instantiate.
            GetFishEmittPosition();
            GameObject fish = fishes[Random.Range(0, fishes.Length)];
            fishesObjectArray[i] = Instantiate(fish, fishEmittPos, Quaternion.identity);
            fishesObjectArray[i].transform.localScale = new Vector3(fishScale, fishScale, fishScale);
            fishesObjectArray[i].transform.parent = _fishesParent.transform;
            // Starts the Swimm state at a random point up to 3 seconds in, so the starting fish do
            // not move in step.
            fishesObjectArray[i].GetComponentInChildren<Animator>().PlayInFixedTime("Swimm", 0, Random.Range(0f, 3f));
            SetMaterialAndTexture(fishesObjectArray[i]);
        }
        
    }

    void Update()
    {
        // Spawning pauses while GameManager marks the player dead. currentTime keeps its value, so
        // the count continues if isDead returns to false.
        if (spawnFish == true && GameManager.instance.isDead == false)
        {
            currentTime += Time.deltaTime;
            if (currentTime > nextFishTime)
            {
                currentTime = 0f;
                nextFishTime = Random.Range(nextFishTimeMin, nextFishTimeMax);

                // Collapses the Z range onto minPosZ, so from here on every timed fish appears at
                // z 0 while X and Y stay random.
                maxPosZ = minPosZ;

                GetFishEmittPosition();
                GameObject fish = fishes[Random.Range(0, fishes.Length)];
                GameObject fishObj = Instantiate(fish, fishEmittPos, Quaternion.identity);
                fishObj.transform.parent = _fishesParent.transform;
                fishObj.transform.localScale = new Vector3(fishScale, fishScale, fishScale);

                SetMaterialAndTexture(fishObj);
            }
        }
    }

    void GetFishEmittPosition()
    {
        float rnd_X = Random.Range(minPosX, maxPosX);
        float rnd_Y = Random.Range(minPosY, maxPosY);
        float rnd_Z = Random.Range(minPosZ, maxPosZ);
        // Duplicate entries weight the pick. Out of 12 chances, 3.5 has 4, 3 has 3, 2.5 has 2, and
        // 1, 1.5 and 2 have one each.
        float[] scales = { 1f, 1.5f, 2f, 2.5f, 2.5f, 3f, 3f, 3f, 3.5f, 3.5f, 3.5f, 3.5f };
        fishScale = scales[Random.Range(0, scales.Length)];

        fishEmittPos = new Vector3(rnd_X, rnd_Y, rnd_Z);
    }

    private void SetMaterialAndTexture(GameObject currentObject)
    {
        //........Color
        Component[] renderers = currentObject.GetComponentsInChildren(typeof(Renderer));
        foreach (Renderer renderer in renderers)
        {
            // Each renderer gets its own colour: hue 0.08 to 0.625, saturation 0.1 to 0.6, value
            // 0.8 to 0.9.
            Color color = Random.ColorHSV(0.08f, 0.625f, 0.1f, 0.6f, 0.8f, 0.9f);

            if (_locationSystemName == HighScoreCounter.instance.LOCATION_vikingsOcean)
            {
                renderer.material.SetTexture("_Gradient", vikingsOceanTexture);
            }
            else if (_locationSystemName == HighScoreCounter.instance.LOCATION_vikingsOceanDark)
            {
                renderer.material.SetTexture("_Gradient", vikingsOceanNightTexture);
            }

            
            // Objects whose name contains "swimmer" keep their own colour but still receive the
            // gradient texture; the check is case-sensitive.
            if (currentObject.name.Contains("swimmer") == false)
            {
                renderer.material.color = color;
            }  
        }
    }
}
