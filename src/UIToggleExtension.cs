/*
 * Shows either the HOVER or the NORMAL child visual of a toggle, with optional shared localized
 * text. Awake resolves the children directly or under BTN_STATE. Start applies the text and the
 * look chosen by the public state, and other code can then switch the look with SetNormal and
 * SetHover.
 */
using UnityEngine;

public class UIToggleExtension : MonoBehaviour
{
	
    public string localizedText = string.Empty;
    public eButtonState state = eButtonState.None;
    
    private GameObject hoverGO;
    private GameObject normalGO;
    
	void Awake()
    {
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
        if (localizedText != string.Empty) {
            normalGO.GetComponent<SpriteText>().Text = Language.Get(localizedText);
            hoverGO.GetComponent<SpriteText>().Text = Language.Get(localizedText);
        }
        // Any state but Hover, including None, starts in the normal look.
        if (state == eButtonState.Hover)
        	SetHover();
        else
        	SetNormal();
	}
	
    public void SetNormal()
    {
        state = eButtonState.Normal;
        hoverGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
        normalGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
    }

    public void SetHover()
    {
        state = eButtonState.Hover;
        hoverGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
        normalGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
    }
	
	void SetLocalizeTextByKey(string textKey)
	{
	    // An empty key is ignored; otherwise the key is kept and both children show its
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
	void SetTextByForce(string text)
	{
		normalGO.GetComponent<SpriteText>().Text = text;
        hoverGO.GetComponent<SpriteText>().Text = text;
	}
}
