using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class LanguageManager : MonoBehaviour {

	// string settings in game
	public Language language;
	
	// private fields

	private Dictionary<Strings, string>	_strings;
	private GameDesignData _gameDesign;

	// unity hooks

	void Awake() {
		// Both enum cases load the US English table; any other language leaves _strings null, and
		// GetString then throws.
		switch( language ) {
		case Language.Default:
			_strings = LanguageEnUs.GetStrings( );
			break;
		case Language.EN_US:
			_strings = LanguageEnUs.GetStrings( );
			break;
		}
		
		// load game design data
		XmlSerializer serializer = new XmlSerializer( typeof( GameDesignData ) );
		TextAsset designAsset = Resources.Load( "gamedesign", typeof( TextAsset ) ) as TextAsset;
		// If the design asset is missing, gameDesign stays null and every static lookup below
		// throws.
		if( designAsset == null ) {
			Debug.LogError( "gamedesign.xml not found" );
			return;
		}
		Debug.Log( "Language > loaded string data " + designAsset.text.Length + " symbols" );
		StringReader reader = new StringReader( designAsset.text );
		XmlTextReader xReader = new XmlTextReader( reader );
		// A null resolver stops the reader from fetching external entities or a DTD while it
		// parses.
		xReader.XmlResolver = null;
		_gameDesign = ( GameDesignData ) serializer.Deserialize( xReader );
		reader.Close( );
		xReader.Close( );
		
		Debug.Log( "Language > loaded game design data:\n" + _gameDesign.GetStats( ) );
	}

	// public methods

	public string GetDroneName( DroneType droneType ) {
		switch( droneType ) {
		case DroneType.GlobalHawk:
			return GetString( Strings.DroneGlobalHawk );
		case DroneType.Reaper:
			return GetString( Strings.DroneReaper );
		case DroneType.Predator:
			return GetString( Strings.DronePredator );
		case DroneType.X47:
			return GetString( Strings.DroneX47 );
		case DroneType.AGM158:
			return GetString( Strings.DroneAGM158 );
		}
		// Fallback text for a drone type that has no string mapping.
		return "{drone undefined}";
	}

	public string GetString( Strings stringId ) {
		return _strings[ stringId ];
	}

	public GameDesignData gameDesign {
		get {
			return _gameDesign;
		}
	}

	/// <summary>
	/// Returns null when no rank has this idx.
	/// </summary>
	public static PlayerRank GetRankByIdx( int idx ) {
		GameDesignData gameDesign = GameRoot.Language.gameDesign;
		foreach( PlayerRank rank in gameDesign.ranks ) {
			if( rank.idx == idx ) {
				return rank;
			}
		}
		return null;
	}

	public static ObjectiveData GetObjectiveById( string id ) {
		GameDesignData gameDesign = GameRoot.Language.gameDesign;
		return gameDesign.GetObjectiveById( id );
	}

	/// <summary>
	/// Picks a random visible objective whose exp is at most the rounded-up third of the rank exp
	/// and whose type is not already in currentObjectives.
	/// </summary>
	public static ObjectiveData GenerateObjectiveForRank( PlayerRank rank, ObjectiveData[] currentObjectives ) {
		// this will iterate over all available goals and return one particular one based on player rank
		// goal can't be higher than 1/3 of player rank points
		float exp = rank.exp;
		
		GameDesignData gameDesign = GameRoot.Language.gameDesign;
		ObjectiveData[] objectives = gameDesign.objectives;
		int objectiveCount = objectives.Length;
		ObjectiveData result = null;
		// Every pass counts, skipped ones too, so the bound is 50 passes per objective.
		int avoidLockup = 50 * objectiveCount;
		while( result == null ) {
			// failure safety
			if( avoidLockup-- <= 0 ) {
				Debug.LogError( "LanguageManager > exceeded lookup iterations, fall back to first objective" );
				return objectives[ 0 ];
			}
			
			// get one at random
			int objectiveIdx = Random.Range( 0, objectives.Length );
			result = objectives[ objectiveIdx ];
			
			// go on next iteration if this objective is hidden (i.e. given as a bonus at next rank)
			if( result.hide ) {
				result = null;
				continue;
			}
			
			// go on next iteration too if the exp sum for this objective is higher than third of the rank exp
			float rankBound = exp / 3f;
			// With rank exp 100 the bound is 33.33, rounded up to 34, so an objective worth 34 exp
			// still qualifies.
			if( result.exp > Mathf.CeilToInt( rankBound ) ) {
				result = null;
				continue;
			}
			
			// check if we don't have the same goal type yet generated
			foreach( ObjectiveData curObj in currentObjectives ) {
				if( curObj == null ) {
					continue;
				}
				if( curObj.type == result.type ) {
					result = null;
					break;
				}
			}
		}
		return result;
	}

	public static ObjectiveData GetObjectiveByType( ObjectiveType type, string param ) {
		GameDesignData gameDesign = GameRoot.Language.gameDesign;
		return gameDesign.GetObjectiveByType( type, param );
	}
}
