/*
 * Each frame, any key or RRInput key press sends targetMessage to targetListener, if one is set,
 * then removes this component so the skip fires once.
 */
using UnityEngine;

public class TouchToSkip : MonoBehaviour
{
    public GameObject targetListener;
    public string targetMessage;
    
    void Update()
    {
        bool pressed = false;

        if (Input.anyKey  ||  RRInput.Instance.AnyKey())
        {
           	pressed = true;
        }

        if (pressed)
        {
            Skip();
        }
    }
    
    public void Skip()
    {
        if(targetListener)
        {
            targetListener.SendMessage(targetMessage);
        }
        Destroy(this);
    }
}
