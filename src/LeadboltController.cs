/*
 * Static wrappers over native iOS ad functions bound through DllImport("__Internal"), which
 * resolves only in an iOS player build. Each public method checks that Application.platform is
 * IPhonePlayer, and only then passes its arguments unchanged to the matching extern. On any other
 * platform, the editor included, every call does nothing. The class keeps no state of its own.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class LeadboltController : MonoBehaviour {

	//Used to link to ios Native API code
	[DllImport ("__Internal")]
	private static extern void _adCreateAdWithSectionId(string sectId);
	
	/// <summary>
	/// Receives the mode string that setLocationControl forwards from its parameter named sectId.
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void _adSetLocationControl(string newMode);
	
	/// <summary>
	/// Receives the mode string that setLandscapeMode forwards from its parameter named sectId.
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void _adSetLandscapeMode(string newMode);
	
	[DllImport ("__Internal")]
	private static extern void _adSetAdditionalDockingMargin(int margin);

	[DllImport ("__Internal")]
	private static extern void _adLoadAd();

	[DllImport ("__Internal")]
	private static extern void _adLoadAudioAd();

	[DllImport ("__Internal")]
	private static extern void _adLoadAudioTrack(int interval);

	/// <summary>
	/// The two IDs arrive in the same order loadStartAd takes them: re-engagement first, then
	/// audio.
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void _adLoadStartAd(string reEngageId, string audioId);

	[DllImport ("__Internal")]
	private static extern void _adDestroyAd();

	[DllImport ("__Internal")]
	private static extern void _adLoadReEngagement();

	[DllImport ("__Internal")]
	private static extern void _adReEngagementLoaded();

	[DllImport ("__Internal")]
	private static extern void _adLoadAdToCache();
	
	[DllImport ("__Internal")]
	private static extern void _adLoadAudioAdToCache();
	
	[DllImport ("__Internal")]
	private static extern void _adShakeMotionStarted();

	[DllImport ("__Internal")]
	private static extern void _adShakeMotionEnded();

	public static void createAdWithSectionId(string sectId)
	{
		// This guard keeps the __Internal extern from being called outside an iOS player. Every
		// wrapper below repeats it.
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_adCreateAdWithSectionId(sectId);
		}
	}

	/// <summary>
	/// The argument is named sectId but is handed on as the location control mode.
	/// </summary>
	public static void setLocationControl(string sectId)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_adSetLocationControl(sectId);
		}
	}

	public static void setLandscapeMode(string sectId)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_adSetLandscapeMode(sectId);
		}
	}

	public static void setAdditionalDockingMargin(int margin)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_adSetAdditionalDockingMargin(margin);
		}
	}

	public static void loadAd()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_adLoadAd();
		}
	}

	public static void loadAudioAd()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_adLoadAudioAd();
		}
	}

	/// <summary>
	/// interval is passed through as is, with no range check here.
	/// </summary>
	public static void loadAudioTrack(int interval)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_adLoadAudioTrack(interval);
		}
	}

	/// <summary>
	/// Argument order is kept: re-engagement ID first, then audio ID.
	/// </summary>
	public static void loadStartAd(string reEngageId, string audioId)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_adLoadStartAd(reEngageId,audioId);
		}
	}

	public static void destroyAd()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_adDestroyAd();
		}
	}

	public static void loadReEngagement()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_adLoadReEngagement();
		}
	}

	public static void reEngagementLoaded()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_adReEngagementLoaded();
		}
	}

	/// <summary>
	/// The cache variants call native functions separate from loadAd and loadAudioAd.
	/// </summary>
	public static void loadAdToCache()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_adLoadAdToCache();
		}
	}
	
	public static void loadAudioAdToCache()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_adLoadAudioAdToCache();
		}
	}
	
	public static void shakeMotionStarted()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_adShakeMotionStarted();
		}
	}
	
	public static void shakeMotionEnded()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_adShakeMotionEnded();
		}
	}
}
