/*
 * Drives the player car from a vertical throttle bar and a reverse button, in one of two visual
 * styles. InitThrottleBar picks the style's widgets and builds the hit rects. The State setter
 * swaps the handler run by Update: UpdateNone waits for input, UpdateAcceleration sends the bar
 * reading to the motor, and UpdateReverse holds reverse until release. GetThrottleNorm and
 * IsReversePressed share m_fingerIndex, so one finger owns a press. UpdateGraphics quantises the
 * reading for the bar, the RRInput activity callback hides the widgets, and the touch callback
 * shows them.
 */
using UnityEngine;

public class ThrottleController : MonoBehaviour
{
    delegate void UpdateDel();

    const int FINGER_NONE = -1;
    /// <summary>
    /// Marks m_fingerIndex as owned by the mouse; the mouse paths never compare it with touch ids.
    /// </summary>
    const int MOUSE_FINGER_INDEX = 50;
    /// <summary>
    /// m_throttleWidthMult is passed to both hit rect builds in updateRect, and m_throttleMinVal is
    /// added to the bar reading before it reaches the motor.
    /// </summary>
    const float m_throttleWidthMult = 2.5f;
    const float m_throttleMinVal = 0.2f;

    public static ThrottleController INSTANCE = null;

    /// <summary>
    /// Setting the state swaps the per-frame handler and redraws at once, so m_reverseButton and
    /// m_throttleBar must exist before the first assignment.
    /// </summary>
    eThrottleState State
    {
        get
        {
            return m_state;
        }
        set
        {
            m_state = value;
            switch (m_state)
            {
                case (eThrottleState.None):
                {
                    m_UpdateDel = UpdateNone;
                    break;
                }
                case (eThrottleState.Acceleration):
                {
                    m_UpdateDel = UpdateAcceleration;
                    break;
                }
                case (eThrottleState.Reverse):
                {
                    m_UpdateDel = UpdateReverse;
                    break;
                }
            }
            UpdateGraphics();
        }
    }

    void Start()
    {
        INSTANCE = this;
        InitThrottleBar();
        // This must follow InitThrottleBar because the State setter redraws the bar and button
        // that InitThrottleBar looks up.
        State = eThrottleState.None;

        // Repeats the controller check so that both widgets end up hidden when a controller is
        // already active.
        if (RRInput.AnyActiveController())
        {
            m_throttleActive = false;
            m_throttleBar.Hide(true);
            m_reverseButton.Hide(true);
        }
    }

    void UpdateGraphics()
    {
        m_reverseButton.SetState((int)(m_state == eThrottleState.Reverse ?
                                        THROTTLE_GRAPHIC_STATE.REVERSE_PRESSED :
                                        THROTTLE_GRAPHIC_STATE.REVERSE_NORMAL));

        // Readings above 0.8 show as full, and the bar moves in fifteenths. Style A: 0.5 gives
        // 8.5, truncated to 8, so the value is 8/15 = 0.533, and full gives 16/15. Style B: 0.5
        // gives 7.5, truncated to 7, so the value is 7/15*0.87+0.17 = 0.576, and full gives 1.04.
        if (m_throttleNorm > 0)
        {
            float outputVal = 0.0f;
            float powVal = (m_throttleNorm > 0.8f ? 1.0f : m_throttleNorm);

            if (GAME_SETTINGS.ThrottleStyle == eThrottleStyle.style_a)
            {
                outputVal = powVal * 15.0f + 1.0f;

                m_throttleBar.Value = (int)outputVal / 15.0f;
            }
            else
            {
                outputVal = powVal * 15.0f;

                m_throttleBar.Value = (int)outputVal / 15.0f * 0.87f + 0.17f;
            }
        }
        else
        {
            m_throttleBar.Value = 0.0f;
        }
    }

    void Update()
    {
        if (m_throttleActive && GameController.GetInstance().GameCurrentState != GameState.GamePaused)
        {
            if (!m_playerRef && GameController.GetInstance())
                m_playerRef = GameController.GetInstance().GetPlayer();

            if (m_UpdateDel != null)
                m_UpdateDel();

            // Redraws only when the reading changed; state changes redraw through the State setter
            // instead.
            if (m_lastThrottleNorm != m_throttleNorm)
                UpdateGraphics();

            m_lastThrottleNorm = m_throttleNorm;
        }
    }

    void UpdateNone()
    {
        // Reverse is checked first, so it wins over the bar when both are touched.
        if (IsReversePressed())
        {
            State = eThrottleState.Reverse;
        }
        else
        {
            // The reading is clamped to 0..1, and any positive value starts acceleration;
            // m_throttleNorm keeps it for the first UpdateAcceleration call.
            m_throttleNorm = (Mathf.Clamp(GetThrottleNorm(), 0, 1));

            if (m_throttleNorm > 0)
            {
                State = eThrottleState.Acceleration;
            }
        }
    }

    void UpdateAcceleration()
    {
        // The motor gets the previous reading plus 0.2, capped at 1: a reading of 0.5 sends 0.7
        // and 0.9 sends 1.0, so a held bar always gives at least 0.2.
        m_playerRef.updateMotor(Mathf.Min(m_throttleNorm + m_throttleMinVal, 1.0f), false);
        m_throttleNorm = (GetThrottleNorm());

        // A zero reading frees the finger, stops the motor once and goes back to None.
        if (m_throttleNorm == 0)
        {
            m_fingerIndex = FINGER_NONE;
            m_playerRef.updateMotor(0.0f, true);
            State = eThrottleState.None;
        }
    }

    void UpdateReverse()
    {
        // Reverse input is sent before the check, so the frame on which the button is let go still
        // sends -0.5 once, followed by the zero release.
        m_playerRef.updateReverseMotor(-0.5f, false);

        if (!IsReversePressed())
        {
            m_fingerIndex = FINGER_NONE;
            m_playerRef.updateReverseMotor(0.0f, true);
            State = eThrottleState.None;
        }
    }

    /// <summary>
    /// Same finger rules as the pedal checks: in None the first touch inside claims m_fingerIndex,
    /// in Reverse only that finger counts, and in Acceleration any touch inside returns true. The
    /// result comes from the touch where the loop stopped, or from the last touch.
    /// </summary>
    bool IsReversePressed()
    {
        bool ret = false;
        if ((Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsEditor) && Input.GetMouseButton(0))
        {
            ret = m_reverseRect.Contains(Input.mousePosition);
        }
        else
        {
            for (int i = 0; i < Input.touchCount; ++i)
            {
                ret = m_reverseRect.Contains(Input.touches[i].position);

                if (ret)
                {
                    if (m_state == eThrottleState.None)
                    {
                        m_fingerIndex = Input.touches[i].fingerId;
                        break;
                    }
                    else
                    {
                        if (m_state == eThrottleState.Reverse)
                        {
                            if (m_fingerIndex != Input.touches[i].fingerId)
                                ret = false;
                            else
                                break;
                        }
                        //break, if throttle do nothing and break 
                        else
                            break;
                    }
                }
            }
        }

        return ret;
    }

    float GetThrottleNorm()
    {
        float norm = 0;

        // The mouse path reads the position whenever the left button is held, even outside the
        // bar, where the reading is 0.
        if ((Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsEditor) && Input.GetMouseButton(0))
        {
            norm = ScreenPosToThrottleNorm(Input.mousePosition);
            m_fingerIndex = MOUSE_FINGER_INDEX;
        }
        else
        {
            for (int i = 0; i < Input.touchCount; ++i)
            {
                // Example in None: a touch reading 0.4 claims its finger and stops the loop with
                // 0.4.
                norm = ScreenPosToThrottleNorm(Input.touches[i].position);

                if (norm > 0)
                {
                    if (m_state == eThrottleState.None)
                    {
                        m_fingerIndex = Input.touches[i].fingerId;
                        break;
                    }
                    else
                    {
                        if (m_state == eThrottleState.Acceleration)
                        {
                            // When another finger touches the bar during acceleration, its norm is
                            // dropped and the loop goes on to check the remaining touches.
                            if (m_fingerIndex != Input.touches[i].fingerId)
                                norm = 0;
                            else
                                break;
                        }
                        //break, if reverseButton do nothing and break 
                        else
                            break;
                    }
                }
            }
        }

        return norm;
    }

    /// <summary>
    /// Inside the bar rect the reading is the distance from its y edge over its height, so with y
    /// 100, height 200 and a touch at y 150 it is 0.25. Inside the strip above the bar it is 1, and
    /// elsewhere 0.
    /// </summary>
    float ScreenPosToThrottleNorm(Vector2 screenPos)
    {
        if (m_throttleRect.Contains(screenPos))
        {
            return Mathf.Abs(screenPos.y - m_throttleRect.y) / m_throttleRect.height;
        }
        else if (m_throttleRectAbove.Contains(screenPos))
        {
            return 1.0f;
        }

        return 0;
    }

    public void OnGamePadOpen()
    {
        if (m_throttleActive && m_throttleBar != null)
        {
            // A held bar or reverse button is let go, since Update no longer runs to release it.
            if (m_state == eThrottleState.Acceleration)
                m_playerRef.updateMotor(0.0f, true);
            else if (m_state == eThrottleState.Reverse)
                m_playerRef.updateReverseMotor(0.0f, true);
            State = eThrottleState.None;
            m_throttleActive = false;
            m_throttleBar.Hide(true);
            m_reverseButton.Hide(true);
        }
    }

    void OnGamePadClose()
    {
        // A touch brings the widgets back only while the throttle control type is selected.
        bool settingsActive = GAME_SETTINGS.ControlType == eControlType.throttle;

        if (settingsActive && m_throttleBar != null)
        {
            m_throttleActive = true;
            m_throttleBar.Hide(false);
            m_reverseButton.Hide(false);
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

    protected virtual void OnActivity(bool everHadActivity)
    {
        if (everHadActivity)
            return;

        OnGamePadOpen();
    }

    protected virtual void OnTouch()
    {
        OnGamePadClose();
    }

    /// <summary>
    /// The other style's bar and reverse button are hidden first, so only one set can show. The
    /// fields then point at the chosen set, which updateRect reads.
    /// </summary>
    public void InitThrottleBar()
    {
        m_throttleActive = GAME_SETTINGS.ControlType == eControlType.throttle;

        string chosenBarName;
        string unusedBarName;
        string chosenReverseButtonName;
        string unusedReverseButtonName;
        if (GAME_SETTINGS.ThrottleStyle == eThrottleStyle.style_a)
        {
            chosenBarName = "THROTTLEBAR_A";
            chosenReverseButtonName = "THROTTLE_REVERSE_ARROW_A";
            unusedBarName = "THROTTLEBAR_B";
            unusedReverseButtonName = "THROTTLE_REVERSE_ARROW_B";
        }
        else
        {
            chosenBarName = "THROTTLEBAR_B";
            chosenReverseButtonName = "THROTTLE_REVERSE_ARROW_B";
            unusedBarName = "THROTTLEBAR_A";
            unusedReverseButtonName = "THROTTLE_REVERSE_ARROW_A";
        }

        m_throttleBar = GameUtil.FindChildByName(gameObject, unusedBarName).GetComponent<UIProgressBar>();
        m_reverseButton = GameUtil.FindChildByName(gameObject, unusedReverseButtonName).GetComponent<UIStateToggleBtn>();

        m_throttleBar.Hide(true);
        m_reverseButton.Hide(true);

        m_throttleBar = GameUtil.FindChildByName(gameObject, chosenBarName).GetComponent<UIProgressBar>();
        m_reverseButton = GameUtil.FindChildByName(gameObject, chosenReverseButtonName).GetComponent<UIStateToggleBtn>();

        m_throttleBar.Hide(!m_throttleActive);
        m_reverseButton.Hide(!m_throttleActive);

        updateRect();

        // The controller check comes after the first hide, so with a controller active the bar
        // ends up hidden by the line below.
        if (RRInput.AnyActiveController())
            m_throttleActive = false;

        m_throttleBar.Hide(!m_throttleActive);
    }

    public void updateRect()
    {
        m_reverseRect = GameUtil.CreateRectAroundUIShape(m_reverseButton.transform.parent.position, m_reverseButton.width, m_reverseButton.height, m_throttleWidthMult, 3.0f);
        m_throttleRect = GameUtil.CreateRectAroundUIShape(m_throttleBar.transform.parent.position, m_throttleBar.height, m_throttleBar.width, m_throttleWidthMult);

        // The strip above the bar shares its x and width, starts at its top edge and is 100 units
        // tall, so touches that overshoot the top read as full throttle.
        m_throttleRectAbove.x = m_throttleRect.x;
        m_throttleRectAbove.y = m_throttleRect.y + m_throttleRect.height;
        m_throttleRectAbove.width = m_throttleRect.width;
        m_throttleRectAbove.height = 100;
    }

    private carController m_playerRef;

    private UIProgressBar m_throttleBar;
    private UIStateToggleBtn m_reverseButton;

    private float m_throttleNorm;
    private float m_lastThrottleNorm;

    private UpdateDel m_UpdateDel;
    private eThrottleState m_state;

    private int m_fingerIndex = FINGER_NONE;

    private Rect m_throttleRect;
    private Rect m_throttleRectAbove;
    private Rect m_reverseRect;

    /// <summary>
    /// Gates Update. It is set from the control type and cleared by an active controller or by the
    /// activity callback.
    /// </summary>
    bool m_throttleActive;

}
