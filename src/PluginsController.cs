using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;
using System.Collections;

public class PluginsController : MonoBehaviour
{
	public static bool Activepopup=false;
	public static bool AndroidFBisActive=false;
	public static bool hasInitialized=false;
	
	public static PluginsController INSTANCE=null;
	
	#region Advertisement
	private static string REQUEST_URL = "http://ads.example/ads/md.request.php";
	#endregion
	
	#region Facebook
	private static float serverConnectionTimeout = 5.0f;
	private static bool isCheckingFB=false;
	#endregion
	
	#region IAB
	public static string productIdentifiers = KEYS.BUNDLE1+","+KEYS.BUNDLE2+ ","+KEYS.BUNDLE3+ ","+KEYS.BUNDLE4+ ","+KEYS.BUNDLE5+ ","+KEYS.BUNDLE6+ ","+KEYS.BUNDLE7 +","+KEYS.BUNDLE8;
	#endregion

	public static void SyncLitePlugin(){
		productIdentifiers=KEYS.BUNDLE1+","+KEYS.BUNDLE2+ ","+KEYS.BUNDLE3+ ","+KEYS.BUNDLE4+ ","+KEYS.BUNDLE5+ ","+KEYS.BUNDLE6+ ","+KEYS.BUNDLE7 +","+KEYS.BUNDLE8+","+KEYS.BUNDLE9;
	}
	
	private static Dictionary<ePlacementId, string> adPlacementIds = new Dictionary<ePlacementId, string>();
	
	void Awake(){
		INSTANCE=this;
		DontDestroyOnLoad(gameObject);
	}
	void Start(){
		//IAB
		GoogleIABManager.billingSupportedEvent += OnBillingSupported;
		GoogleIABManager.billingNotSupportedEvent += OnBillingNotSupported;
		//amazon
		AmazonIAPManager.onSdkAvailableEvent += OnSdkAvailable;
		AmazonIAPManager.onGetUserIdResponseEvent += OnGetUserIdResponse;
		AmazonIAPManager.itemDataRequestFailedEvent += OnItemDataRequestFailed;
		AmazonIAPManager.itemDataRequestFinishedEvent += OnItemDataRequestFinished;


		FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
		FacebookManager.loginFailedEvent += loginFailedEvent;
		
		TwitterManager.loginSucceededEvent += OnLoginSucceeded;
		TwitterManager.loginFailedEvent += OnLoginFailed;
	}
	public static void Initialize(){
		if(!hasInitialized){	
			Activepopup=false;	
			//analystics
			FlurryAndroid.onStartSession(KEYS.FURRY_KEY,false,false);

			INSTANCE.StartCoroutine(ChecFacebookAvailability());
			TwitterAndroid.init(KEYS.TW_KEY,KEYS.TW_SECRET);
		
			if(CONST.APP_RUN_COUNT == CONST.SHOW_POP_UP_AFTER){
				EtceteraAndroid.askForReviewNow(Language.Get("popup_rate_title"),Language.Get("popup_rate_message"),false);
			}
			//IAP initialization
			switch(CONST.ANDROID_TARGET){
			case CONST.AndroidTarget.GooglePlay:
				GoogleIAB.init(KEYS.BASE64_PUBLIC_KEY);
				PlayGameServices.authenticate();

				PlayGameServices.setWelcomeBackToastSettings(GPGToastPlacement.TopCenter,10);
				PlayGameServices.setAchievementToastSettings(GPGToastPlacement.TopCenter,10);
				
				GameObject gcmObj=new GameObject("GoogleCloudMessaging");
				gcmObj.AddComponent(typeof(GoogleCloudMessage));

				break;
			case CONST.AndroidTarget.Amazon:
				if(CONST.APP_TYPE==eAppType.lite){
					AmazonIAP.initiateItemDataRequest( new string[]{ KEYS.BUNDLE1,KEYS.BUNDLE2,KEYS.BUNDLE3,KEYS.BUNDLE4,KEYS.BUNDLE5,KEYS.BUNDLE6,KEYS.BUNDLE7,KEYS.BUNDLE8,KEYS.BUNDLE9 } );
				}
				else{
					AmazonIAP.initiateItemDataRequest( new string[]{ KEYS.BUNDLE1,KEYS.BUNDLE2,KEYS.BUNDLE3,KEYS.BUNDLE4,KEYS.BUNDLE5,KEYS.BUNDLE6,KEYS.BUNDLE7,KEYS.BUNDLE8} );
				}
				break;
			}
			
			//Advertisment initialization
			if(CONST.APP_TYPE==eAppType.lite){
				GameObject admanagerObj=new GameObject("_AdSystem");
				 
				Dictionary<ePlacementIdOld, string> placementIds = new Dictionary<ePlacementIdOld, string>()
				{
					{ ePlacementIdOld.MREC1_OLD, "YOUR_ADMOB_MREC1_UNIT_ID" },
					{ ePlacementIdOld.MREC2_OLD, "YOUR_ADMOB_MREC2_UNIT_ID" },
					{ ePlacementIdOld.PUBID_OLD, "YOUR_ADMOB_PUBLISHER_ID" },
					{ ePlacementIdOld.APPLOVIN_BANNER_OLD, "YOUR_APPLOVIN_BANNER_KEY" },
					{ ePlacementIdOld.CHARTBOOST_INTERSTITIAL_OLD, "YOUR_CHARTBOOST_INTERSTITIAL_ID" },
					{ ePlacementIdOld.APPLOVIN_INTREVIEW_OLD, "YOUR_APPLOVIN_INTREVIEW_KEY" },
					{ ePlacementIdOld.CHARTBOOST_INTREVIEW_OLD, "YOUR_CHARTBOOST_INTREVIEW_ID" },
					{ ePlacementIdOld.VUNGLE_VIDEO_OLD, "YOUR_VUNGLE_VIDEO_ID" },
					{ ePlacementIdOld.REVMOB_BANNER_OLD, "YOUR_REVMOB_BANNER_ID" },
					{ ePlacementIdOld.REVMOB_INTERSTITIAL_OLD, "YOUR_REVMOB_INTERSTITIAL_ID" },
					{ ePlacementIdOld.REVMOB_VIDEO_OLD, "YOUR_REVMOB_VIDEO_ID" },
					{ ePlacementIdOld.VUNGLE_TIMED_VIDEO_OLD, "YOUR_VUNGLE_TIMED_VIDEO_ID" },
				};
				
				Dictionary<ePlacementId, string> newPlacementIds = new Dictionary<ePlacementId, string>();
				GameObject newAdmanagerObject=new GameObject("_NewAdSystem");
				RRAdSystem adSystem=newAdmanagerObject.AddComponent<RRAndroidAdSystem>();
				newPlacementIds.Add(ePlacementId.BANNER_TOP, "YOUR_ADMOB_BANNER_TOP_UNIT_ID");
				newPlacementIds.Add(ePlacementId.MREC_MENU, "YOUR_ADMOB_MREC_MENU_UNIT_ID");
				newPlacementIds.Add(ePlacementId.MREC_PAUSE, "YOUR_ADMOB_MREC_PAUSE_UNIT_ID");
				newPlacementIds.Add(ePlacementId.INTERSTITIAL_GAMEOVER, "YOUR_ADMOB_INTERSTITIAL_GAMEOVER_UNIT_ID");
				newPlacementIds.Add(ePlacementId.BANNER_BOTTOM, "YOUR_ADMOB_BANNER_BOTTOM_UNIT_ID");
				newPlacementIds.Add(ePlacementId.INTERSTITIAL_START, "YOUR_ADMOB_INTERSTITIAL_START_UNIT_ID");
				newPlacementIds.Add(ePlacementId.INTERSTITIAL_EXIT, "YOUR_ADMOB_INTERSTITIAL_EXIT_UNIT_ID");
				newPlacementIds.Add(ePlacementId.INTERSTITIAL_PAUSE, "YOUR_ADMOB_INTERSTITIAL_PAUSE_UNIT_ID");
				adSystem.InitServerInfo("http://ads.example/ads/md.admob_status.php?pub=dmc2_lite_android");
				adSystem.Initialize("YOUR_ADMOB_PUBLISHER_ID", newPlacementIds);
				
				GameObject oldAdmanagerObject=new GameObject("_OldAdSystem");
				RRAdSystemOld adSystemOld=oldAdmanagerObject.AddComponent<RRAndroidAdSystemOld>();
				adSystemOld.Initialize(REQUEST_URL, placementIds);
			}
			hasInitialized=true;
		}
		else{
			//to re-register in case gcm is expired
			if(CONST.ANDROID_TARGET==CONST.AndroidTarget.GooglePlay){
				if(GoogleCloudMessage.IsCacheExpire()){
					GoogleCloudMessage.Register();
				}
			}
			#if UNITY_ANDROID
			if(AndroidFBisActive==false){
				INSTANCE.StartCoroutine(ChecFacebookAvailability());
			}
			#endif
		}
	}
	public void ReInitializeIAP(){
		switch(CONST.ANDROID_TARGET){
		case CONST.AndroidTarget.GooglePlay:
			GoogleIAB.init(KEYS.BASE64_PUBLIC_KEY);
			break;
		case CONST.AndroidTarget.Amazon:
			if(CONST.APP_TYPE==eAppType.lite){
				AmazonIAP.initiateItemDataRequest( new string[]{ KEYS.BUNDLE1,KEYS.BUNDLE2,KEYS.BUNDLE3,KEYS.BUNDLE4,KEYS.BUNDLE5,KEYS.BUNDLE6,KEYS.BUNDLE7,KEYS.BUNDLE8,KEYS.BUNDLE9 } );
			}
			else{
				AmazonIAP.initiateItemDataRequest( new string[]{ KEYS.BUNDLE1,KEYS.BUNDLE2,KEYS.BUNDLE3,KEYS.BUNDLE4,KEYS.BUNDLE5,KEYS.BUNDLE6,KEYS.BUNDLE7,KEYS.BUNDLE8 } );
			}
			break;
		}
	}
	public void RestoreIAP(){
		if(CONST.IAB_SUPPORTED){
			if(CONST.ANDROID_TARGET==CONST.AndroidTarget.GooglePlay){
				string[] products=null;
				if(CONST.APP_TYPE==eAppType.lite){
					products=new string[]{ KEYS.BUNDLE1,KEYS.BUNDLE2,KEYS.BUNDLE3,KEYS.BUNDLE4,KEYS.BUNDLE5,KEYS.BUNDLE6,KEYS.BUNDLE7,KEYS.BUNDLE8,KEYS.BUNDLE9 };
				}
				else{
					products=new string[]{ KEYS.BUNDLE1,KEYS.BUNDLE2,KEYS.BUNDLE3,KEYS.BUNDLE4,KEYS.BUNDLE5,KEYS.BUNDLE6,KEYS.BUNDLE7,KEYS.BUNDLE8 };
				}
				GoogleIAB.queryInventory(products);
			}
			else if(CONST.ANDROID_TARGET==CONST.AndroidTarget.Amazon){
				if(CONST.APP_TYPE==eAppType.lite){
					AmazonIAP.initiateItemDataRequest( new string[]{ KEYS.BUNDLE1,KEYS.BUNDLE2,KEYS.BUNDLE3,KEYS.BUNDLE4,KEYS.BUNDLE5,KEYS.BUNDLE6,KEYS.BUNDLE7,KEYS.BUNDLE8,KEYS.BUNDLE9 } );
				}
				else{
					AmazonIAP.initiateItemDataRequest( new string[]{ KEYS.BUNDLE1,KEYS.BUNDLE2,KEYS.BUNDLE3,KEYS.BUNDLE4,KEYS.BUNDLE5,KEYS.BUNDLE6,KEYS.BUNDLE7,KEYS.BUNDLE8 } );
				}
			}
		}
		else{
			ReInitializeIAP();
		}
	}
	#region GOOGLE_IAP, AMAZON_IAP EVENTS
	void OnBillingSupported(){
		Debug.Log("billingSupportedEvent! ");
		CONST.IAB_SUPPORTED=true;
		string[] products=null;
		if(CONST.APP_TYPE==eAppType.lite){
			products=new string[]{ KEYS.BUNDLE1,KEYS.BUNDLE2,KEYS.BUNDLE3,KEYS.BUNDLE4,KEYS.BUNDLE5,KEYS.BUNDLE6,KEYS.BUNDLE7,KEYS.BUNDLE8,KEYS.BUNDLE9 };
		}
		else{
			products=new string[]{ KEYS.BUNDLE1,KEYS.BUNDLE2,KEYS.BUNDLE3,KEYS.BUNDLE4,KEYS.BUNDLE5,KEYS.BUNDLE6,KEYS.BUNDLE7,KEYS.BUNDLE8 };
		}
		GoogleIAB.setAutoVerifySignatures(true);
		GoogleIAB.queryInventory(products);
	}
	void OnBillingNotSupported(string error){
		Debug.Log("billingNotSupportedEvent: " + error);
	}
	
	void OnSdkAvailable( bool isTestMode ){
		Debug.Log( "onSdkAvailableEvent. isTestMode: " + isTestMode );
		CONST.IAB_SUPPORTED=true;
	}

	
	void OnGetUserIdResponse( string userId ){
		Debug.Log( "onGetUserIdResponseEvent: " + userId );
	}
	
	
	void OnItemDataRequestFailed(){
		Debug.Log( "itemDataRequestFailedEvent" );
	}
	
	
	void OnItemDataRequestFinished( List<string> unavailableSkus, List<AmazonItem> availableItems ){
		Debug.Log( "itemDataRequestFinishedEvent. unavailable skus: " + unavailableSkus.Count + ", avaiable items: " + availableItems.Count );
	}
	#endregion
	#region FACEBOOK EVENTS
	void sessionOpenedEvent(){
		Debug.Log( GetType() + " Successfully logged in to Facebook" );
	}
	
	void loginFailedEvent( P31Error error ){
		Debug.Log( GetType() + " Facebook login failed: " + error );
	}
	#endregion
	#region TWITTER EVENTS
	void OnLoginSucceeded( string username )
	{
		Debug.Log( GetType() + " Successfully logged in to Twitter" );
	}
	
	
	void OnLoginFailed( string error )
	{
		Debug.Log( GetType() + " Twitter login failed: " + error );
	}
	
	
	void twitterInitializedEvent()
	{
		Debug.Log( "twitterInitializedEvent" );
	}
	#endregion
	#region FACEBOOK Availability Check
	private static IEnumerator ChecFacebookAvailability(){
		if(!isCheckingFB){
			isCheckingFB=true;
			string url="http://facebook.com";
			
			WWW www=new WWW(url);
			float timeCount=0;
			while(!www.isDone && timeCount<serverConnectionTimeout){
				timeCount+= Time.deltaTime;
				yield return 0;
			}
			if(www.error!=null || timeCount>=serverConnectionTimeout){
				Debug.Log("Facebook Not reachable: "+ www.error + " TimeCount: "+timeCount);
			}
			else{
				FacebookAndroid.init(true);
				Debug.Log("Initializing Facebook!");
				AndroidFBisActive=true;
			}
			www.Dispose();
			isCheckingFB=false;
		}
		yield return 0;
	}
	#endregion
}
