/*
 * Shows one of several localized strings on a button and steps through them with the left and
 * right arrow children or by tapping the button itself. Awake caches the HOVER and NORMAL texts
 * and the arrows. Start shows the first string and wires the three input delegates, and
 * currentIndex holds which string is shown.
 */
using UnityEngine;

public class UIButtonExtentionMulti : MonoBehaviour
{
	public string[] LocalizedStrings;
	
    private int currentIndex = 0;
    
    private UIButton button;
    private UIButton leftButton;
    private UIButton rightButton;
    
    private SpriteText hoverText;
    private SpriteText normalText;
    
    void Awake()
	{
		button = GetComponent<UIButton>();
        hoverText = transform.FindChild("HOVER").gameObject.GetComponent<SpriteText>();
        normalText = transform.FindChild("NORMAL").gameObject.GetComponent<SpriteText>();
        leftButton = transform.FindChild("UILeftButton").gameObject.GetComponent<UIButton>();
        rightButton = transform.FindChild("UIRightButton").gameObject.GetComponent<UIButton>();
        
        SetNormal();
	}
	
	void Start()
	{
        if (LocalizedStrings.Length > 0) {
            SetText(0);
        }
        
        button.AddInputDelegate(OnInputChange);
        leftButton.AddInputDelegate(OnLeft);
        rightButton.AddInputDelegate(OnRight);
	}
	
    void SetNormal()
    {
        hoverText.Hide(true);
        normalText.Hide(false);
    }

    void SetHover()
    {
        hoverText.Hide(false);
        normalText.Hide(true);
    }
    
	void OnInputChange(ref POINTER_INFO ptr)
	{
		// A tap on the main button advances like the right arrow before the hover look is set
		// below.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			OnRight(ref ptr);
		}
		
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS ||
			ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ||
			ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE)
		{
			
				SetHover();
		}
		else if ((ptr.evt == POINTER_INFO.INPUT_EVENT.NO_CHANGE) && ((UIButton)ptr.targetObj == button))
        {
        	SetHover();
        }
        else
        {
        	SetNormal();
        }
	}
    
    void OnLeft(ref POINTER_INFO ptr)
    {
        // Only taps step through the strings; other arrow events are ignored.
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
            return;
            
            
		if (--currentIndex < 0) {
			// Wraps from the first string to the last; an empty list gives -1, which SetText ignores.
			currentIndex = LocalizedStrings.Length - 1;
		}
		
		SetText(currentIndex);
    }
    
    void OnRight(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
            return;
            
            
		// Wraps past the end, e.g. with three strings index 2 becomes 0.
		if (++currentIndex >= LocalizedStrings.Length) {
			currentIndex = 0;
		}
		
		SetText(currentIndex);
    }
    
    void SetText(int index) 
    {
		// With no strings there is nothing to index, so both texts stay as they are.
		if (LocalizedStrings.Length == 0)
			return;
		hoverText.Text = Language.Get(LocalizedStrings[index]);
		normalText.Text = Language.Get(LocalizedStrings[index]);
    }
}
