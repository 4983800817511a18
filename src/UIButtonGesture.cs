using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// A button that cycles through named child states, each with HOVER and NORMAL sub-objects, driven
/// by arrow children or by tapping and swiping on the button. Start hides all descendants but the
/// root, wires the UILeftButton and UIRightButton children to PrevItem and NextItem, and shows the
/// current state. The states come from AddState, and each step sends the new index to
/// scriptTocall.methodTocall.
/// </summary>
public class UIButtonGesture : MonoBehaviour
{
	public MonoBehaviour scriptTocall;
    public string methodTocall;
    
    /// <summary>
    /// Minimum pointer travel, in devicePos units, for a release to count as a swipe.
    /// </summary>
    private static float MIN_SWIPE_DELTA = 10;
    
    private GameObject m_currentState;
    
    private Dictionary<string, GameObject> m_stateList = new Dictionary<string, GameObject>();
	private eButtonState state = eButtonState.None;
    private UIButton button;
    private int m_currentIndex = 0;
    
	void Awake()
    {
	}
	
	void Start()
	{
       Transform left = null;
       Transform right =null;
       UIButton uiBtn = null;
            
        button = GetComponent<UIButton>();
        button.AddInputDelegate(OnInputChange);
        
        this.gameObject.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);		
        this.gameObject.SendMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
        
        left = this.gameObject.transform.FindChild("UILeftButton");
        if (left != null) {
        	uiBtn = left.gameObject.GetComponent<UIButton>();
        	// Points the arrow's invocation at this component, so a click on it calls PrevItem
        	// here by name.
        	uiBtn.scriptWithMethodToInvoke = this;
        	uiBtn.methodToInvoke = "PrevItem";
            uiBtn.Hide(false);
        }
        
        right = this.gameObject.transform.FindChild("UIRightButton");
        if (right != null) {
        	uiBtn = right.gameObject.GetComponent<UIButton>();
        	uiBtn.scriptWithMethodToInvoke = this;
        	uiBtn.methodToInvoke = "NextItem";
            uiBtn.Hide(false);    
        }
          
        SetToggleState(m_currentIndex);
        SetNormal();
        
	}
	
	/// <summary>
	/// Re-applies the current index and the normal look each time the object is enabled; with no
	/// states yet, this does nothing.
	/// </summary>
	void OnEnable()
	{
		SetToggleState(m_currentIndex);
		SetNormal();
	}
    
    public void AddState(string stateName) {
    	GameObject go = this.gameObject.transform.FindChild(stateName).gameObject;
    	// Duplicate names are skipped, but a missing child still throws before the check.
    	if (!m_stateList.ContainsKey(stateName))
    		m_stateList.Add(stateName, go);
    }
    
    public void SetToggleState(int index) {
    	if (m_stateList.Count > 0) {
    		m_currentIndex = index;
    		
    		List<string> names = new List<string>(m_stateList.Keys);
    		
    		// Indices follow the dictionary's key enumeration order, and an index outside
    		// 0..Count-1 throws.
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
			if (state == eButtonState.Hover) {
				// Measures travel from the press point to the release point. For example, a move
				// from x 100 to x 70 has a magnitude of 30, which is over 10, and its delta.x is
				// negative, so PrevItem runs. A travel of 10 or less counts as a tap and advances.
				Vector3 delta = ptr.devicePos - ptr.origPos;
				if (delta.magnitude > MIN_SWIPE_DELTA) {
					if (delta.x >= 0) {
						NextItem();
					}
					else {
						PrevItem();
					}
				}
				else {
					NextItem();
				}
				SetNormal();
			}
		}
        else if (ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF ||
			ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
        {
        	// Only leaving this button ends the hover.
        	if (ptr.targetObj.Equals(button) && state == eButtonState.Hover)
	    			SetNormal();
        }
	}
    
    void PrevItem () {
    	int count = m_stateList.Count;
    	if (count > 0) {
    		// Adding count keeps the operand non-negative, since C# % keeps the sign of the
    		// dividend: with four states, index 0 becomes 3.
    		m_currentIndex = (m_currentIndex-1 + count) % count;
    	}
    	SetToggleState(m_currentIndex);
    	// The callback fires even with no states, carrying the unchanged index.
    	if (scriptTocall != null && methodTocall != string.Empty)
	        scriptTocall.SendMessage(methodTocall, m_currentIndex, SendMessageOptions.DontRequireReceiver);
    }
    
    void NextItem () {
    	int count = m_stateList.Count;
    	if (count > 0) {
    		// Wraps forward, e.g. with four states index 3 becomes 0.
    		m_currentIndex = (m_currentIndex+1) % count;
    	}
    	SetToggleState(m_currentIndex);
    	if (scriptTocall != null && methodTocall != string.Empty)
	        scriptTocall.SendMessage(methodTocall, m_currentIndex, SendMessageOptions.DontRequireReceiver);
    }
    
    /// <summary>
    /// Only stores the index. Nothing changes on screen until the next SetToggleState, such as on
    /// enable, and the next step starts from this index.
    /// </summary>
    public void SetCurrentIndex(int index) {
    	m_currentIndex = index;
    }
}
