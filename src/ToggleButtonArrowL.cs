/*
 * Steps the parent toggle button back one state on click. From state 0 it wraps to the
 * second-to-last state, e.g. 2 when there are four.
 */
using UnityEngine;

public class ToggleButtonArrowL : MonoBehaviour {
	private UIStateToggleBtn m_ToggleButton;
	
	void Start () {
		UIButton button = GetComponent<UIButton>();
		button.scriptWithMethodToInvoke = this.GetComponent("ToggleButtonArrowL") as MonoBehaviour;
		m_ToggleButton = transform.parent.gameObject.GetComponent<UIStateToggleBtn>();	
	}
	
	void onClick()
	{
		if (m_ToggleButton) {
			int index = m_ToggleButton.StateNum;
			if(--index < 0) {
				index = m_ToggleButton.states.Length-2;
			}
			m_ToggleButton.SetToggleState(index);
		}
	}
}
