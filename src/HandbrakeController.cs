/*
 * Turns presses on the on-screen e-brake button, or on the controller brake key, into brake calls
 * on the player car once per unpaused frame. Start registers the shared instance and builds the
 * touch area around the EBRAKE toggle, and updateRect rebuilds that area after the layout moves.
 * The toggle's visual state follows whether the button is held.
 */
using UnityEngine;

public class HandbrakeController : MonoBehaviour 
{
	const int FINGER_NONE = -1;
	
	public static HandbrakeController INSTANCE = null;
	
	private carController m_playerRef;
	private UIStateToggleBtn m_button;
	private bool m_isActive = false;
	
	private Rect m_buttonRect;
	
	private int m_fingerIndex = FINGER_NONE;
	
	private void Start()
	{
		INSTANCE = this;
		
		m_button = GameUtil.FindChildByName(gameObject, "EBRAKE").GetComponent<UIStateToggleBtn>();
		m_button.controlIsEnabled = false;
		
		m_buttonRect = GameUtil.CreateRectAroundUIShape(m_button.transform.parent.position, m_button.width, m_button.height, 2.0f, 2.0f);
	}
	
	private void Update()
	{
		if(GameController.GetInstance().GameCurrentState != GameState.GamePaused)
		{
			if(!m_playerRef)
			{
				if(GameController.GetInstance())
				{
					m_playerRef = GameController.GetInstance().GetPlayer();
				}
			}
			
			// The car learns of the brake only on frames that begin active. A press is first just
			// recorded and is sent as true from the next frame on, and a release sends false once
			// before the controller goes quiet.
			if(m_isActive)
			{
				m_isActive = IsButtonPressed();
				
				m_playerRef.updateBrake(m_isActive);
			}
			else
			{
				m_isActive = IsButtonPressed();
			}
			
			UpdateGraphics();
		}
	}
	
	private void UpdateGraphics()
	{
		m_button.SetState(m_isActive ? 1 : 0);
	}
	
	private bool IsButtonPressed()
	{
		bool isPressedOnScreen = false;
		
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer)
		{
			if(Input.GetMouseButton(0))
			{
				isPressedOnScreen = m_buttonRect.Contains(Input.mousePosition);
				return isPressedOnScreen;
			}
		}
		
		// A touch inside the area claims the button with its finger id. While the button is
		// active, touches from other fingers do not count.
		for(int i = 0; i < Input.touchCount; ++i)
		{
			isPressedOnScreen = m_buttonRect.Contains(Input.touches[i].position);
			
			if(isPressedOnScreen)
			{
				if(!m_isActive)
				{
					m_fingerIndex = Input.touches[i].fingerId;
					break;
				}
				else if (m_isActive && m_fingerIndex != Input.touches[i].fingerId)
				{
					isPressedOnScreen = false;
				}
				else
				{
					break;
				}
			}
		}

		// With a controller connected, the Action7 key alone decides and overrides any touch
		// result.
		if (RRInput.AnyActiveController())
		{
			if (RRInput.Instance.GetKey(RRInput.eKey.Action7))
			{
				isPressedOnScreen = true;
			}
			else
			{
				isPressedOnScreen = false;
			}
		}

		return isPressedOnScreen;
	}
	
	public void updateRect()
	{
		m_buttonRect = GameUtil.CreateRectAroundUIShape(m_button.transform.parent.position, m_button.width, m_button.height, 2.0f, 2.0f);		
	}
}
