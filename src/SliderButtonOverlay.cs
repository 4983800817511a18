/*
 * Sets the parent slider's value from the mouse x while this button is pressed, e.g. x 220 gives
 * (220 - 20) / 400 - 0.1 = 0.4, clamped to 0..1.
 */
using UnityEngine;

public class SliderButtonOverlay : MonoBehaviour {
	private UISlider m_Slider;
	private UIButton m_Button;
	
	void Start () {
		m_Button = GetComponent<UIButton>();
		m_Slider = transform.parent.GetComponent<UISlider>();		
	}
	
	void Update () {
	}
	
	void onPress()
	{
		if( m_Slider && m_Button ) {
			m_Slider.Value = Mathf.Clamp((Input.mousePosition.x - 20)/400 - 0.1f, 0, 1);
		}
	}
}
