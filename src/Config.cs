/*
 * Holds global game settings, saves some of them in PlayerPrefs, and supplies crash detection
 * thresholds for the current mode. LoadSettings reads the preference keys back, falls back to
 * defaults when a key is missing, and pushes the stored offset into Accelerometer. SaveSettings
 * writes the same keys. CurrentCrashParams picks the arcade or simulator set on every read, so a
 * change to ARCADE_MODE applies straight away. The other members are store and purchase
 * identifiers, the free mission count, and camera and end-game tuning values.
 */
using UnityEngine;

public struct CrashDetectionParams {
	public float CrashAcceleration1Threshold; // crash on runways and on normal ground collisions
	public float CrashAcceleration2Threshold; // crash on non-runway ground surfaces
	
	public float CrashAcceleration1HoldTime; // crash on runways and normal grounds
	public float CrashAcceleration2HoldTime; // crash on non-runway surfaces
	
	public float CrashAccelerationFlippedThreshold; // crash when plane flipped
	
	/// <summary>
	/// Arguments follow field order: the two thresholds, then the two hold times, then the flipped
	/// threshold.
	/// </summary>
	public CrashDetectionParams(float crashAcceleration1Threshold, float crashAcceleration2Threshold, float crashAcceleration1HoldTime, float crashAcceleration2HoldTime, float crashAccelerationFlippedThreshold) {
		CrashAcceleration1Threshold = crashAcceleration1Threshold;
		CrashAcceleration2Threshold = crashAcceleration2Threshold;
		CrashAcceleration1HoldTime = crashAcceleration1HoldTime;
		CrashAcceleration2HoldTime = crashAcceleration2HoldTime;
		CrashAccelerationFlippedThreshold = crashAccelerationFlippedThreshold;
	}
}

public class Config {
	#region Game Settings
	public static Vector3 ACCELEROMETER_SENSIVITY = new Vector3(1.0f, 0.0f, 2.0f);
	public static bool USE_ACCELEROMETER = false;
	public static bool MUSIC_ON = true;
	public static Vector3 ACCELEROMETER_OFFSET = Vector3.zero;
	public static bool ARCADE_MODE = true;
	
	/// <summary>
	/// True only for Android and iPhone players; editor and desktop builds report false.
	/// </summary>
	public static bool isMobilePlatform {
		get { 
			return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
		}	
	}
	#endregion
	
	
	public static void LoadSettings() {
		// A missing key gives the default: accelerometer off, music on, arcade mode on.
		USE_ACCELEROMETER = PlayerPrefs.HasKey("USE_ACCELEROMETER") ? PlayerPrefs.GetInt("USE_ACCELEROMETER") == 1 : false;
		MUSIC_ON = PlayerPrefs.HasKey("MUSIC_ON") ? PlayerPrefs.GetInt("MUSIC_ON") == 1 : true;
		ARCADE_MODE = PlayerPrefs.HasKey("ARCADE_MODE") ? PlayerPrefs.GetInt("ARCADE_MODE") == 1 : true;
		
		// Only the X key is checked, since SaveSettings always writes all three axes together.
		if (PlayerPrefs.HasKey("ACCELEROMETER_OFFSET_X")) {
			ACCELEROMETER_OFFSET.x = PlayerPrefs.GetFloat("ACCELEROMETER_OFFSET_X");
			ACCELEROMETER_OFFSET.y = PlayerPrefs.GetFloat("ACCELEROMETER_OFFSET_Y");
			ACCELEROMETER_OFFSET.z = PlayerPrefs.GetFloat("ACCELEROMETER_OFFSET_Z");
		} else {
			ACCELEROMETER_OFFSET = Vector3.zero;
		}
		
		// Copies the loaded offset into Accelerometer, so the saved calibration applies without a
		// separate call.
		Accelerometer.offset = ACCELEROMETER_OFFSET;
	}
	
	/// <summary>
	/// Only sets the values and never calls PlayerPrefs.Save.
	/// </summary>
	public static void SaveSettings() {
		PlayerPrefs.SetInt("USE_ACCELEROMETER", USE_ACCELEROMETER ? 1 : 0);
		PlayerPrefs.SetInt("MUSIC_ON", MUSIC_ON ? 1 : 0);
		PlayerPrefs.SetInt("ARCADE_MODE", ARCADE_MODE ? 1 : 0);
		
		PlayerPrefs.SetFloat("ACCELEROMETER_OFFSET_X", ACCELEROMETER_OFFSET.x);
		PlayerPrefs.SetFloat("ACCELEROMETER_OFFSET_Y", ACCELEROMETER_OFFSET.y);
		PlayerPrefs.SetFloat("ACCELEROMETER_OFFSET_Z", ACCELEROMETER_OFFSET.z);
	}
	
	public const string ProVersionUrl = "https://itunes.apple.com/app/YOUR_APP_NAME/idYOUR_APP_ID";
	public const string ProVersionUrlAndroid = "https://play.google.com/store/apps/details?id=YOUR_ANDROID_PACKAGE_ID";
	
	
	public const int FreeMissionCount = 4;
	
	public const string IAP_UnlockAll = "YOUR_IAP_UNLOCK_ALL_PRODUCT_ID";
	
	/// <summary>
	/// The two sets differ only in the first threshold: 9.5 for simulator and 12 for arcade.
	/// </summary>
	public static CrashDetectionParams SimulatorParams = new CrashDetectionParams(9.5f, 40, 1, 0.1f, 0.02f);
	public static CrashDetectionParams ArcadeParams = new CrashDetectionParams(12, 40, 1, 0.1f, 0.02f);
	
	public static CrashDetectionParams CurrentCrashParams {
		get {
			return ARCADE_MODE ? ArcadeParams : SimulatorParams;
		}
	}
	
	
	public const float CinematicCameraSpeed = 80f;
	public const float CinematicDistance = 5f;
	public const float CinematicCameraRadiusSpeed = 2.5f;
	
	public const float EndGameTimeout = 5.0f;
	public static float GEARS_AIRPORT_DISTANCE = 1000;
	public static float GROUND_DISTANCE_CHECK = 10;
}
