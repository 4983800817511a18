/*
 * Swaps a button between its HOVER and NORMAL child visuals in response to pointer input, and can
 * fill both with the same localized text. Awake finds the children either directly or under
 * BTN_STATE, so the later methods rely on both being set.
 */
using UnityEngine;

public class UIButtonExtention : MonoBehaviour
{
    public string localizedText = string.Empty;
    
    private UIButton button;
    private GameObject hoverGO;
    private GameObject normalGO;
	private eButtonState state = eButtonState.None;
	
	void Awake()
    {
		button = GetComponent<UIButton>();
		Transform go = transform.FindChild("BTN_STATE");
		if (go == null) {
		    hoverGO = transform.FindChild("HOVER").gameObject;
		    normalGO = transform.FindChild("NORMAL").gameObject;		
		}
		else {
		    hoverGO = transform.FindChild("BTN_STATE/HOVER").gameObject;
		    normalGO = transform.FindChild("BTN_STATE/NORMAL").gameObject;		
		}
	}
	
	void Start()
	{
	    // An empty key leaves the existing text on both children.
	    if (localizedText != string.Empty) {
	        normalGO.GetComponent<SpriteText>().Text = Language.Get(localizedText);
            hoverGO.GetComponent<SpriteText>().Text = Language.Get(localizedText);
        }
        
        SetNormal();
        button.AddInputDelegate(OnInputChange);
	}
	
	/// <summary>
	/// Resets the look each time the object is enabled, so a button disabled while hovered comes
	/// back in its normal look. The null check skips this until both children are cached.
	/// </summary>
	void OnEnable()
	{
		if (hoverGO != null && normalGO != null)
			SetNormal();
	}
		
    void SetNormal()
    {
        state = eButtonState.Normal;
        hoverGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
        normalGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
    }

    void SetHover()
    {
        state = eButtonState.Hover;
        hoverGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
        normalGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
    }

	void OnInputChange(ref POINTER_INFO ptr)
	{
		// Press, move or drag highlights the button; release or tap, or the pointer leaving this
		// button, returns it to normal.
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
				SetNormal();
		}
        else if (ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF ||
			ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
        {
        	if (ptr.targetObj.Equals(button) && state == eButtonState.Hover)
	    			SetNormal();
        }
	}
	
	void SetLocalizeTextByKey(string textKey)
	{
	    // An empty key is ignored; otherwise the key is stored and both children show its
	    // translation.
	    if (textKey != string.Empty) {
	        localizedText = textKey;
	        normalGO.GetComponent<SpriteText>().Text = Language.Get(textKey);
            hoverGO.GetComponent<SpriteText>().Text = Language.Get(textKey);
        }
	}
	
	/// <summary>
	/// Sets raw text without translating it and leaves localizedText unchanged.
	/// </summary>
	public void SetTextByForce(string text)
	{
		normalGO.GetComponent<SpriteText>().Text = text;
        hoverGO.GetComponent<SpriteText>().Text = text;
	}
}
