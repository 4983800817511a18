/*
 * Drives a UISlider directly from touch or mouse position and reports values by SendMessage to a
 * configured script. Awake finds the slider and the UICamera. Update waits until the slider has a
 * knob and builds the screen rect once. It then maps each press inside that rect to a 0..1 value,
 * sending the move callback while dragging and the release callback once when the press ends.
 * m_hasValue links the two: it is set when a value is taken and cleared when the release is sent.
 */
using UnityEngine;


public class UISliderExtention : MonoBehaviour
{
	MonoBehaviour m_scriptToCall = null;
	string m_methodToCallOnRelease = string.Empty;
	string m_methodToCallOnMove = string.Empty;
	UISlider m_slider = null;
	
	bool m_initialized = false;
	bool m_hasValue = false;
	
	Rect m_touchRect = new Rect(0, 0, 1, 1);
	
	Camera m_uiCamera = null;
	
	void Awake () {
		m_slider = gameObject.GetComponent<UISlider>();
		m_uiCamera = GameObject.Find("UICamera").GetComponent<Camera>();
	}
	
	void Update () {
		if (!m_initialized) {
			UIScrollKnob knob = m_slider.GetKnob();
			
			if (knob == null)
				return;
				
			Vector3 pos = transform.position;
			// Passes a point half the slider's width to the right of this object's position,
			// together with the camera, to build the screen-space touch rect.
			Vector3 newPos = new Vector3(pos.x + (m_slider.width/2), pos.y, pos.z);
			m_touchRect = GameUtil.CreateRectAroundUIShape(newPos, m_slider.width, m_slider.height, 1.0f, 1.0f, m_uiCamera);
			m_initialized = true;
			// The delegate is added inside the one-time setup, so it is registered only once.
			m_slider.AddInputDelegate(OnInputChange);
		}
		
		// Handle mobile input
		if (Input.touchCount > 0) {
			
			Vector2 touchPos = Vector2.zero;
			// Only the first touch is used.
			Touch touch = Input.GetTouch(0);
			
			
			touchPos = touch.position;
			if (m_touchRect.Contains(touchPos)) {

				float posOnSlider = touchPos.x - m_touchRect.x;
				
				if (posOnSlider >= 0.0f && posOnSlider <= m_touchRect.width) {
					// The value is the fraction across the rect, e.g. rect x 100 and width 200
					// with a touch at x 150 gives 0.25.
					float value = posOnSlider / m_touchRect.width;
					m_slider.Value = value;
					m_hasValue = true;
				}
				
				if (touch.phase == TouchPhase.Moved &&
					m_scriptToCall != null && 
					m_methodToCallOnMove != string.Empty)
					m_scriptToCall.SendMessage(m_methodToCallOnMove, m_slider.Value, SendMessageOptions.DontRequireReceiver);
			}
			
			if (touch.phase == TouchPhase.Canceled ||
				touch.phase == TouchPhase.Ended) {
				if (m_hasValue)
					OnSliderValue();
			}
		}
		else if (Input.anyKey) {
			if (Input.GetMouseButton(0)) {
				Vector2 mousePos = Input.mousePosition;
				if (m_touchRect.Contains(mousePos)) {
					float posOnSlider = mousePos.x - m_touchRect.x;
					
					if (posOnSlider >= 0.0f && posOnSlider <= m_touchRect.width) {
						float value = posOnSlider / m_touchRect.width;
						
						// The mouse path also sets defaultValue; the touch path does not.
						m_slider.defaultValue = value;
						m_slider.Value = value;
						m_hasValue = true;
					}
					
					if (m_hasValue &&
						m_scriptToCall != null && 
						m_methodToCallOnMove != string.Empty)
						m_scriptToCall.SendMessage(m_methodToCallOnMove, m_slider.Value, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		else if (Input.GetMouseButtonUp(0)) {
			// Reached once the button is up and no key is held; it sends the release callback only
			// if a value was taken.
			if (m_hasValue)
				OnSliderValue();
		}
	}
	
	
	void ChangeSliderValueBy(float valueBy)
	{
		float newValue = m_slider.Value + valueBy;
		// Keeps the value just inside the ends, e.g. 0.95 + 0.1 gives 0.99.
		newValue = Mathf.Clamp(newValue, 0.01f, 0.99f);
		
		m_slider.Value = newValue;
		if (m_scriptToCall != null && m_methodToCallOnRelease != string.Empty)
			m_scriptToCall.SendMessage(m_methodToCallOnRelease, m_slider.Value, SendMessageOptions.DontRequireReceiver);
	}
	
	public string CallbackOnRelease {
		set { m_methodToCallOnRelease = value; }
	}
	
	public string CallbackOnMove {
		set { m_methodToCallOnMove = value; }
	}
	
	public MonoBehaviour ScriptTocall {
		set { m_scriptToCall = value; }
	}
	
	public UISlider Slider {
		get { return m_slider; }
	}
	
	void OnInputChange(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ||
			ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE) {
			m_hasValue = false;
			if (m_scriptToCall != null && m_methodToCallOnRelease != string.Empty)
				m_scriptToCall.SendMessage(m_methodToCallOnRelease, m_slider.Value, SendMessageOptions.DontRequireReceiver);
			
			Debug.Log("OnInputChange.Value -> " + m_slider.Value);
		}
		
	}
	
	void OnSliderValue() 
	{
		m_hasValue = false;
		if (m_scriptToCall != null && m_methodToCallOnRelease != string.Empty)
			m_scriptToCall.SendMessage(m_methodToCallOnRelease, m_slider.Value, SendMessageOptions.DontRequireReceiver);
		Debug.Log("OnSliderValue.Value -> " + m_slider.Value);
	}
}
