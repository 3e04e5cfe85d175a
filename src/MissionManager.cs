/*
 * Runs the current mission's lifecycle and records whether it ended in success, failure or
 * timeout. Initialize loads player progress, generates and saves a new mission and wraps it in a
 * MissionBase. StartMission then builds tasks, activates the mission and arms the timer, so it
 * needs Initialize first. LateUpdate polls the mission while it is started. Each end it detects,
 * and FailMission too, clears _missionStarted and sets _missionComplete, with _missionFailed and
 * failReason telling failures apart. Reset readies the flags for another run, and EndMission
 * clears temporary GUI objects and the cached terrain.
 */
using UnityEngine;

public class MissionManager : MonoBehaviour {
	
	// read-only flags	
	private bool _missionComplete = false;
	private bool _missionFailed = false;
	private bool _missionStarted = false;
	
	// internal vars

	private MissionBase	_currentMission;
	private float		_currentTimer = 0.0f;
	/// <summary>
	/// Zero means no time limit: LateUpdate skips the timer and timeLeft returns 0.
	/// </summary>
	private float		_currentTimeout = 0.0f;
	/// <summary>
	/// This is set only on failure and is not cleared by Reset or StartMission, so it is meaningful
	/// only while _missionFailed is set.
	/// </summary>
	private MissionFailReason _failReason;
	
	// pre-cached terrain prefab
	[HideInInspector] public GameObject operationTerrain;

	// mission start parameters

	private LocationType	_selectedLocation;
	private DroneType		_selectedDrone;

	private PlayerProgress	_progress;
	
	// unity hooks

	void Start() {
		_currentTimeout = 0.0f;
		_missionStarted = false;
	}

	// public methods

	public void Initialize() {
		GameDesignData gameDesign = GameRoot.Language.gameDesign;
		
		_progress = PlayerProgress.LoadProgress( );
		_progress.GenerateMission( );		// autogenerate new goal regardless the previous state
		_progress.SaveProgress( );
		
		// load mission
		_currentMission = new MissionBase( );
		_currentMission.missionData = _progress.mission;
	}

	public void StartMission( ) {
		Debug.Log( "MissionManager > start mission " + _currentMission );
		
		GameRoot.World.ResetPickedTargets( );
		
		_currentMission.CreateTasks( _progress.mission );
		_currentMission.Activate( );
		_missionStarted = true;
		_missionComplete = false;
		_missionFailed = false;
		// A timerSeconds of 0 disables the timeout. The elapsed timer restarts from 0 on every
		// start.
		_currentTimeout = _currentMission.timerSeconds;
		_currentTimer = 0f;
	}

	public void EndMission( ) {
		GameRoot.Gui.RemoveTempObjects( );
		_missionComplete = true;
		
		// destroy pre-cached terrain
		if( operationTerrain != null ) {
			Destroy( operationTerrain );
		}
	}

	public void Reset( ) {
		Debug.Log( "MissionManager > reset" );
		
		_missionComplete = false;
		_missionFailed = false;
		_missionStarted = false;
		
		// Requires Initialize to have created _currentMission.
		_currentMission.Reset( );
	}

	/// <summary>
	/// Clears _missionStarted, so LateUpdate stops evaluating the mission, as on any other end.
	/// </summary>
	public void FailMission( MissionFailReason missionFailReason ) {
		Debug.Log( "MissionManager > mission failed" );
		GameRoot.ShowHint( Strings.MissionFailedHint );
		_missionFailed = true;
		_missionComplete = true;
		_missionStarted = false;
		_failReason = missionFailReason;
	}

	void LateUpdate( ) {
		// don't update missions unless they are set
		if( _currentMission == null || !_missionStarted ) {
			return;
		}
		
		// Completion is checked before isFailed, so a mission reporting both in the same frame
		// counts as complete.
		bool completed = _currentMission.UpdateMission( );
		if( completed ) {
			// mission completed
			Debug.Log( "MissionManager > mission " + _currentMission + " is complete" );
			_missionFailed = false;
			_missionComplete = true;
			_missionStarted = false;
		}
		else if( _currentMission.isFailed ) {
			// mission failed
			Debug.Log( "MissionManager > mission failed" );
			GameRoot.ShowHint( Strings.MissionFailedHint );
			_missionFailed = true;
			_missionComplete = true;
			_missionStarted = false;
			// A crashed player is reported as PlaneCrashed. Any other failure the mission reports
			// becomes PrimaryTaskFailed.
			if( GameRoot.Player.isCrashed ) {
				_failReason = MissionFailReason.PlaneCrashed;
			}
			else {
				_failReason = MissionFailReason.PrimaryTaskFailed;
			}
		}
		else {
			// check for the mission timeout
			if( _currentTimeout > 0 ) {
				_currentTimer += Time.deltaTime;
				// Time accumulates only while the mission is neither complete nor failed. Example:
				// a 120 s timeout fires on the first frame where the summed deltaTime reaches 120,
				// and timeLeft reads 0 from then on.
				if( _currentTimer >= _currentTimeout && _currentTimeout > 0f ) {
					// mission failed on timeout
					GameRoot.ShowHint( Strings.MissionTimeoutHint );
					_failReason = MissionFailReason.Timeout;
					_missionFailed = true;
					_missionComplete = true;
					_missionStarted = false;
				}
			}
		}
	}

	public void MarkedTarget( TaskBase task ) {
		GameRoot.Gui.ShowLocationMarkerAt( task.target );
		// The marker is shown at the task's target before the task is completed.
		task.Complete( );
	}

	public void TakeScreenShot( ) {
		Debug.Log( "Missions > take screenshot :: " + _currentMission );
		// The screenshot completes whichever task the mission currently has.
		_currentMission.currentTask.Complete( );
	}

	public Vector3 nextTargetPosition {
		get {
			if( _currentMission == null ) {
				return Vector3.zero;
			}
			return _currentMission.currentTarget;
		}
	}

	public MissionBase currentMission {
		get {
			return _currentMission;
		}
	}

	public bool isComplete {
		get {
			return _missionComplete;
		}
	}

	public bool isFailed {
		get {
			return _missionFailed;
		}
	}

	public float timeLeft {
		get {
			// With no time limit the remaining time reads 0, the same as an expired timer.
			if( _currentTimeout == 0 ) {
				return 0f;
			}
			return Mathf.Max( 0, _currentTimeout - _currentTimer );
		}
	}

	public MissionFailReason failReason {
		get {
			return _failReason;
		}
	}

	public PlayerProgress playerProgress {
		get {
			return _progress;
		}
	}

	public void SelectLocation( LocationType location ) {
		Debug.Log( "MissionManager > select location " + location );
		_selectedLocation = location;
		LoadLocationData( );
	}

	void LoadLocationData( ) {
	}

	public void SelectAircraft( DroneType aircraft ) {
		_selectedDrone = aircraft;
	}
	
	public DroneType selectedDrone {
		get {
			return _selectedDrone;
		}
	}
	
	public LocationType selectedLocation {
		get {
			return _selectedLocation;
		}
	}
}
