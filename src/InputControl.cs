/*
 * Polls rebindable keys plus joystick and mouse axes every frame and publishes them as public
 * flags and axis values for other components, reached through the static code field. Direction
 * keys become -1, 0 or 1 button axes that are summed with deadzoned stick movement and clamped,
 * while look adds raw mouse deltas to accelerated, deadzoned stick look. Key states come from
 * fixed indices into keyactions, so the array needs at least 23 entries in the expected order.
 */
using UnityEngine;

public class InputControl : MonoBehaviour
{
    /// <summary>
    /// Must stay below 1, because the rescale divides by 1 minus this value; with .2, a stick
    /// magnitude of .6 becomes (.6 - .2) / .8 = .5.
    /// </summary>
    [Tooltip("Minimum input amount to ignore (helps with worn-out joysticks that don't return to center).")] public float deadzone = .2f;

    /// <summary>
    /// Update reads entries by position, for example 13 for fire and 6 for jump, so reordering
    /// entries changes which key drives which action.
    /// </summary>
    public KeyAction[] keyactions;

    public bool cantControl;

    public bool fireHold;

    /// <summary>
    /// Press flags are true only on the frame the key goes down, while hold flags stay true every
    /// frame it is held.
    /// </summary>
    public bool firePress;

    public bool reloadPress;

    public bool fireModePress;

    public bool jumpHold;

    public bool jumpPress;

    public bool crouchHold;

    public bool sprintHold;

    public bool zoomHold;

    public bool zoomPress;

    public bool leanLeftHold;

    public bool leanRightHold;

    public bool interactPress;

    public bool dropPress;

    public bool pausePress;

    public bool selectNextPress;

    public bool selectPrevPress;

    public bool primaryWeaponDown;

    public bool secondaryWeaponDown;

    public bool grenadeDown;

    public bool flashbangDown;

    public bool smokeGrenadeDown;

    public bool medkitDown;

    public bool blueteamCommandDown;

    public bool redteamCommandDown;

    public bool allFollowCommandDown;

    public bool leftHold;

    public bool rightHold;

    public bool forwardHold;

    public bool backHold;

    /// <summary>
    /// Holding both opposite keys gives 0.
    /// </summary>
    public float moveXButton;

    public float moveYButton;

    private Vector2 moveInput;

    private Vector2 lookInput;

    [HideInInspector]
    public float moveX;

    [HideInInspector]
    public float moveY;

    [HideInInspector]
    public float lookX;

    [HideInInspector]
    public float lookY;

    public static InputControl code;

    [HideInInspector]
    public float _sensitivityvolumen;

    [HideInInspector]
    public float _mapvolumen;

    [HideInInspector]
    public float _musicvolumen;

    [HideInInspector]
    public float _SFXvolumen;

    [HideInInspector]
    public float _Radiovolumen;

    [HideInInspector]
    public int _difficultyvolumen = -1;

    public bool _WorldCameraX;

    public bool _WorldCameraY;

    public bool _FPSCameraX;

    public bool _FPSCameraY;

    private void Awake()
    {
        // The first instance to wake becomes the shared one, and later instances leave it
        // unchanged.
        if (!code)
        {
            code = this;
        }
    }

    private void Start()
    {
    }

    private void Update()
    {
        // Uses the hold flags from the previous frame's poll further down, so key movement follows
        // a key press by one frame.
        if (leftHold && !rightHold)
        {
            moveXButton = -1f;
        }
        else if (rightHold && !leftHold)
        {
            moveXButton = 1f;
        }
        else
        {
            moveXButton = 0f;
        }
        if (forwardHold && !backHold)
        {
            moveYButton = 1f;
        }
        else if (backHold && !forwardHold)
        {
            moveYButton = -1f;
        }
        else
        {
            moveYButton = 0f;
        }
        moveInput = new Vector2(Input.GetAxis("Joystick Move X"), Input.GetAxis("Joystick Move Y"));
        if (moveInput.magnitude < deadzone)
        {
            moveInput = Vector2.zero;
        }
        else
        {
            // Scaling the unit direction by the remapped length runs output smoothly from 0 at the
            // deadzone edge to 1 at full tilt.
            moveInput = moveInput.normalized * ((moveInput.magnitude - deadzone) / (1f - deadzone));
        }
        // Acceleration runs per axis before the deadzone test, so at 60 fps a raw .4 on one axis
        // becomes .16 and falls inside a .2 deadzone.
        lookInput = new Vector2(AccelerateInput(Input.GetAxis("Joystick Look X")), AccelerateInput(Input.GetAxis("Joystick Look Y")));
        if (lookInput.magnitude < deadzone)
        {
            lookInput = Vector2.zero;
        }
        else
        {
            lookInput = lookInput.normalized * ((lookInput.magnitude - deadzone) / (1f - deadzone));
        }

        // Buttons and stick add before clamping, so a held key of 1 plus stick .5 gives 1.
        moveX = Mathf.Clamp(moveXButton + moveInput.x, -1f, 1f);
        moveY = Mathf.Clamp(moveYButton + moveInput.y, -1f, 1f);
        // Mouse deltas are neither clamped nor deadzoned.
        lookX = Input.GetAxisRaw("Mouse X") + lookInput.x;
        lookY = Input.GetAxisRaw("Mouse Y") + lookInput.y;

        // Inversion flips the combined mouse and stick value.
        if (Global.code && Global.code.uiSettings.invertX)
        {
            lookX *= -1f;
        }
        if (Global.code && Global.code.uiSettings.invertY)
        {
            lookY *= -1f;
        }
        // Keys are polled only while control is allowed and no GUI is open; otherwise the
        // direction holds are cleared, so the next frame's button axes are also 0.
        if (!cantControl && Global.code && !Global.code.onGUI)
        {
            leftHold = Input.GetKey(keyactions[9].keycode);
            rightHold = Input.GetKey(keyactions[10].keycode);
            forwardHold = Input.GetKey(keyactions[11].keycode);
            backHold = Input.GetKey(keyactions[12].keycode);
            firePress = Input.GetKeyDown(keyactions[13].keycode);
            fireHold = Input.GetKey(keyactions[13].keycode);
            zoomPress = Input.GetKeyDown(keyactions[14].keycode);
            zoomHold = Input.GetKey(keyactions[14].keycode);
            reloadPress = Input.GetKeyDown(keyactions[7].keycode);
            jumpHold = Input.GetKey(keyactions[6].keycode);
            jumpPress = Input.GetKeyDown(keyactions[6].keycode);
            crouchHold = Input.GetKey(keyactions[4].keycode);
            sprintHold = Input.GetKey(keyactions[5].keycode);
            leanLeftHold = Input.GetKey(keyactions[15].keycode);
            leanRightHold = Input.GetKey(keyactions[16].keycode);
            interactPress = Input.GetKeyDown(keyactions[8].keycode);
            primaryWeaponDown = Input.GetKeyDown(keyactions[0].keycode);
            secondaryWeaponDown = Input.GetKeyDown(keyactions[1].keycode);
            grenadeDown = Input.GetKeyDown(keyactions[2].keycode);
            medkitDown = Input.GetKeyDown(keyactions[3].keycode);
            flashbangDown = Input.GetKeyDown(keyactions[17].keycode);
            smokeGrenadeDown = Input.GetKeyDown(keyactions[18].keycode);
            blueteamCommandDown = Input.GetKeyDown(keyactions[19].keycode);
            redteamCommandDown = Input.GetKeyDown(keyactions[20].keycode);
            allFollowCommandDown = Input.GetKeyDown(keyactions[22].keycode);
            fireModePress = Input.GetKeyDown(keyactions[21].keycode);
        }
        else
        {
            moveX = 0f;
            moveY = 0f;
            leftHold = false;
            rightHold = false;
            forwardHold = false;
            backHold = false;
        }
    }

    private float AccelerateInput(float input)
    {
        // Squares the input while keeping its sign (.125 and 8 cancel), then scales by smoothed
        // frame time times 60, so input .5 gives .25 at 60 fps and about .5 at 30 fps.
        return .125f * input * (Mathf.Abs(input) * 8f) * Time.smoothDeltaTime * 60f;
    }
}
