/*
 * Compares the app's version with the latest one a server lists for this platform and build type,
 * and offers an update popup when the server's version is newer. CreateVersionCheck spawns a
 * persistent instance only on a local-network connection. Start sends the first request, and
 * Callback parses the XML reply into app_version. UpdateVersionCheck, called from elsewhere,
 * requests again after the interval or else rechecks the cached version. GotoMarket, the popup's
 * callback, opens the store page.
 */
using UnityEngine;

public class VersionCheck : MonoBehaviour
{
    /// <summary>
    /// Seconds of real time between server requests made by UpdateVersionCheck.
    /// </summary>
    public static float VERSION_CHECK_INTERVAL = 600;
    
    private static VersionCheck instance;
    public static VersionCheck GetInstance() { return instance; }

    private int m_lastJobId;
    private double lastInterval;
    private string platform_id = string.Empty;
    private string type_id = string.Empty;
    private string app_version = string.Empty;
    
    // Static call to create this object
    public static void CreateVersionCheck()
    {
        // Only a local-network connection creates the object; on any other connection state, no
        // check runs at all.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            GameObject go = new GameObject("_VersionCheck");
            go.AddComponent(typeof(VersionCheck));
        }
        else
        {
            Debug.Log("Type of connection: " + Application.internetReachability);
        }
    }
    
    // Awake is called before Start()
    void Awake()
    {
        //Create the Singleton
        instance = this;
        // Each new instance replaces the static reference, so GetInstance returns the last one
        // created.
        DontDestroyOnLoad(gameObject); //required if the new object is to be persistant
        Debug.Log("version check initialized");
    }
    
    // Use this for initialization
    void Start()
    {
        Debug.Log("version check started");
        // The job id is kept so that Callback can drop replies to older requests.
        m_lastJobId = ServerManager.INSTANCE.GetVersion(Callback);
        lastInterval = Time.realtimeSinceStartup;
    }
    
    void Callback(sServerResponse serverResp)
    {
        platform_id = CONST.APP_PLATFORM;
        type_id = CONST.APP_VERSION_TYPE;
        
        // The store target replaces the platform id that is matched against the XML.
        if(CONST.ANDROID_TARGET == CONST.AndroidTarget.Amazon)
        {
            platform_id = "amazon";
        }
        
        Debug.Log(serverResp.m_responseTime);
        WWW resultWWW = serverResp.m_resuestedWWW;
        
        if (resultWWW.error == null || resultWWW.error == string.Empty)
        {
            Debug.Log("Loaded following XML " + resultWWW.text);
            
            // A reply for any job but the latest, e.g. one overtaken by a later UpdateVersionCheck
            // request, is logged and ignored.
            if (m_lastJobId == serverResp.m_jobId)
            {
                try
                {
                    XMLParser xmlParser = new XMLParser();
                    XMLNode xmlNode = xmlParser.Parse(resultWWW.text);
                    XMLNodeList platformNodeList = xmlNode.GetNodeList("versions>0>platform");
                    
                    foreach (XMLNode item in platformNodeList)
                    {
                        if (item.GetValue("@id") == platform_id)
                        {
                            XMLNodeList typeNodeList = item.GetNodeList("type");
                            
                            foreach (XMLNode typeItem in typeNodeList)
                            {
                                if (typeItem.GetValue("@id") == type_id)
                                {
                                    XMLNodeList types = typeItem.GetNodeList("version");
                                    // The last listed version node is taken as the newest: with
                                    // three nodes, index is 2 and the path is version>2>@id.
                                    int index = types.Count -1;
                                    string lastElementId = typeItem.GetValue("version>" + index + ">@id");
                                    
                                    this.app_version = lastElementId;
                                    
                                    CheckAppVersion();
                                    
                                    break;
                                }
                            }
                        }
                    }
                    Debug.Log("platform_id: " + platform_id);
                }
                catch (System.Exception e)
                {
                    // Parse errors, and comparison errors raised from CheckAppVersion here, are
                    // logged rather than thrown.
                    Debug.Log(e.Message);
                }
            }
            else
            {
                Debug.LogWarning("Job id is different! ignoring the response. LastJod Id: " + m_lastJobId +
                    " Repsonsed Job Id: " + serverResp.m_jobId);
            }
            
        }
        else
        {
            Debug.Log("ERROR: \n---------------------------\n" + resultWWW.error);
        }
    }

    public void UpdateVersionCheck()
    {
        float curTime = Time.realtimeSinceStartup;
        
        // With the 600-second interval, a call 700 seconds after the last request sends a new one,
        // while a call at 300 seconds only reruns the comparison on the cached version.
        if (curTime > lastInterval  + VERSION_CHECK_INTERVAL)
        {
            m_lastJobId = ServerManager.INSTANCE.GetVersion(Callback);
            lastInterval = curTime;
        }
        else
        {
            CheckAppVersion();
        }
    }

    private void CheckAppVersion()
    {
        string local_version = CONST.APP_VERSION;
        Debug.Log("---- Local version: " + local_version + " ----");

        // With no version from the server yet, or no network, nothing is compared.
        if (!string.IsNullOrEmpty(app_version) && Application.internetReachability != NetworkReachability.NotReachable)
        {
            // Both strings need at least major.minor numeric parts; fewer parts or non-numbers
            // make the indexing or int.Parse throw.
            string[] baseVersions = local_version.Split('.');
            string[] serverVersions = app_version.Split('.');
            
            int baseMajor = int.Parse(baseVersions[0]);
            int baseMinor = int.Parse(baseVersions[1]);
            
            int serverMajor = int.Parse(serverVersions[0]);
            int serverMinor = int.Parse(serverVersions[1]);
            
            // Local 1.4 against server 2.0 or 1.5 shows the popup; against 1.4 or 0.9 it logs that
            // the latest version is in use.
            if (serverMajor > baseMajor)
            {
                PopUpController.INSTANCE.ShowInfoPopup(Language.Get("popup_app_update"),
                                                       Language.Get("popup_app_update_content"),
                                                       this, "GotoMarket", false);
            }
            else if (serverMinor > baseMinor && serverMajor >= baseMajor)
            {
                // Newest Version available
                PopUpController.INSTANCE.ShowInfoPopup(Language.Get("popup_app_update"),
                                                       Language.Get("popup_app_update_content"),
                                                       this, "GotoMarket", false);
            }
            else
            {
                Debug.Log("using latest version: " + app_version);
            }
            Debug.Log("baseMajor: " + baseMajor + " baseMinor: " + baseMinor +
                " serverMajor: " + serverMajor + " serverMinor: " + serverMinor);
        }
        else
        {
            Debug.Log("using latest version: " + app_version);
        }
    }

    /// <summary>
    /// Called by name from the update popup, so renaming it breaks the link; it opens the store
    /// only on a local-network connection, choosing the URL by Android target.
    /// </summary>
    private void GotoMarket()
    {
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            if (CONST.ANDROID_TARGET == CONST.AndroidTarget.Amazon)
            {
                Application.OpenURL(CONST.AMAZONE_URL);
            }
            else
            {
                Application.OpenURL(CONST.GOOGLE_PLAY_URL); // android
            }
        }
    }
}
