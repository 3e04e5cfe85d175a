/*
 * Start launches a coroutine that waits for the next fixed update and then loads scene index 1.
 */
using UnityEngine;
using System.Collections;

public class StartupRoutine : MonoBehaviour {

	// unity hooks

	void Start( ) {
		Debug.Log( "StartupRoutine > loading main game" );
		StartCoroutine( LoadMainLevelLater( ) );
	}

	// private methods

	IEnumerator LoadMainLevelLater( ) {
		yield return new WaitForFixedUpdate( );
		Application.LoadLevel( 1 );
	}
}
