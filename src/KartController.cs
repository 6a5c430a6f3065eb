/*
 * Player driving input for the car. Touch zones (and a keyboard routine) set a steering direction
 * and a brake flag; each physics step then rotates the transform about a pivot and integrates a
 * throttle value in [-1, 1] that is passed to CarController.Move. Button rectangles arrive through
 * the LANROREX_StaticData.evtBndsButton event and are widened once all three are known. Steering
 * turns at half rate until one direction has been held longer than longPressTime. Touches are read
 * in OnGUI, and the state they set is used in FixedUpdate.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(CarController))]
public class KartController : MonoBehaviour
{
    private CarController car;
    public GUIText guitText;

    private float horizontalSpeed=2;
    private float horizontalBackSpeed=2;
    private float steerInput;
    private bool horizontalInputDown = false;
    public float accelSpeed=1;
    private float brakeSpeed = 10;
 /// <summary>
 /// Multiplies the seconds since steering started to give alpha in Correction.
 /// </summary>
 public float correctionDampSteering= 0.005f;
    private float accelBrakeInput=0;
    private bool isBraked;
    public bool accelerationAuto=true;    
    private bool isAccel;

    private int direction;
    public float leftCorrection;
    public float rightCorrection;
    public float correction;

    public bool autoBraking;
    private bool autoBrakingApplied;
    private float autoBrakingValue;

    public bool downVelocity;
    private bool downVelocityApplied;

    private Rigidbody _rigidbody;
    private Jumping _jumping;

    /// <summary>
    /// Local-space point the car rotates around when steering; by default it is behind and above
    /// the origin, and it is drawn as a yellow sphere.
    /// </summary>
    public Vector3 pivotPoint = new Vector3(0, 0.5f, -1);
    public float steeringSensitivity = 150;

    public bool pretenderMode=false;

    private float stop;
    private float alpha;

    private bool correctionOccurs;

    /// <summary>
    /// longPress turns true once the same non-zero direction has been reported for more than
    /// longPressTime seconds.
    /// </summary>
    private bool longPress;
    private float longPressTime = 0.1f;
    private float lastStartPressTime;

    private int lastDirection;

    public bool hadCollision=false;

    /// <summary>
    /// Screen rectangles of the on-screen buttons in GUI coordinates (origin at the top left),
    /// filled by getBtnBound.
    /// </summary>
    private Rect leftBtnZone;
    private Rect rightBtnZone;
    private Rect brakeBtnZone;

    /// <summary>
    /// Each flag turns true when its rectangle first arrives; ResizeButton waits for all three.
    /// </summary>
    private bool leftBtnZoneSet;
    private bool rightBtnZoneSet;
    private bool brakeBtnZoneSet;

   
    /// <summary>
    /// Subscribing in OnEnable and unsubscribing in OnDisable means a disabled kart receives no
    /// button bounds.
    /// </summary>
    void OnEnable() {
        LANROREX_StaticData.evtBndsButton += getBtnBound;
    }

    void OnDisable()
    {
        LANROREX_StaticData.evtBndsButton -= getBtnBound;
    }

    void Awake()
    {
        car = GetComponent<CarController>();
        _jumping = GetComponent<Jumping>();
        _rigidbody = GetComponent<Rigidbody>();
        
        leftBtnZoneSet = false;
        rightBtnZoneSet = false;
        brakeBtnZoneSet = false;
        
        accelBrakeInput = 0;
        
        // Automatic acceleration is forced on here, overriding any Inspector value.
        accelerationAuto = true;
    }

    private Boolean left;
    private Boolean right;
    private Boolean brake;

    private void leftButton(bool pressed)
    {
        Debug.Log("left::" + pressed);
        left = pressed;
        
    }

    private void rightButton(bool pressed)
    {
       right = pressed;

    }

    private void brakeButton(bool pressed)
    {
        brake = pressed;
    }

    /// <summary>
    /// MoveCar is skipped while stopTheCar is set, but Move is still called every step with the
    /// last throttle value.
    /// </summary>
    void FixedUpdate()
    {
        if(!car.stopTheCar)   MoveCar();
        car.Move(0, accelBrakeInput);
    }

    /// <summary>
    /// Left wins over right when both are held. With manual acceleration, Up sets isAccel; Down
    /// sets isBraked in either mode.
    /// </summary>
    void KeyboardInput()
    {
        isBraked = false;
        isAccel = false;
        horizontalInputDown = false;


        if (Input.GetKey(KeyCode.LeftArrow))
        {
            HorizontalInput(-1);
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            HorizontalInput(1);
        }
        else
        {
            HorizontalInput(0);
        }

        if (!accelerationAuto)
        {
            if (Input.GetKey(KeyCode.UpArrow))
            {
                isAccel = true;
            }
        }

        if (Input.GetKey(KeyCode.DownArrow))
        {
            isBraked = true;
        }
    }
    
    void OnGUI()
    {          
           InputGUI();
    }
    
    /// <summary>
    /// While jumping, neither steering nor throttle changes, so the car keeps its last throttle in
    /// the air.
    /// </summary>
    void MoveCar()
    {
        if (_jumping.isJumping)
        {
            return;
        }

        float sens;
        sens = steeringSensitivity;

        // A short press halves the turn rate: with sensitivity 150 and a fixed step of 0.02 s, a
        // short press turns 1.5 degrees per step and a long press 3.
        if (!longPress)
        {
            sens /= 2;
        }

        if (direction == -1)
        {
            // Rotation is around world up through the pivot, so the car swings about that point
            // rather than its own origin.
            transform.RotateAround(transform.TransformPoint(pivotPoint), Vector3.up,
             -sens * Time.fixedDeltaTime);

        }
        else if (direction == 1)
        {
            transform.RotateAround(transform.TransformPoint(pivotPoint), Vector3.up,
                sens * Time.fixedDeltaTime);

        }

        // In automatic mode, the throttle rises by accelSpeed per second unless braking lowers it
        // by brakeSpeed. With the defaults, going from 0 to full takes one second, and braking
        // from 1 to -1 takes 0.2 s.
        if (accelerationAuto)
        {
            if (isBraked)
            {
                accelBrakeInput -= brakeSpeed * Time.fixedDeltaTime;
            }
            else
            {
                accelBrakeInput += accelSpeed * Time.fixedDeltaTime;
            }
        }
        else if (!accelerationAuto)
        {
            if (isAccel)
            {
                accelBrakeInput += accelSpeed * Time.fixedDeltaTime;
            }
            if (isBraked)
            {
                accelBrakeInput -= brakeSpeed * Time.fixedDeltaTime;
            }
        }
        // With auto braking applied, the upper bound becomes 1 - autoBrakingValue; otherwise the
        // throttle stays within [-1, 1].
        if (autoBraking && autoBrakingApplied)
        {
            
            accelBrakeInput = Mathf.Clamp(accelBrakeInput,-1,1-autoBrakingValue);
        }
        else
        {
            accelBrakeInput = Mathf.Clamp(accelBrakeInput, -1, 1);
        }



    }


    /// <summary>
    /// One 1×1 texture and one style are shared by every GUIDrawRect call, so each call recolours
    /// the same texture instead of allocating a new one.
    /// </summary>
    private static Texture2D _staticRectTexture;
    private static GUIStyle _staticRectStyle;

    public static void GUIDrawRect(Rect position, Color color)
    {
        if (_staticRectTexture == null)
        {
            _staticRectTexture = new Texture2D(1, 1);
        }

        if (_staticRectStyle == null)
        {
            _staticRectStyle = new GUIStyle();
        }

        // Alpha is forced to one half whatever the caller passes, so the rectangle is always
        // translucent.
        color.a = 0.5f;
        _staticRectTexture.SetPixel(0, 0, color);
        _staticRectTexture.Apply();

        _staticRectStyle.normal.background = _staticRectTexture;

        GUI.Box(position, GUIContent.none, _staticRectStyle);
    }

    /// <summary>
    /// OnGUI can run more than once per frame, so the steering and brake flags are reset and
    /// rebuilt on each GUI event.
    /// </summary>
    void InputGUI()
    {

        horizontalInputDown = false;
        isBraked = false;

        int widthStrip = 200;
        int heightStrip = 80;
        int middelWidth = Screen.width - widthStrip * 2;

        // Each side strip is a third of the screen wide and half its height, ending heightStrip
        // pixels above the bottom. At 1920 × 1080, the left strip spans x 0–640 and y 460–1000,
        // and the right strip starts at x 1280.
        Rect rectMiddleLeft = new Rect(0,Screen.height-heightStrip- Screen.height/2, Screen.width/3, Screen.height/2);
        Rect rectMiddleRight = new Rect(Screen.width-Screen.width/3, Screen.height - heightStrip - Screen.height / 2, Screen.width / 3, Screen.height / 2);


        // With no touches, steering is released to straight ahead.
        if (Input.touches.Length == 0)
        {
           HorizontalInput(0);
        }


        foreach (Touch t in Input.touches)
        {

            Vector2 pos = t.position;
            // Touch positions have their origin at the bottom left; flipping y puts them in the
            // top-left space used by the rectangles.
            pos = new Vector2(pos.x, Screen.height - pos.y);

            // Each touch overwrites the direction, so with several touches the last one processed
            // decides it. A touch in neither side zone calls HorizontalInput(0), and a touch on
            // the left zone skips the brake test.
            if (leftBtnZone.Contains(pos) || rectMiddleLeft.Contains(pos))
            {
                HorizontalInput(-1);
                Debug.Log("Left");


                LANROREX_StaticData.MenuCanPressButton(StaticDataCollection.ButtonType.Left, true);

            }
            else
            {
                LANROREX_StaticData.MenuCanPressButton(StaticDataCollection.ButtonType.Left, false);

                if (rightBtnZone.Contains(pos) || rectMiddleRight.Contains(pos))
                {
                    HorizontalInput(1);
                    LANROREX_StaticData.MenuCanPressButton(StaticDataCollection.ButtonType.Right, true);
                }
                else
                {
                    LANROREX_StaticData.MenuCanPressButton(StaticDataCollection.ButtonType.Right, false);

                    HorizontalInput(0);
                }

               if (brakeBtnZone.Contains(pos))
                {
                    isBraked = true;
                    Debug.Log("brake");
                    LANROREX_StaticData.MenuCanPressButton(StaticDataCollection.ButtonType.Brake, true);

                }
                else
                {
                    LANROREX_StaticData.MenuCanPressButton(StaticDataCollection.ButtonType.Brake, false);
                }
            }
        }

    }

    /// <summary>
    /// A change of direction clears longPress and, for a non-zero direction, restarts the press
    /// timer. Repeating the same non-zero direction past longPressTime sets longPress. For example,
    /// pressing right at t = 2.00 gives longPress on the first call after t = 2.10. Releasing (0)
    /// keeps longPress false.
    /// </summary>
    void HorizontalInput(int direction)
    {
        if (lastDirection != direction)
        {
            longPress = false;

            if (direction != 0)
            {
                lastStartPressTime = Time.time;
            }


            lastDirection = direction;
        }
        else if (direction != 0 && Time.time - lastStartPressTime > longPressTime)
        {
            longPress = true;
        }


        this.direction = direction;
        horizontalInputDown = true;
    }

    /// <summary>
    /// alpha grows with the time since steering input began: stop records that moment, and 2 s held
    /// with 0.005 gives alpha 0.01. Releasing input resets alpha to 0.
    /// </summary>
    void Correction()
    {
 
        if (horizontalInputDown && !correctionOccurs)
        {
            stop = Time.time;
            Debug.Log("correction");
            correctionOccurs = true;
        }
        else if(!horizontalInputDown)
        {
            correctionOccurs = false;
        }


        if (correctionOccurs)
        {
            alpha = Time.time - stop;
            alpha *= correctionDampSteering;
           
        }
        else
        {
            alpha = 0;
        }
    }

    /// <summary>
    /// Without input, steerInput moves towards zero at horizontalBackSpeed per second and is
    /// clamped so it never crosses zero; 0.5 at speed 2 reaches 0 in 0.25 s. Mathf.Sign returns 1
    /// for zero, so the extra check keeps zero out of the positive branch.
    /// </summary>
    void HorizontalInputBack()
    {
        if (!horizontalInputDown)
        {
            if (Mathf.Sign(steerInput) == 1 && steerInput != 0)
            {
                steerInput -= horizontalBackSpeed * Time.deltaTime;

                steerInput = Mathf.Clamp(steerInput, 0f, 1f);
            }
            else if (Mathf.Sign(steerInput) == -1)
            {
                steerInput += horizontalBackSpeed * Time.deltaTime;
                steerInput = Mathf.Clamp(steerInput, -1f, 0f);
            }
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(transform.TransformPoint(pivotPoint), 0.2f);
    }

    /// <summary>
    /// The flag is set on contact with the Walls or Cars layers and nothing in this class clears
    /// it.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.gameObject.layer == LayerMask.NameToLayer("Walls") || collision.collider.gameObject.layer == LayerMask.NameToLayer("Cars"))
        {
            hadCollision = true;
        }
    }


    /// <summary>
    /// Stores the rectangle for the matching button and marks it received; other button types are
    /// ignored but still lead to a ResizeButton call.
    /// </summary>
    private void getBtnBound(StaticDataCollection.ButtonType bt, Rect rct)
    {
        switch (bt)
        {
            case StaticDataCollection.ButtonType.Left:
                leftBtnZone = rct;
                leftBtnZoneSet = true;
                break;
            case StaticDataCollection.ButtonType.Right:
                rightBtnZone = rct;
                rightBtnZoneSet = true;
                break;
            case StaticDataCollection.ButtonType.Brake:
                brakeBtnZone = rct;
                brakeBtnZoneSet = true;
                break;
        }
        ResizeButton();
    }

    /// <summary>
    /// Once all three rectangles are known, half the width not covered by the brake and two
    /// right-sized buttons is added to each side button. The right button grows leftwards by
    /// shifting x, so its right edge stays put; the left button grows rightwards. For example,
    /// screen 1920, brake 400 and right 500 give (1920 - 400 - 1000) / 2 = 260.
    /// </summary>
    private void ResizeButton()
    {
        if (leftBtnZoneSet && rightBtnZoneSet && brakeBtnZoneSet)
        {
            float diffwidth = (Screen.width - brakeBtnZone.width - rightBtnZone.width * 2) / 2;
            if (diffwidth > 0)
            {
                rightBtnZone.width += diffwidth;
                rightBtnZone.x -= diffwidth;
                leftBtnZone.width += diffwidth;
            }
        }
    }
}
