/*
 * Switches between follow, photo and cinematic cameras and moves the active one in LateUpdate,
 * which Unity runs after Update. Start maps each CameraMode to a camera, with cinematic sharing
 * the follow camera, then deactivates and untags them all. SwitchMode activates the mapped camera,
 * tags it MainCamera and parents the music object to it. In menu mode it leaves no camera and
 * moves the music back to the root. ReplaceFollowCamera swaps the camera used by both follow and
 * cinematic modes.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraManager : MonoBehaviour {

	// public fields

	public Vector3		overheadOffset = new Vector3( 0f, 20f, 0f );	// camera offset from player
	public Vector3		overheadAngle = new Vector3( 90f, 270f, 0f );	// camera angle
	public float		overheadSpeedFactor = 1f;						// factor to make overhead camera offset range dependant on player speed
	public float		cameraSmoothTime = 1f;							// time to smooth camera follow position, rotation for
	
	// references to camera objects
	public Camera 		follow;
	public Camera		photo;
	
	// private fields

	private CameraMode					_currentMode = CameraMode.CameraMenu;
	/// <summary>
	/// Counts up from 0 to cameraSmoothTime after a follow mode toggle. While it is below that
	/// value LateUpdate lerps toward the target; once it reaches it, the camera snaps.
	/// </summary>
	private float						_smoothingTime;
	private Dictionary< CameraMode, Camera > _cameras;
	private Camera						_currentCamera;
	private FollowMode					_followMode;

	// unity hooks

	void Start( ) {
		_cameras = new Dictionary< CameraMode, Camera >( );
		_cameras[ CameraMode.CameraFollow ] = follow;
		_cameras[ CameraMode.CameraPhoto ] = photo;
		_cameras[ CameraMode.CameraCinematic ] = follow;	// reuse the follow camera for intro
		
		// reset all other cameras
		foreach( Camera cam in _cameras.Values ) {
			Debug.Log( "CameraManager > disabling camera " + cam );
			// Tags are cleared here and in SwitchMode so that only the active camera carries
			// MainCamera.
			cam.gameObject.tag = string.Empty;
			cam.gameObject.SetActive( false );
		}
		
		_followMode = FollowMode.Behind;
	}

	// public methods

	public void ReplaceFollowCamera( Camera camera ) {
		_cameras[ CameraMode.CameraFollow ] = camera;
		_cameras[ CameraMode.CameraCinematic ] = camera;
		
		// Running SwitchMode again deactivates the old follow camera and activates the replacement
		// while follow mode is live.
		if( _currentMode == CameraMode.CameraFollow ) {
			SwitchMode( CameraMode.CameraFollow );
		}
	}

	public void SwitchMode( CameraMode mode ) {
		// disable
		if( _currentCamera != null ) {
			_currentCamera.gameObject.SetActive( false );
			_currentCamera.gameObject.tag = string.Empty;
		}
		
		Debug.Log( "CameraManager > switch camera mode " + mode );
		
		_currentMode = mode;
		if( mode == CameraMode.CameraMenu ) {
			// there is no camera in menu
			_currentCamera = null;
			// music stays in the root
			GameRoot.Music.AttachToRoot( );
			return;
		}
		
		// Any mode other than menu must be one of the three keys set in Start, or this dictionary
		// lookup throws.
		_currentCamera = _cameras[ mode ];
		_currentCamera.gameObject.SetActive( true );
		_currentCamera.gameObject.tag = "MainCamera";
		
		if( mode == CameraMode.CameraFollow ) {
			// The follow camera starts 100 units above the spawn point with a 90 degree pitch,
			// looking straight down. LateUpdate then carries it to the follow offset.
			_currentCamera.transform.position = GameRoot.World.spawnPoint.transform.position + Vector3.up * 100f;
			_currentCamera.transform.rotation = Quaternion.Euler( Vector3.right * 90f );
			Debug.Log( "CameraManager > reset Follow Camera to " + _currentCamera.transform.position + ", rotation: " + _currentCamera.transform.rotation.eulerAngles );
		}
		
		GameRoot.Music.AttachToCamera( _currentCamera );
	}

	void LateUpdate( ) {
		PlayerUFS player;
		Vector3 offsetPos = Vector3.zero;
		Quaternion offsetRot = Quaternion.identity;
	
		switch( _currentMode ) {
		case CameraMode.CameraFollow:
			player = GameRoot.Player;
			Transform playerTransform = player.transform;
			if( _followMode == FollowMode.Behind ) {
				Vector3 offset = player.cameraOffset;
				// In behind mode, offset.z runs along the player's forward axis, while x and y use
				// world left and up. Example: offset (0, 5, -10), player at the origin facing +Z,
				// gives a camera at (0, 5, -10) aimed at a point 3 units ahead of the player.
				offsetPos = playerTransform.position + playerTransform.forward * offset.z + Vector3.left * offset.x + Vector3.up * offset.y;
				offsetRot = Quaternion.LookRotation( playerTransform.position + playerTransform.forward * 3f - offsetPos );
			}
			else if( _followMode == FollowMode.Overhead ) {
				// Overhead height grows with the square root of speed. With offset (0, 20, 0),
				// factor 1 and 100 knots, the camera sits 20 + 10 = 30 units above the player.
				offsetPos = playerTransform.position + overheadOffset + Vector3.up * Mathf.Sqrt( GameRoot.Player.speedKnots * overheadSpeedFactor );
				// Pitch and roll come from overheadAngle, but yaw follows the player, so the
				// overhead view turns with the heading.
				offsetRot = Quaternion.Euler( overheadAngle.x, playerTransform.rotation.eulerAngles.y, overheadAngle.z );
			}
			
			if( _smoothingTime < cameraSmoothTime ) {
				_smoothingTime += Time.deltaTime;
				_smoothingTime = _smoothingTime > cameraSmoothTime ? cameraSmoothTime : _smoothingTime;
				// The lerp factor is accumulated time over cameraSmoothTime. With cameraSmoothTime
				// 1, after 0.5 s the camera closes half the remaining gap in that frame. At a
				// factor of 1 it lands on the target.
				_currentCamera.transform.position = Vector3.Lerp( _currentCamera.transform.position, offsetPos, _smoothingTime / cameraSmoothTime );
				_currentCamera.transform.rotation = Quaternion.Lerp( _currentCamera.transform.rotation, offsetRot, _smoothingTime / cameraSmoothTime );
			}
			else {
				// non-smooth catch ups
				_currentCamera.transform.position = offsetPos;
				_currentCamera.transform.rotation = offsetRot;
			}
			break;
			
		case CameraMode.CameraPhoto:
			// get on top of player
			player = GameRoot.Player;
			playerTransform = player.transform;
			// In photo mode the camera moves only while the player is airborne, to 5 units below
			// the player. On the ground it stays where it is.
			if( !player.isOnGround ) {
				_currentCamera.transform.position = playerTransform.position + Vector3.down * 5f;
			}
			break;
			
		case CameraMode.CameraCinematic:
			player = GameRoot.Player;
			playerTransform = player.transform;
			// The camera orbits the player's vertical axis at Config.CinematicCameraSpeed degrees
			// per second. The radius then eases toward Config.CinematicDistance at up to
			// CinematicCameraRadiusSpeed units per second, and the camera faces the player.
			_currentCamera.transform.RotateAround( playerTransform.position, Vector3.up, Config.CinematicCameraSpeed * Time.deltaTime );
			Vector3 from = ( _currentCamera.transform.position - playerTransform.position ).normalized * Config.CinematicDistance + playerTransform.position;
			
			_currentCamera.transform.position = Vector3.MoveTowards( _currentCamera.transform.position, from, Time.deltaTime * Config.CinematicCameraRadiusSpeed );
			_currentCamera.transform.LookAt( playerTransform.position );
			break;
		}
	}

	public void SwitchFollowMode( ) {
		if( _currentMode != CameraMode.CameraFollow ) {
			return;
		}
		
		// Resetting _smoothingTime makes LateUpdate blend to the new offset over cameraSmoothTime
		// instead of jumping.
		_followMode = _followMode == FollowMode.Behind ? FollowMode.Overhead : FollowMode.Behind;
		_smoothingTime = 0f;
	}
}
