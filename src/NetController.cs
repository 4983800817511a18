/*
 * Keeps one persistent instance that runs WWW requests as coroutines, hands each finished request
 * to a callback, and can dispose the request in flight.
 */
using UnityEngine;
using System.Collections;

public class NetController : MonoBehaviour
{
    private static NetController instance = null;
    private WWW currentRequest = null;

    public delegate void Callback(WWW www);

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public static NetController GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// This must be started with StartCoroutine, and only the most recently started request is
    /// tracked for CancelRequest.
    /// </summary>
    public IEnumerator Call(WWW www, Callback callBackFunc)
    {
        currentRequest = www;
        yield return www;
        callBackFunc(www);
        currentRequest = null;
    }

    public void CancelRequest()
    {
        if(currentRequest != null)
        {
            currentRequest.Dispose();
        }
    }
}
