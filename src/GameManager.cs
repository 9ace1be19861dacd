/*
 * Builds the playable scene from the saved level number and resets shared game state. Awake reads
 * "CurrentLevel" from PlayerPrefs, spawns that level's prefab from Resources, then spawns a truck
 * prefab and moves the object tagged "Player" to a pose hard-coded for that level. Start, which
 * Unity runs after every Awake, clears the static input and status fields in Constants, caches the
 * HUD object, asks the ads object to load interstitials on Android, and may open a rate-us menu.
 * HideEveryThing and ShowEveryThing act on the HUD cached in Start, so they need Start to have run
 * first.
 */
using UnityEngine;


public class GameManager : MonoBehaviour {

    
    /// <summary>
    /// Set only in Start by tag lookup, so it is null before Start and stays null if no object is
    /// tagged "HudMenu"; HideEveryThing and ShowEveryThing would then throw a
    /// NullReferenceException.
    /// </summary>
    GameObject hudMenu;
	// Use this for initialization

    void Awake()
    {
        // The level goes in first, then the truck; the "Player" lookups in SetTractorPosition run
        // only after the truck prefab has been instantiated.
        InitializeLevel();
        SetTractorPosition();      
        
    }
    void Start()
    {
        
        // Static fields keep their values across scene loads, so each run resets them here;
        // otherwise a pause, game-over or parking-complete flag, or a held input, from the last
        // run would carry into this one.
        Constants.isParkingComplete = false;
        Constants.isGamePause = false;
        Constants.isGameOver = false;
        Constants.steeringInput = 0;
        Constants.reverseInput = 0;

        Constants.brakeInput = 0;
        // Unlike the other inputs, the gear starts at 1 rather than 0.
        Constants.gearInput = 1;
        Constants.accelInput = 0;

        Constants.GameStartTime = 0;
        hudMenu = GameObject.FindGameObjectWithTag("HudMenu");

        // SendMessage calls a method by its exact string name on the tagged object's components,
        // so the name must match the receiver's spelling exactly. With the default options, Unity
        // logs an error if no component has that method, and this line throws if no object carries
        // the "AdsManager" tag.
        if ( Application.platform == RuntimePlatform.Android)
        {
            GameObject.FindGameObjectWithTag("AdsManager").SendMessage("LoadInstertitials");
        }
        CheckForRateUs();
    }
	
	// Update is called once per frame
	void Update () {

	}

   
    void InitializeLevel()
    {
        
        // Falls back to 0 when the key has never been saved.
        int currentLevel = PlayerPrefs.GetInt("CurrentLevel", 0);
        // The number is appended after a fixed "0", so level 3 loads "Levels/Level03" and level 12
        // loads "Levels/Level012". If no asset exists at that path, Resources.Load returns null
        // and Instantiate throws.
        Instantiate(Resources.Load("Levels/Level0" + currentLevel));
       
    }
    void SetTractorPosition()
    {
        int currentLevel = PlayerPrefs.GetInt("CurrentLevel", 0);
        // Only levels 1 to 25 have a case. Any other value, including the default 0, spawns no
        // truck and moves nothing. For example, level 4 spawns Truck03 and places the Player at
        // (-25.706, -0.166, -49.535) with a yaw of 0.58 degrees.
        switch (currentLevel)
        {

            case 1:
                Instantiate(Resources.Load("Trucks/Truck01"));
                // Each lookup returns one active object with the "Player" tag. If another object
                // also carries that tag, the one moved may not be the truck just spawned.
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(-18.47f, 2.4894f, -61.886f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f,92.715f,0f);
                break;
            case 2:
                Instantiate(Resources.Load("Trucks/Truck02"));
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(-30.2899f, 2.509f, 62.769f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 358.58f, 0f);
               
                break;
            case 3:
                Instantiate(Resources.Load("Trucks/Truck01"));
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(487.86f, 0.093f, 274.11f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(358.6f, 192.01f, 0f);
                
                break;
            case 4:
                Instantiate(Resources.Load("Trucks/Truck03"));
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(-25.706f, -0.1657433f, -49.535f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0.1629f, 0.58f, 0f);

                break;
            case 5:
                Instantiate(Resources.Load("Trucks/Truck03"));
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(-15.998f, -0.147f, 124.006f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(1.3854f, 223.589f, 0f);

                break;
            case 6:
                Instantiate(Resources.Load("Trucks/Truck03"));
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(185.22f, -0.199954f, -81.85f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 271.28f, 0f);

                break;
            case 7:
                Instantiate(Resources.Load("Trucks/Truck01"));
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(372.63f, 0.09f, 448.19f);
                // This pose sets nonzero pitch and roll as well as yaw, here about -2.5 and -4.2
                // degrees written as 357.511 and 355.84.
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(357.511f, 194.82f, 355.84f);


                break;
            case 8:
                Instantiate(Resources.Load("Trucks/Truck01"));
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(-158.73f, 2.555f,  -52.607f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 92.84f, 0f);

                
                break;
            case 9:
                Instantiate(Resources.Load("Trucks/Truck03"));
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(269.85f, -0.1488978f, 123.23f);
                // A negative yaw is allowed. -91.157 degrees gives the same heading as 268.843.
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0.9511f, -91.15695f, 0f);

                break;
            case 10:
                Instantiate(Resources.Load("Trucks/Truck01"));
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(398.19f, 0.133f, 426.03f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(357.06f, 202.79f, 358.33f);

               
                break;
            case 11:
                Instantiate(Resources.Load("Trucks/Truck03"));
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(280.11f, -0.147f, 80.29f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(1.446f, 0.7f, 0f);

                
                break;
            case 12:
                Instantiate(Resources.Load("Trucks/Truck02"));
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(139.43f, 2.499f, 130.86f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(357.68f, 91.53f, 0f);

                
                break;
            case 13:
                Instantiate(Resources.Load("Trucks/Truck01"));
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(481.3f, 0.09005f, 305.5f);
                // The pitch and yaw are again negative. -79.915 degrees of yaw equals 280.085.
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(-1.327362f, -79.91467f, 0f);

                break;
            case 14:
                Instantiate(Resources.Load("Trucks/Truck01"));
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(-28.86f, 0.09f, -66.96f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(358.67f, 175.38f, 0f);

               
                break;
            case 15:
                Instantiate(Resources.Load("Trucks/Truck03"));
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(-33.3f, -0.173f, -100.93f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(1.3514f, 3.933f, 0f);

                
                break;
            case 16:
                Instantiate(Resources.Load("Trucks/Truck01"));
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(131.56f, 0.103f, 437.73f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(358.4f, 169.79f, 0f);

                
                break;
            case 17:
                Instantiate(Resources.Load("Trucks/Truck01"));
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(341.2f, 0.077f, 420.75f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(358.95f, 313.12f, 0.1429f);

               
                break;
            case 18:
                Instantiate(Resources.Load("Trucks/Truck01"));
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(263.002f, 0.136f, 470.03f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(358.71f, 186.4821f, 1.1766f);

                break;
            case 19:
                Instantiate(Resources.Load("Trucks/Truck03"));
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(99.53f, -0.147f, -62.036f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(1.404f, 267.37f, 0f);

                break;
            case 20:
                Instantiate(Resources.Load("Trucks/Truck01"));
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(462.02f, 0.247f, 185.4f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(357.719f, 284.18f, 7.2f);

                 
                break;
            case 21:
                Instantiate(Resources.Load("Trucks/Truck02"));
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(95.28f, 2.555f, 405.46f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0f, 148.26f, 0f);

                
                break;
            case 22:
                Instantiate(Resources.Load("Trucks/Truck01"));
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(168.91f, 0.12f, 116.29f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(358.177f, 233.56f, 1.56f);

                
                break;
            case 23:
                Instantiate(Resources.Load("Trucks/Truck01"));
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(119.19f, 0.094f, 145.7f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(358.7f, 54.125f, 0.167f);

                
                break;
            case 24:
                Instantiate(Resources.Load("Trucks/Truck01"));
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(171.82f, 0.097f, 118.17f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(358.52f, 237.76f, 0.033f);

                
            
                break;

            case 25:
                Instantiate(Resources.Load("Trucks/Truck03"));
                GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(274.22f, -0.145f, -61.401f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(1.456f, 93.862f, 0.033f);

                
                break;
                
            // Unknown level numbers fall through silently, so no error appears when the saved
            // level has no truck setup.
            default :
                break;
        }
    }

    void CheckForRateUs()
    {
        // This condition holds on every third level (3, 6, 9, ...) and also on level 0, because 0
        // % 3 == 0.
        if ((PlayerPrefs.GetInt("CurrentLevel" , 0) % 3 == 0))
        {
            // The menu is offered only while "RateUsStatus" is missing or 0. Any nonzero saved
            // value stops it for good.
            if (PlayerPrefs.GetInt("RateUsStatus", 0) == 0)
            {
                // A new menu is spawned every time Start runs on a qualifying level, so replaying
                // level 6 shows it again until the status key changes.
                Instantiate(Resources.Load("Menu/RateUsMenu")); 
            }
        }
    }

    void HideEveryThing()
    {
        // activeSelf reads only this object's own flag, not its parents'. SetActive(false) is
        // called only when that flag is still on.
        if (hudMenu.activeSelf == true)
        {
            hudMenu.SetActive(false);
        }
    }

    void ShowEveryThing()
    {
        // This mirrors HideEveryThing. It re-enables the HUD only if its own flag is off, so an
        // inactive parent would keep the HUD hidden anyway.
        if (hudMenu.activeSelf == false)
        {
            hudMenu.SetActive(true);
        }
      
    }
}
