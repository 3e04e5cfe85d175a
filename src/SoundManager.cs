/*
 * Plays looping music and one-shot effects from two AudioSources added to its own GameObject,
 * finding clips by id in the inspector-filled lists. PlayMusic remembers the requested id even
 * while music is off, so SwitchMusic(true) can resume it. It stops playback when the id has no
 * clip. Update disables the AudioListener while the game is paused and re-enables it on resume.
 * AttachToCamera and AttachToRoot reparent the object onto the active camera or the game root.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	
	// music track identifiers for easier shuffling

	[System.Serializable] public enum MusicTrackId {
		TitleMusic,
		GameMusic,
	}
	
	// sound fx type identifiers for sound game effects

	[System.Serializable] public enum SfxTrackId {
		MissionStarted,
		TaskComplete,
		TimeToLand,
		PlaneCrash,
	}

	[System.Serializable] public class SfxTrackInfo {
		public SfxTrackId id;
		public AudioClip track;
	}

	[System.Serializable] public class MusicTrackInfo {
		public MusicTrackId id;
		public AudioClip track;
	}

	private AudioSource						_music;
	private AudioSource						_sfx;
	private AudioClip						_currentMusicTrack;
	/// <summary>
	/// Holds the last id passed to PlayMusic, which SwitchMusic replays when music is turned back
	/// on.
	/// </summary>
	private MusicTrackId					_lastTrack;
	
	public  SfxTrackInfo[]					sfxList;
	public  MusicTrackInfo[]				musicList;
	
	private bool							_mute = false;

	// unity hooks

	void Awake() {
		// music is activated on the root object of our game
		_music = gameObject.AddComponent< AudioSource >( );
		_music.loop = true;
		
		// sounds are added as one-shots
		_sfx = gameObject.AddComponent< AudioSource >( );
	}

	void Update() {
		// handle pause toggle
		bool pause = GameRoot.instance.isPaused;
		// _mute mirrors the listener state, so the listener is toggled only on the frame the pause
		// state changes.
		if( pause && !_mute ) {
			GetComponent< AudioListener >( ).enabled = false;
			_mute = true;
		}
		else if( !pause && _mute ) {
			GetComponent< AudioListener >( ).enabled = true;
			_mute = false;
		}
	}

	// public methods

	public void SwitchMusic( bool on ) {
		Debug.Log( "SoundManager > switch music " + ( on ? "on" : "off" ) );
		
		Config.MUSIC_ON = on;
		Config.SaveSettings( );

		if( on ) {
			// play our track
			PlayMusic( _lastTrack );
		}
		else {
			StopMusic( );
		}
	}

	public void StopMusic() {
		if( _currentMusicTrack != null ) {
			_music.Stop();
			_currentMusicTrack = null;
		}
	}

	public void PlaySfx( SfxTrackId track ) {
		// Only the first entry with a matching id plays. An id with no entry plays nothing.
		foreach( SfxTrackInfo sfxInfo in sfxList ) {
			if( sfxInfo.id == track ) {
				_sfx.PlayOneShot( sfxInfo.track );
				return;
			}
		}
	}

	public void PlayMusic( MusicTrackId track ) {
		Debug.Log( "SoundManager > requrest to play music: " + track );
		_lastTrack = track;
		
		// don't play anything if music is off
		if( !Config.MUSIC_ON ) {
			return;
		}
		
		// Cleared first so that an id missing from musicList falls through to the stop branch
		// below.
		_currentMusicTrack = null;
		
		// find the track we need
		foreach( MusicTrackInfo musicInfo in musicList ) {
			if( musicInfo.id == track ) {
				_currentMusicTrack = musicInfo.track;
				break;
			}
		}
		if( _currentMusicTrack != null ) {
			Debug.Log( "SoundManager > playing track " + track + " (" + track + ": " + _currentMusicTrack + ")" );
			_music.clip = _currentMusicTrack;
			_music.Play();
		}
		else {		// stop play
			Debug.Log( "SoundManager > track not found, stopping" );
			_music.Stop();
			_music.clip = null;
		}
	}

	public void AttachToCamera( Camera camera ) {
		Debug.Log( "SoundManager > attach to camera: " + camera );
		transform.parent = camera.transform;
		transform.localPosition = Vector3.zero;
	}

	public void AttachToRoot( ) {
		Debug.Log( "SoundManager > attach to root" );
		transform.parent = GameRoot.instance.transform;
		transform.localPosition = Vector3.zero;
	}
}
