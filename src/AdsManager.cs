/*
 * When GameRoot.isFreeVersion is set, Start initializes Chartboost, an empty Revmob hook and a
 * Leadbolt wrapper object built from the current Android activity. The show methods then call
 * loadAd on that wrapper with one of the Android section IDs set in the inspector. Startup ads go
 * through a coroutine that first waits startupAdsTimeout seconds.
 */
using UnityEngine;
using System.Collections;

public class AdsManager : MonoBehaviour {

	// private fields

	private AndroidJavaObject _leadbolt;

	// public fields

	public float		startupAdsTimeout = 3f;				// seconds after scene loaded
	
	public string		chartBoostAppId = string.Empty;
	public string		chartBoostAppSignature = string.Empty;
	
	public string		leadboltAlertViewId_IOS = string.Empty;
	public string 		leadboltOfferWallId_IOS = string.Empty;
	public string 		leadboltAlertViewId_Android = string.Empty;
	public string 		leadboltOfferWallId_Android = string.Empty;
	
	// unity hooks

	void Start( ) {
		// only have ads in free version
		if( GameRoot.isFreeVersion ) {
			InitChartBoost( );
			InitRevmob( );
			InitLeadbolt( );
		}
	}

	// public methods

	void InitChartBoost( ) {
		// needed for leaderboards etc
		Chartboost.CBBinding.init( );
	}

	void InitRevmob( ) {
	}

	void InitLeadbolt( ) {
		AndroidJavaClass up = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		AndroidJavaObject jo = up.GetStatic< AndroidJavaObject >( "currentActivity" );
		// _leadbolt is assigned only here, so the show methods rely on Start having run in a free
		// build before they call loadAd on it.
		_leadbolt = new AndroidJavaObject( "com.unity.wrapper.LeadBoltUnity", jo );
	}

	public void ShowMissionEndAds( ) {
	}

	public void ShowStartupAds( ) {
		if( GameRoot.isFreeVersion ) {
			StartCoroutine( ShowStartupAdsLater( ) );
		}
	}

	public void ShowPauseAds( ) {
		Debug.Log( "AdsManager > show pause ads:  " + GameRoot.isFreeVersion );
		if( GameRoot.isFreeVersion ) {
			_leadbolt.Call( "loadAd", leadboltOfferWallId_Android );
		}
	}

	public IEnumerator ShowStartupAdsLater( ) {
		yield return new WaitForSeconds( startupAdsTimeout );
		
		Debug.Log( "AdsManager > show startup ads" );
		
		_leadbolt.Call( "loadAd", leadboltAlertViewId_Android );
	}

	/// <summary>
	/// Chartboost is initialized again each time the app resumes (paused is false), not when it
	/// goes to the background.
	/// </summary>
	void OnApplicationPause( bool paused ) {
		if( !paused ) {
			InitChartBoost( );
		}
	}

	public void ShowTakeOffAds( ) {
		if( GameRoot.isFreeVersion ) {
			Debug.Log( "AdsManager > show take-off ads" );
			_leadbolt.Call( "loadAd", leadboltAlertViewId_Android );
		}
	}
}
