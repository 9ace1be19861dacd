/*
 * Drives vehicle input from on-screen buttons and, off Android, from the keyboard, writing the
 * results into static fields on Constants. One script serves several buttons, and each branch runs
 * only when the GameObject's name matches. OnPress records whether the button is held. Update then
 * reads the player's forward speed and calls ForMobileInput, which eases acceleration, braking or
 * reverse toward targets every frame. Start must find an object tagged Player with a Rigidbody
 * before Update runs.
 */
using UnityEngine;

public class InputControls : MonoBehaviour
{
    bool isMobile;
    bool isButtonPress;
    private Rigidbody target;
    private float currentSpeed;
    bool brakeLightStatus;
    public bool isGearFunctionality;
    // Use this for initialization
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // Converting velocity into the body's local space makes z the forward speed, which is
        // negative when the car rolls backward.
        currentSpeed = target.transform.InverseTransformDirection(target.velocity).z;
        ForMobileInput();
    }

    /// <summary>
    /// Held state from the UI press event, read by the per-frame ramps.
    /// </summary>
    void OnPress(bool press)
    {
        isButtonPress = press;
    }

    void OnClick()
    {
        // Flips the gear between 1 and -1, and any value other than 1 becomes 1.
        if (gameObject.name == "GearButton")
        {
            if (Constants.gearInput == 1)
            {
                Constants.gearInput = -1;
                ChangeGearButtonTextures();
            }
            else
            {
                Constants.gearInput = 1;
                ChangeGearButtonTextures();
            }
            Debug.LogError("   " + Constants.gearInput);
        }
    }

    void ForMobileInput()
    {
        if (gameObject.name == "Accel")
        {
            if (isButtonPress)
            {
                // Rises at 3 per second, so from 0 it reaches 1 in about a third of a second, and
                // falls at 1 per second.
                Constants.accelInput = Mathf.MoveTowards(Constants.accelInput, 1f, Time.deltaTime * 3f);
            } else
            {
                Constants.accelInput = Mathf.MoveTowards(Constants.accelInput, 0f, Time.deltaTime);
            }
              
        }

        if (gameObject.name == "Brake")
        {
            if (isGearFunctionality)
            {
                BrakeWithGear();
            }else
            {
                BrakeWithOutGear();
            }
        }
        // Keyboard axes overwrite steering and acceleration every frame here, replacing the Accel
        // button's ramped value.
        if (Application.platform != RuntimePlatform.Android)
        {
            Constants.steeringInput = Mathf.Clamp(Input.GetAxis("Horizontal"),-1,1);
            Constants.accelInput = Mathf.Clamp(Input.GetAxis("Vertical"),-1,1);
        }
    }


    /**
     * Gear Function 
    */
    void ChangeGearButtonTextures()
    {
        // All three button states get the same sprite, so hovering or pressing keeps the current
        // gear icon.
        if (Constants.gearInput == 1)
        {
            gameObject.GetComponentInChildren<UISprite>().spriteName = "gearF";
            gameObject.GetComponent<UIButton>().normalSprite = "gearF";
            gameObject.GetComponent<UIButton>().hoverSprite = "gearF";
            gameObject.GetComponent<UIButton>().pressedSprite = "gearF";
        }
        else
        {
            gameObject.GetComponentInChildren<UISprite>().spriteName = "gearR";
            gameObject.GetComponent<UIButton>().normalSprite = "gearR";
            gameObject.GetComponent<UIButton>().hoverSprite = "gearR";
            gameObject.GetComponent<UIButton>().pressedSprite = "gearR";
        }

    }

    /**
   * Brake Function Gear Functionality
  */
    void BrakeWithGear()
    {
        if (isButtonPress)
        {
            Constants.brakeInput = 1;
            if (!brakeLightStatus)
            {
                brakeLightStatus = true;
            }
        }
        else
        {
            if (brakeLightStatus)
            {
                brakeLightStatus = false;
            }
            Constants.brakeInput = 0;
        }
    }

    /**
   * Brake Function Without Gear Functionality
  */
    void BrakeWithOutGear()
    {
        if (isButtonPress)
        {
            // Above 2 units per second forward, holding the button brakes, easing toward 1 at 1
            // per second. Slower or backward, it eases reverse toward -1 at 3 per second and
            // clears the brake.
            if (currentSpeed > 2f)
            {
                Constants.brakeInput = Mathf.MoveTowards(Constants.brakeInput, 1f, Time.deltaTime);
                if (!brakeLightStatus)
                {
                    brakeLightStatus = true;

                }
            }
            else
            {
                Constants.reverseInput = Mathf.MoveTowards(Constants.reverseInput, -1f, Time.deltaTime * 3f);
                Constants.brakeInput = 0;
                if (brakeLightStatus)
                {
                    brakeLightStatus = false;
                }
            }
        }
        else
        {
            if (brakeLightStatus)
            {
                brakeLightStatus = false;
            }

            Constants.reverseInput = 0;
            Constants.brakeInput = 0;
        }
    }
}
