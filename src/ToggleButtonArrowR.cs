/*
 * Advances the parent toggle button to its next state on click, after registering itself as the
 * script the button invokes.
 */
using UnityEngine;

public class ToggleButtonArrowR : MonoBehaviour {
	
	private UIStateToggleBtn m_ToggleButton;
	
	void Start () {
		UIButton button = GetComponent<UIButton>();
		button.scriptWithMethodToInvoke = this.GetComponent("ToggleButtonArrowR") as MonoBehaviour;
		
		m_ToggleButton = transform.parent.gameObject.GetComponent<UIStateToggleBtn>();		
	}
	
	void onClick()
	{
		if (m_ToggleButton) {
			m_ToggleButton.ToggleState();
		}
	}
}
