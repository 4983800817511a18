/*
 * Initializes globals and a device id, starts a license check only when the Android target value
 * is 0 and the cached license is pending, then loads the main menu one frame later.
 */
using UnityEngine;
using System.Collections;
public class RRIntroController : UIBase {
	
	public RRIntroController () : base () {}
		
	// Use this for initialization
	public override void Awake(){
		prefabName = "RR_INTRO";
		base.Awake ();
	}
	public override void Start(){
		CONST.InitGlobal();
        GameUtil.GetUUID();
        if((int)CONST.ANDROID_TARGET == 0 && GameUtil.CacheLicense() ==  eLicenseState.LVL_PENDING){
            Debug.Log("RRIntroController->Starting License checking!");
            CheckLVL.INSTANCE.StartChecking();        
        }else{
			
            Debug.Log("Licensed State: " + CONST.ANDROID_TARGET+"-"+GameUtil.CacheLicense()+"");
        }
        StartCoroutine(PlayVideos());
	}
	IEnumerator PlayVideos()
	{
		// Waits one frame before leaving the scene.
		yield return 0;
		ShowDmc2Intro();
	}
	void ShowDmc2Intro()
	{
		UIManager.instance.isMultitouchEnabled = false;
		Application.LoadLevel(CONST.MAIN_MENU);
	}
}
