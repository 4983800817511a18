/*
 * Reads a horizontal drag on an on-screen wheel as a steering value from -1 to 1, feeds it to the
 * player car and rotates the wheel graphic to match. Start looks up the wheel objects, then
 * InitSteering sets visibility and updateRect builds the hit rect that GetSteeringVal tests
 * against. While active and unpaused, Update sends the previous frame's value and then reads a new
 * one, with m_fingerIndex tracking the touch that owns the wheel. The RRInput activity callback
 * hides the wheel and the touch callback shows it.
 */
using UnityEngine;

public class SteeringWheelController : MonoBehaviour
{
    const int FINGER_NONE = -1;
    public static SteeringWheelController INSTANCE = null;

    void Start()
    {
        INSTANCE = this;
        // steeringGO is the object that rotates to show the wheel, and its position also centres
        // the hit rect in updateRect.
        steeringGO = gameObject.transform.FindChild("HUD_STEERING").gameObject;

        m_steering = gameObject.transform.FindChild("HUD_STEERING/STEERING").GetComponent<UIStateToggleBtn>();

        m_carIndex = CAR_SPECS.GetCurrentCarIndex();
        m_currentCar = CAR_SPECS.GetCarUnlockOrder(m_carIndex);

        InitSteering();
        updateRect();
    }

    void Update()
    {
        if (m_steeringActive && GameController.GetInstance().GameCurrentState != GameState.GamePaused)
        {
            if (!m_playerRef && GameController.GetInstance())
                m_playerRef = GameController.GetInstance().GetPlayer();

            // The value applied here was read on the previous frame and is scaled by
            // CONST.STEERING_WHEEL_FACTOR; the new reading comes after it.
            m_playerRef.SteerInput(m_steeringVal * CONST.STEERING_WHEEL_FACTOR);

            m_steeringVal = GetSteeringVal();
            UpdateGraphics();
        }
    }

    void UpdateGraphics()
    {
        // Maps -1..1 to a z rotation of +90..-90 degrees; for example, a value of 0.5 turns the
        // wheel to -45.
        steeringGO.transform.localEulerAngles = new Vector3(0, 0, -m_steeringVal * 90.0f);
    }

    float GetSteeringVal()
    {
        float steeringVal = 0;

        // With the mouse, m_isActive is set only when a press lands inside the rect and is cleared
        // on release, so a drag that leaves the rect keeps steering and clamps at -1 or 1.
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0))
            {
                if (m_steeringRect.Contains(Input.mousePosition))
                    m_isActive = true;

                steeringVal = ScreenPosToSteeringVal(Input.mousePosition);
            }
            else
            {
                m_isActive = false;
            }
        }
        else
        {
            Vector3 touchPos = Vector3.zero;
            // Touch activity is rebuilt every frame. A touch inside the rect claims its finger,
            // the claimed finger keeps steering after it slides outside, and an ended or canceled
            // claimed finger frees it.
            m_isActive = false;


            for (int i = 0; i < Input.touchCount; ++i)
            {
                Touch touch = Input.GetTouch(i);
                touchPos = touch.position;
                if (touch.phase == TouchPhase.Began ||
                    touch.phase == TouchPhase.Stationary ||
                    touch.phase == TouchPhase.Moved)
                {
                    if (m_steeringRect.Contains(touchPos))
                    {
                        m_isActive = true;
                        m_fingerIndex = touch.fingerId;
                        break;
                    }
                    else
                    {
                        if (m_fingerIndex == touch.fingerId)
                        {
                            m_isActive = true;
                            break;
                        }
                    }
                }
                else
                {
                    if (m_fingerIndex == touch.fingerId)
                    {
                        if (touch.phase == TouchPhase.Ended ||
                            touch.phase == TouchPhase.Canceled)
                        {
                            m_fingerIndex = FINGER_NONE;
                            m_isActive = false;
                            break;
                        }
                    }
                }
            }

            // touchPos holds the touch where the loop stopped, or the last touch; when nothing
            // matched, m_isActive is false and the value is 0.
            steeringVal = ScreenPosToSteeringVal(touchPos);
        }

        return steeringVal;
    }

    /// <summary>
    /// Returns 0 when inactive, -1 left of the rect, 1 right of it, and a linear value between.
    /// Example: with rect x 100 and width 200, a touch at x 150 gives posX 50 and halfWidth 100, so
    /// the result is -0.5.
    /// </summary>
    float ScreenPosToSteeringVal(Vector2 screenPos)
    {
        if (m_isActive)
        {
            float halfWidth = m_steeringRect.width / 2.0f;
            float posX = screenPos.x - m_steeringRect.x;

            if (posX < 0)
                return -1;
            else if (posX > m_steeringRect.width)
                return 1;

            return (posX - halfWidth) / halfWidth;
        }

        return 0;
    }

    void OnGamePadOpen()
    {
        if (m_steeringActive && m_steering != null)
        {
            m_steeringActive = false;

            m_steering.Hide(true);
        }
    }

    void OnGamePadClose()
    {
        bool settingsActive = GAME_SETTINGS.SteeringType == eSteeringType.virtual_wheel;

        if (settingsActive && m_steering != null)
        {
            m_steeringActive = true;
            m_steering.Hide(false);
        }
    }

    void OnEnable()
    {
        if (RRInput.Instance)
        {
            RRInput.Instance.BindListenToActivity(OnActivity);
            RRInput.Instance.BindListenToTouch(OnTouch);
        }
    }

    void OnDisable()
    {
        if (RRInput.Instance)
        {
            RRInput.Instance.UnbindListenToActivity(OnActivity);
            RRInput.Instance.UnbindListenToTouch(OnTouch);
        }
    }

    /// <summary>
    /// A true argument is ignored; false hides the wheel until a touch brings it back.
    /// </summary>
    protected virtual void OnActivity(bool everHadActivity)
    {
        if (everHadActivity)
            return;

        OnGamePadOpen();
    }

    protected virtual void OnTouch()
    {
        // OnGamePadClose shows the wheel only while the virtual wheel steering type is selected.
        OnGamePadClose();
    }

    public void updateRect()
    {
        // The rect is centred on steeringGO, sized from the button and logged each time it is
        // rebuilt.
        m_steeringRect = GameUtil.CreateRectAroundUIShape(steeringGO.transform.position, m_steering.width, m_steering.height);
        Debug.Log("m_steeringRect: " + m_steeringRect);
    }

    public void InitSteering()
    {
        // The wheel is active only with the virtual wheel setting and no active controller.
        m_steeringActive = GAME_SETTINGS.SteeringType == eSteeringType.virtual_wheel;
        if (RRInput.AnyActiveController())
            m_steeringActive = false;

        m_steering.Hide(!m_steeringActive);
    }


    private GameObject steeringGO;

    private carController m_playerRef;
    private UIStateToggleBtn m_steering;

    private bool m_isActive;
    private int m_fingerIndex = FINGER_NONE;

    private float m_steeringVal;
    private float m_steeringWheelSensitivity;

    private Rect m_steeringRect;
    private Rect m_steeringRectExtra;

    bool m_steeringActive;

    int m_carIndex;
    eCarType m_currentCar;

}
