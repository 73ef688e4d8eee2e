/*
 * Wraps a FreeWheel ad plugin in one scene-wide Unity component. Awake keeps a single instance,
 * copies the ad IDs into private fields, registers OnFreeWheelMessage as the plugin callback and
 * sets server info for the chosen server. Each Request method either shows ads that are already
 * ready, or sets server info for its ad kind and requests ads; the plugin's SLOT_LOADED message
 * then calls ShowAds. A finished show and a failed request both raise OnVideoEnded.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class FreeWheelController : MonoBehaviour {
	private const string FW_PROD_URL = "bea4.v.fwmrm.net";
	private const int FW_PROD_NETWORK_ID = 0;
	private const string FW_PROD_PROFILE = "YOUR_FREEWHEEL_PROFILE";
	private const string FW_PROD_ASSET_ID = "YOUR_FREEWHEEL_ASSET_ID";

	private const string FW_DEMO_URL = "http://bea4.v.fwmrm.net";
	private const int FW_DEMO_NETWORK_ID = 0;
	private const string FW_DEMO_PROFILE = "YOUR_FREEWHEEL_PROFILE";
	private const string FW_DEMO_SITE_SECTION_PREROLL = "YOUR_FREEWHEEL_SITE_SECTION";
	private const string FW_DEMO_SITE_SECTION_LOADING = "YOUR_FREEWHEEL_SITE_SECTION";
	private const string FW_DEMO_SITE_SECTION_INCENTIVIZED = "YOUR_FREEWHEEL_SITE_SECTION";
	private const string FW_DEMO_ASSET_ID = "YOUR_FREEWHEEL_ASSET_ID";

	public enum FreeWheelServer{
		DEMO,
		PRODUCTION,
	};

	private enum FreeWheelAdType{
		PREROLL,
		LOADING,
	};

	public FreeWheelServer server;
	public string iOSProductionPrerollID;
	public string iOSProductionLoadingID;
	public string iOSIncentivizedID;
	public string androidProductionPrerollID;
	public string androidProductionLoadingID;
	public string androidIncentivizedID;
	
	private string fw_preroll;
	private string fw_loading;
	private string fw_incentivized;

	public GenericEventHandler OnVideoEnded;
	public static FreeWheelController instance = null;
	private static Dictionary<string,int> gw = null;
	//Awake is called before Start()
	void Awake() {
		//  Check if instantiations is null or
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy(gameObject);
			return;
		}
		// Must run before SetServerInfo, because the PRODUCTION branch reads fw_preroll.
		SetProfileIDs ();
		// Passes this GameObject's name and the callback method name; OnFreeWheelMessage below is
		// the method with that name.
		FreeWheel.Init(gameObject.name,"OnFreeWheelMessage");
		if(server.Equals(FreeWheelServer.DEMO)){
			FreeWheel.SetServerInfo(FW_DEMO_URL, FW_DEMO_NETWORK_ID, FW_DEMO_PROFILE, FW_DEMO_SITE_SECTION_PREROLL, FW_DEMO_ASSET_ID);
		}
		else if(server.Equals(FreeWheelServer.PRODUCTION)){
			FreeWheel.SetServerInfo(FW_PROD_URL, FW_PROD_NETWORK_ID, FW_PROD_PROFILE, fw_preroll, FW_PROD_ASSET_ID);
		}
	}

	public void OnFreeWheelMessage(string msg) {
		Debug.Log("FW: callback: " + msg);
		switch (msg) {
		case "SHOW_STARTED":
			break;
		// SHOW_ENDED and REQUEST_FAILED both raise OnVideoEnded, so listeners see a failed request
		// the same way as a finished video.
		case "SHOW_ENDED":
			if(OnVideoEnded != null){
				OnVideoEnded();
			}
			break;
		case "REQUEST_STARTED":
			break;
		case "REQUEST_ENDED":
			break;
		case "REQUEST_FAILED":
			if(OnVideoEnded != null){
				OnVideoEnded();
			}
			break;
		// Completes the request started in RequestAdType.
		case "SLOT_LOADED":
			FreeWheel.ShowAds();
			break;
		case "ERROR":
			break;
		// Any other message is logged as an error and otherwise ignored.
		default:
			Debug.LogError("Unknown FreeWheel callback: " + msg);
			break;
		}
	}

	public void RequestLoadingAd(){
		RequestAdType(fw_loading, FW_DEMO_SITE_SECTION_LOADING);
	}

	public void RequestPrerollAd(){
		RequestAdType(fw_preroll, FW_DEMO_SITE_SECTION_PREROLL);
	}

	public void RequestIncentivizedAd(){
		RequestAdType(fw_incentivized, FW_DEMO_SITE_SECTION_INCENTIVIZED);
	}

	/// <summary>
	/// Only the site section matching the server setting is used. If ads are already ready, both
	/// arguments are ignored and the loaded ads are shown.
	/// </summary>
	public void RequestAdType(string adType, string demoAdType){
		if (FreeWheel.IsReadyToPlayAds()) {
			//  Ready to show ads.
			FreeWheel.ShowAds();
		} else {
			//  (Re-)initialize FreeWheel to set the server and node information.
			if(server.Equals(FreeWheelServer.DEMO)){
				FreeWheel.SetServerInfo(FW_DEMO_URL, FW_DEMO_NETWORK_ID, FW_DEMO_PROFILE, demoAdType, FW_DEMO_ASSET_ID);
			}
			else if(server.Equals(FreeWheelServer.PRODUCTION)){
				FreeWheel.SetServerInfo(FW_PROD_URL, FW_PROD_NETWORK_ID, FW_PROD_PROFILE, adType, FW_PROD_ASSET_ID);
			}
			FreeWheel.RequestAds();
			//  FreeWheel.ShowAds() will be called, only the ad is requested successfully.
			//  (i.e. SLOT_LOADED event.).
		}
	}

	/// <summary>
	/// Copies the android IDs whatever the platform.
	/// </summary>
	void SetProfileIDs(){
		fw_preroll = androidProductionPrerollID;
		fw_loading = androidProductionLoadingID;
		fw_incentivized = androidIncentivizedID;
	}
}
