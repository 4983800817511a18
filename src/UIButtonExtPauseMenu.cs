/*
 * A button that cycles through named child states, each with HOVER and NORMAL sub-objects.
 * AddState registers the children, and Start hides everything but the root and shows state 0.
 * Pointer input moves the current state between hover and normal. A release or tap while hovered
 * advances to the next state and sends the new index to scriptTocall.methodTocall.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class UIButtonExtPauseMenu : MonoBehaviour
{
	public MonoBehaviour scriptTocall;
    public string methodTocall;
    
    private GameObject m_currentState;
    
    /// <summary>
    /// Indices map to keys in the dictionary's enumeration order.
    /// </summary>
    private Dictionary<string, GameObject> m_stateList = new Dictionary<string, GameObject>();
	private eButtonState state = eButtonState.None;
    private UIButton button;
    private int m_currentIndex = 0;
    
    public bool touchEnable = true;
	
	void Start()
	{
        button = GetComponent<UIButton>();
        button.AddInputDelegate(OnInputChange);
        
        // The broadcast hides this object and every descendant; the SendMessage after it shows
        // only the root, so each state stays hidden until it is selected.
        this.gameObject.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);		
        this.gameObject.SendMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
               
        SetToggleState(m_currentIndex);
	}
    
    public void AddState(string stateName) {
    	GameObject go = this.gameObject.transform.FindChild(stateName).gameObject;
    	// Throws on a missing child or on a name that was already added.
    	m_stateList.Add(stateName, go);
    }
    
    public void SetToggleState(int index) {
    	if (m_stateList.Count > 0) {
    		m_currentIndex = index;
    		
    		List<string> names = new List<string>(m_stateList.Keys);
    		
    		// An index outside 0..Count-1 throws here.
    		string key = names[index];
            if (m_currentState != null)
                m_currentState.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
    		m_currentState = m_stateList[key];
    		
    		SetNormal();
    	}
    }
    
        
    void SetNormal()
    {
        if (m_currentState != null) {
            state = eButtonState.Normal;
            m_currentState.transform.FindChild("HOVER").gameObject.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
            m_currentState.transform.FindChild("NORMAL").gameObject.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
        }
    }

    void SetHover()
    {
        if (m_currentState != null) {
            state = eButtonState.Hover;
            m_currentState.transform.FindChild("HOVER").gameObject.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
            m_currentState.transform.FindChild("NORMAL").gameObject.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
        }
    }
    
	void OnInputChange(ref POINTER_INFO ptr)
	{
		// With touchEnable off, every pointer event is ignored.
		if (!touchEnable) 
			return;
			
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS ||
			ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE ||
			ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
        {
            if (state == eButtonState.Normal)
                SetHover();
        }
		else if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE ||
			ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			if (state == eButtonState.Hover)
				NextItem();
			else if (state == eButtonState.Hover)
				SetNormal();
		}
        else if (ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF ||
			ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
        {
        	// Only leaving this button ends the hover.
        	if (ptr.targetObj.Equals(button) && state == eButtonState.Hover)
	    			SetNormal();
        }
	}
    
    public void NextItem () {
    	int count = m_stateList.Count;
    	if (count > 0) {
    		// Wraps, e.g. with three states index 2 becomes 0. With no states the callback below
    		// still fires with the unchanged index.
    		m_currentIndex = (m_currentIndex+1) % count;
    	}
    	SetToggleState(m_currentIndex);
    	if (scriptTocall != null && methodTocall != string.Empty)
	        scriptTocall.SendMessage(methodTocall, m_currentIndex, SendMessageOptions.DontRequireReceiver);
    }
    
    public void SetCurrentIndex(int index) {
    	m_currentIndex = index;
    	SetToggleState(m_currentIndex);
    }
}
