using UnityEngine;
using System;

/// <summary>
/// Reads the Touch controllers each frame to walk by swinging the hands, fire held weapons, run
/// controller vibration timers and toggle the diary; Awake fills any unset scene reference by name
/// and fails if "LaserStart" or an OVRPlayerController is missing.
/// </summary>
public class InputManager : MonoBehaviour {

    private static InputManager instance;

    /// <summary>
    /// Left Hand ID // Remplacement des ordinaux de OVRInput.Controller
    /// </summary>
    public int HandLeftID;

    /// <summary>
    /// Right Hand ID // Remplacement des ordinaux de OVRInput.Controller
    /// </summary>
    public int HandRightID;

    /// <summary>
    /// The initiale acceleration.
    /// </summary>
    private float initialeAcceleration;

    /// <summary>
    /// The initiale rotation.
    /// </summary>
    private float initialeRotation;

    #region Gestion du Player

    /// <summary>
    /// The player.
    /// </summary>
    [SerializeField]
    private CharacterController player;

    /// <summary>
    /// The camera.
    /// </summary>
    [SerializeField]
    private GameObject cameraPlayer;

    #endregion

    #region Locomotion

    /// <summary>
    /// The left hand.
    /// </summary>
    [SerializeField]
    private GameObject leftHand;

    /// <summary>
    /// The right hand.
    /// </summary>
    [SerializeField]
    private GameObject rightHand;

    /// <summary>
    /// The last positon left.
    /// </summary>
    private Vector3 lastPosLeft;

    /// <summary>
    /// The last position right.
    /// </summary>
    private Vector3 lastPosRight;
    #endregion

    #region Interaction Item

    /// <summary>
    /// The grab r.
    /// </summary>
    public FinalHandScript grabR;

    /// <summary>
    /// The grab l.
    /// </summary>
    public FinalHandScript grabL;

    /// <summary>
    /// задает систему вибрации.
    /// </summary>
    private OVRInput.Controller lController = OVRInput.Controller.LTouch, rController = OVRInput.Controller.RTouch;

    /// <summary>
    /// Timers des vibrations de chaque manette.
    /// </summary>
    float[] timerVibration = new float[2];

    /// <summary>
    /// Vitesse du personnage.
    /// </summary>
    private float speed = 50;

    /// <summary>
    /// Limit the put the item active.
    /// </summary>
    [SerializeField]
    protected float[] sensibilityLimit = new float[2];

    /// <summary>
    /// Define if the trigger is pressed. 
    /// </summary>
    protected bool triggerPressed = true;

    #endregion

    #region Gestion des menus

    /// <summary>
    /// The diary.
    /// </summary>
    [SerializeField]
    private GameObject diary;

    /// <summary>
    /// The is diary active.
    /// </summary>
    private bool isDiaryActive;

    /// <summary>
    /// The is button start pressed.
    /// </summary>
    private bool isButtonStartPressed = true;

    #endregion

    #region Gestion du temps

    /// <summary>
    /// The test time used to change the visual time.
    /// </summary>
    private float callSetTime;

    /// <summary>
    /// The is button pressed.
    /// </summary>
    private bool isSetTimePressed;

    #endregion

    #region Methode

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static InputManager Instance
    {
        get
        {
            // Takes the one placed in the scene, and builds a new object only when there is none.
            if (instance == null)
                instance = FindObjectOfType<InputManager>();
            if (instance == null)
            {
                GameObject container = new GameObject("Singleton " + typeof(InputManager).Name);
                instance = container.AddComponent<InputManager>();
                DontDestroyOnLoad(container);
            }
            return instance;
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="InputManager"/> class.
    /// </summary>
    void Awake()
    {
        #region Gestion du Player

        if (!player)
        {
            player = FindObjectOfType<CharacterController>();
        }
        if (!cameraPlayer)
        {
            cameraPlayer = GameObject.Find("CenterEyeAnchor");
        }
        if (!diary)
        {
            diary = GameObject.Find("Diary");
        }
        #endregion

        #region Interaction Menu

        // Points the menu laser at "LaserStart" and hides the diary before the first frame, so the
        // first Start press always opens it.
        FindObjectOfType<UnityEngine.EventSystems.OVRInputModule>().rayTransform = GameObject.Find("LaserStart").transform;
        diary.SetActive(false);

        #endregion

        // A serialized zero means unset; index 0 defaults to 0.3 and index 1 to 0.5, and index 1
        // is the trigger depth needed to fire.
        if (sensibilityLimit[0] == 0)
        {
            sensibilityLimit[0] = 0.3f;
        }

        if (sensibilityLimit[1] == 0)
        {
            sensibilityLimit[1] = 0.5f;
        }

        #region Locomotion

        if (!leftHand)
        {
            leftHand = GameObject.Find("LeftHandAnchor");
        }

        if (!rightHand)
        {
            rightHand = GameObject.Find("RightHandAnchor");
        }

        // Kept so AllowPlayerMovement and AllowPlayerRotation can restore the values after the
        // diary sets them to zero.
        initialeAcceleration = FindObjectOfType<OVRPlayerController>().Acceleration;
        initialeRotation = FindObjectOfType<OVRPlayerController>().RotationAmount;

        #endregion

        #region Interaction Item

        // Looks below the anchor first, then above it; a missing hand only logs an error, and
        // later Update steps check grabL and grabR before firing.
        grabL = leftHand.GetComponentInChildren<FinalHandScript>();
        if (!grabL)
        {
            grabL = leftHand.GetComponentInParent<FinalHandScript>();
            if (!grabL)
            {
                Debug.LogError("Hand Left doesn't have Grab !");
            }
        }
        grabR = rightHand.GetComponentInChildren<FinalHandScript>();
        if (!grabR)
        {
            grabR = rightHand.GetComponentInParent<FinalHandScript>();
            if (!grabR)
            {
                Debug.LogError("Hand Right doesn't have Grab !");
            }
        }

        #endregion
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        #region Regressive Timer on Vibration Controller
        // Timers count down every frame and go negative; any value above zero keeps full-strength
        // vibration, so a 0.5 duration buzzes for half a second.
        timerVibration[0] -= Time.deltaTime;
        timerVibration[1] -= Time.deltaTime;

        if (timerVibration[0] > 0)
        {
            OVRInput.SetControllerVibration(1, 1, lController);
        }

        if (timerVibration[1] > 0)
        {
            OVRInput.SetControllerVibration(1, 1, rController);
        }

        if (timerVibration[0] <= 0)
        {
            OVRInput.SetControllerVibration(0, 0, lController);
        }

        if (timerVibration[1] <= 0)
        {
            OVRInput.SetControllerVibration(0, 0, rController);
        }
        #endregion

        #region Utile Debug (Time)

        // Edge detect: isSetTimePressed stops a held button from stepping every frame. Each press
        // adds 0.2, and passing 1 wraps to 0, giving 0.2, 0.4 and so on.
        if (OVRInput.Get(OVRInput.Button.Three) && !isSetTimePressed)
        {
            isSetTimePressed = true;
            callSetTime += 0.2f;
            if (callSetTime > 1)
                callSetTime = 0;
            DebugSetTime();
        }
        if (!OVRInput.Get(OVRInput.Button.Three))
        {
            isSetTimePressed = false;
        }
        #endregion

        #region Locomotion

        // Walking only while button One is held and the diary is closed; on release the last
        // positions are reset so the next press starts without a jump.
        if(OVRInput.Get(OVRInput.Button.One) && !isDiaryActive)
        {
            NaturalLocomotion();
        }
        else if(!OVRInput.Get(OVRInput.Button.One) && !isDiaryActive)
        {
            lastPosLeft = Vector3.negativeInfinity;
            lastPosRight = Vector3.negativeInfinity;
        }

        #endregion

        #region Interaction fireweapon

        if(grabL && grabL.HoldItem)
        {
            FireWeaponGrabbable fireWeapon = null;
            // GetComponent on a missing item in hand throws, so the exception is logged and
            // fireWeapon stays null, which skips firing.
            try
            {
                fireWeapon = grabL.ItemInHand.GetComponent<FireWeaponGrabbable>();
            } catch(Exception e)
            {
                Debug.LogError(e.Message);
            }
            
            // Fire is called every frame the trigger is held past the limit; any rate limit must
            // come from the weapon.
            if (fireWeapon && OVRInput.Get(OVRInput.Axis1D.PrimaryIndexTrigger, OVRInput.Controller.LTouch) >= sensibilityLimit[1])
            {
                fireWeapon.Fire();
            }
        }
        if(grabR && grabR.HoldItem)
        {
            FireWeaponGrabbable fireWeapon = null;
            try
            {
                fireWeapon = grabR.ItemInHand.GetComponent<FireWeaponGrabbable>();
            } catch(Exception e)
            {
                Debug.Log(e.Message);
            }
            
            if (fireWeapon && OVRInput.Get(OVRInput.Axis1D.PrimaryIndexTrigger, OVRInput.Controller.RTouch) >= sensibilityLimit[1])
            {
                fireWeapon.Fire();
            }
        }
        #endregion

        #region Menu
        // Toggles on the press edge only; isButtonStartPressed starts true so a button held at
        // load does nothing until it is released.
        if (OVRInput.Get(OVRInput.Button.Start) && !isButtonStartPressed)
        {
            isButtonStartPressed = true;
            if(isDiaryActive)
            {
                AllowPlayerMovement(true);
                AllowPlayerRotation(true);
                
                isDiaryActive = false;
                // The left hand's pose and sphere collider are turned off while the diary is open
                // and restored on close; the diary itself is only shown here, and closing is left
                // to DiaryScript.Opening.
                grabL.CurrentCandidatePose = 99;
                grabL.gameObject.GetComponent<SphereCollider>().enabled = true;
            }
            else
            {
                AllowPlayerMovement(false);
                AllowPlayerRotation(false);
                diary.SetActive(true);
                isDiaryActive = true;
                grabL.gameObject.GetComponent<SphereCollider>().enabled = false;

            }
            diary.GetComponent<DiaryScript>().Opening(isDiaryActive);
        }
        else if(!OVRInput.Get(OVRInput.Button.Start) && isButtonStartPressed)
        {
            isButtonStartPressed = false;
        }
        #endregion
    }

    #region Vibration Controller
    /// <summary>
    /// permet de définir la vibration du controller.
    /// </summary>
    /// <param name="_controller">Controller to vibrate.</param>
    /// <param name="_duration">Duration of the vibration.</param>
    public void VibrationController(OVRInput.Controller _controller, float _duration)
    {
        // Uses the enum's numeric value: 1 maps to slot 0 and 2 (RTouch) to slot 1; any other
        // controller is ignored.
        if (_controller > 0 && _controller <= OVRInput.Controller.RTouch)
        {
            timerVibration[(int)_controller - 1] = _duration;
        }
        return;
    }
    #endregion

    #region Player method
    /// <summary>
    /// Allows the player movement.
    /// </summary>
    /// <param name="_allow">If set to <c>true</c> allow.</param>
    public void AllowPlayerMovement(bool _allow)
    {
        FindObjectOfType<OVRPlayerController>().Acceleration = (_allow) ? initialeAcceleration : 0;
    }

    /// <summary>
    /// Allows the player rotation.
    /// </summary>
    /// <param name="_allow">If set to <c>true</c> allow.</param>
    public void AllowPlayerRotation(bool _allow)
    {
        FindObjectOfType<OVRPlayerController>().RotationAmount = (_allow) ? initialeRotation : 0;
    }
    #endregion

    /// <summary>
    /// Debug the set time.
    /// </summary>
    public void DebugSetTime()
    {
        // The second argument is true only when the cycle value is exactly 1.
        FindObjectOfType<LightCycle>().SetTime(callSetTime, (1f == callSetTime));
    }

    #region Locomotion
    /// <summary>
    /// Natural deplacement
    /// </summary>
    public void NaturalLocomotion()
    {
        Vector3 posLeft = leftHand.transform.localPosition;
        posLeft.y = 0;

        Vector3 posRight = rightHand.transform.localPosition;
        posRight.y = 0;

        // negativeInfinity marks "no previous sample"; Equals is used because it compares the
        // stored components directly.
        if (!lastPosLeft.Equals(Vector3.negativeInfinity) && !lastPosRight.Equals(Vector3.negativeInfinity))
        {
            // Sums the horizontal distance both hands moved since last frame; hands swung a
            // combined 0.02 move the player 0.02 × deltaTime × 50 along the camera's forward.
            float distance = Vector3.Distance(lastPosLeft, posLeft) + Vector3.Distance(lastPosRight, posRight);
            player.transform.position += cameraPlayer.transform.forward * distance * Time.deltaTime * speed;
        }

        lastPosLeft = posLeft;
        lastPosRight = posRight;

    }
    #endregion

    /// <summary>
    /// Sets the transparent.
    /// </summary>
    /// <param name="_transparent">If set to <c>true</c> transparent.</param>
    /// <param name="_material">Material.</param>
    public void SetTransparent(bool _transparent, Material _material)
    {
        // Switches the material's blend, depth write and keywords between a premultiplied
        // transparent setup at 5% alpha and opaque; the opaque branch does not restore alpha.
        if (_transparent)
        {
            _material.SetOverrideTag("RenderType", "Transparent");
            _material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
            _material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
            _material.SetInt("_ZWrite", 0);
            _material.DisableKeyword("_ALPHATEST_ON");
            _material.DisableKeyword("_ALPHABLEND_ON");
            _material.EnableKeyword("_ALPHAPREMULTIPLY_ON");
            _material.renderQueue = 3000;
            Color newColor = _material.color;
            newColor.a = 0.05f;
            _material.color = newColor;
        }
        else
        {
            _material.SetOverrideTag("RenderType", "");
            _material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
            _material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.Zero);
            _material.SetInt("_ZWrite", 1);
            _material.DisableKeyword("_ALPHATEST_ON");
            _material.DisableKeyword("_ALPHABLEND_ON");
            _material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
            _material.renderQueue = -1;
        }
    }
    #endregion
}
