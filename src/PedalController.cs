/*
 * Turns touches or mouse presses on two on-screen pedals into motor input for the player car.
 * Update runs the handler picked by the State setter: UpdateNone waits for a press, and
 * UpdateAccel or UpdateReverse drive the car each frame, then release it when the press ends.
 * IsGasPressed and IsReversePressed test the hit rects cached by updateRect and share
 * m_fingerIndex, so one finger owns a press. The RRInput activity callback hides the pedals, the
 * touch callback shows them again, and InitPedal sets the starting visibility.
 */
using UnityEngine;

public class PedalController : MonoBehaviour
{
    delegate void UpdateDel();

    const int FINGER_NONE = -1;
    public static PedalController INSTANCE = null;

    /// <summary>
    /// Setting the state also swaps m_UpdateDel to the matching per-frame handler, so each change
    /// decides which method Update runs on the next frame; a value outside the three cases keeps
    /// the previous handler.
    /// </summary>
    ePedalState State
    {
        set
        {
            m_state = value;
            switch (m_state)
            {
                case (ePedalState.None):
                {
                    m_UpdateDel = UpdateNone;
                    break;
                }
                case (ePedalState.Accel):
                {
                    m_UpdateDel = UpdateAccel;
                    break;
                }
                case (ePedalState.Reverse):
                {
                    m_UpdateDel = UpdateReverse;
                    break;
                }
            }
        }
    }

    void Start()
    {
        // INSTANCE stays null until Start has run.
        INSTANCE = this;
        State = ePedalState.None;

        m_gasPedal = GameUtil.FindChildByName(gameObject, "GASPEDAL").GetComponent<UIStateToggleBtn>();
        m_gasPedal.controlIsEnabled = false;
        m_reversePedal = GameUtil.FindChildByName(gameObject, "GASPEDAL_REVERSE_ARROW").GetComponent<UIStateToggleBtn>();
        m_reversePedal.controlIsEnabled = false;

        // InitPedal and updateRect both read the two buttons, so they must run after the lookups
        // above.
        InitPedal();
        updateRect();
    }

    void Update()
    {
        // Nothing runs while the pedals are inactive or the game is paused, so a held state is
        // neither advanced nor released in those frames.
        if (m_pedalActive && GameController.GetInstance().GameCurrentState != GameState.GamePaused)
        {
            // The player car is fetched lazily and cached, because the motion handlers call into
            // it every frame.
            if (!m_playerRef && GameController.GetInstance())
                m_playerRef = GameController.GetInstance().GetPlayer();

            if (m_UpdateDel != null)
                m_UpdateDel();

            UpdateGraphics();
        }
    }

    /// <summary>
    /// Gas is checked before reverse, so when both pedals are touched in the same frame the gas
    /// pedal wins; either check also records the finger that started the press.
    /// </summary>
    void UpdateNone()
    {
        if (IsGasPressed())
        {
            State = ePedalState.Accel;
        }
        else if (IsReversePressed())
        {
            State = ePedalState.Reverse;
        }
    }

    /// <summary>
    /// Full motor input is sent on every frame the gas stays held; on release a single zero value
    /// with the flag set to true is sent and the state returns to None.
    /// </summary>
    void UpdateAccel()
    {
        if (IsGasPressed())
        {
            m_playerRef.updateMotor(1.0f, false);
        }
        else
        {
            m_playerRef.updateMotor(0.0f, true);
            State = ePedalState.None;
        }
    }

    /// <summary>
    /// Works like UpdateAccel but sends -0.5 to the reverse motor while held.
    /// </summary>
    void UpdateReverse()
    {
        if (IsReversePressed())
        {
            m_playerRef.updateReverseMotor(-0.5f, false);
        }
        else
        {
            m_playerRef.updateReverseMotor(0.0f, true);
            State = ePedalState.None;
        }
    }

    void UpdateGraphics()
    {
        m_gasPedal.SetState((int)(m_state == ePedalState.Accel ? PEDAL_GRAPHIC_STATE.PEDAL_PRESSED : PEDAL_GRAPHIC_STATE.PEDAL_NORMAL));
        m_reversePedal.SetState((int)(m_state == ePedalState.Reverse ? PEDAL_GRAPHIC_STATE.PEDAL_PRESSED : PEDAL_GRAPHIC_STATE.PEDAL_NORMAL));
    }

    /// <summary>
    /// On the OSX editor, the OSX player or the Windows editor with the left mouse button held, the
    /// mouse position alone decides. Otherwise each touch is tested against m_gasRect and ret is
    /// overwritten per touch, so the result comes from the touch where the loop broke, or from the
    /// last touch. In None the first touch inside claims m_fingerIndex; in Accel only that finger
    /// counts; in Reverse any touch inside returns true.
    /// </summary>
    bool IsGasPressed()
    {
        bool ret = false;
        if ((Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsEditor) && Input.GetMouseButton(0))
        {
            ret = m_gasRect.Contains(Input.mousePosition);
        }
        else
        {
            for (int i = 0; i < Input.touchCount; ++i)
            {
                // Example in None: touch 0 lies outside and gives false, touch 1 lies inside and
                // gives true, so its fingerId is stored and the loop stops.
                ret = m_gasRect.Contains(Input.touches[i].position);

                if (ret)
                {
                    if (m_state == ePedalState.None)
                    {
                        m_fingerIndex = Input.touches[i].fingerId;
                        break;
                    }
                    else
                    {
                        if (m_state == ePedalState.Accel)
                        {
                            if (m_fingerIndex != Input.touches[i].fingerId)
                            {
                                ret = false;
                            }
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

        return ret;
    }

    /// <summary>
    /// Mirrors IsGasPressed with m_reverseRect and the Reverse state; m_fingerIndex is shared with
    /// the gas pedal, so whichever pedal starts a press from None owns it.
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
                    if (m_state == ePedalState.None)
                    {
                        m_fingerIndex = Input.touches[i].fingerId;
                        break;
                    }
                    else
                    {
                        if (m_state == ePedalState.Reverse)
                        {
                            if (m_fingerIndex != Input.touches[i].fingerId)
                            {
                                ret = false;
                            }
                            else
                                break;
                        }
                        //break, if gasButton do nothing and break 
                        else
                            break;
                    }
                }
            }
        }

        return ret;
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
    /// A true argument is ignored; false hides the pedals through OnGamePadOpen.
    /// </summary>
    protected virtual void OnActivity(bool everHadActivity)
    {
        if (everHadActivity)
            return;

        OnGamePadOpen();
    }

    /// <summary>
    /// Any touch shows the pedals again, but only while the pedal control type is selected.
    /// </summary>
    protected virtual void OnTouch()
    {
        OnGamePadClose();
    }

    void OnGamePadOpen()
    {
        if (m_pedalActive && m_gasPedal != null)
        {
            // A held pedal is let go, since Update no longer runs to release it.
            if (m_state == ePedalState.Accel)
                m_playerRef.updateMotor(0.0f, true);
            else if (m_state == ePedalState.Reverse)
                m_playerRef.updateReverseMotor(0.0f, true);
            // Going back to None here means the next activation starts from a fresh press.
            State = ePedalState.None;
            m_pedalActive = false;
            m_gasPedal.Hide(true);
            m_reversePedal.Hide(true);
        }
    }

    void OnGamePadClose()
    {
        bool settingsActive = GAME_SETTINGS.ControlType == eControlType.pedal;

        if (settingsActive && m_gasPedal != null)
        {
            m_pedalActive = true;
            m_gasPedal.Hide(false);
            m_reversePedal.Hide(false);
        }
    }

    public void InitPedal()
    {
        // The pedals start active only with the pedal control type and no active controller, and
        // their visibility follows that flag.
        m_pedalActive = GAME_SETTINGS.ControlType == eControlType.pedal;
        if (RRInput.AnyActiveController())
            m_pedalActive = false;

        m_gasPedal.Hide(!m_pedalActive);
        m_reversePedal.Hide(!m_pedalActive);
    }

    public void updateRect()
    {
        // The hit rects are built around each button's parent position. The press checks only read
        // these cached rects, so they must be rebuilt whenever the buttons move.
        m_gasRect = GameUtil.CreateRectAroundUIShape(m_gasPedal.transform.parent.position, m_gasPedal.width, m_gasPedal.height, 1.3f, 2.0f);
        m_reverseRect = GameUtil.CreateRectAroundUIShape(m_reversePedal.transform.parent.position, m_reversePedal.width, m_reversePedal.height, 1.3f, 2.0f);
    }


    private carController m_playerRef;

    private UIStateToggleBtn m_gasPedal;
    private UIStateToggleBtn m_reversePedal;

    private UpdateDel m_UpdateDel;
    private ePedalState m_state;
    private bool m_pedalActive;

    /// <summary>
    /// The finger that owns the current press, or FINGER_NONE until a touch claims it.
    /// </summary>
    private int m_fingerIndex = FINGER_NONE;

    private Rect m_gasRect;
    private Rect m_reverseRect;
}
