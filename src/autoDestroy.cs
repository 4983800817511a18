/*
 * Destroys its whole GameObject destroyTime seconds after Start, or at once when destroyMe is
 * called.
 */
using UnityEngine;

public class autoDestroy : MonoBehaviour
{
	public float destroyTime = 2.0f;
	
	// Use this for initialization
	void Start ()
    {	
		 Invoke("destroyMe", destroyTime);
	}
		
	public void destroyMe()
    {
		Object.Destroy(gameObject);
	}
}
