/*
 * Declares only a nested enum with up and down scroll directions.
 */
using UnityEngine;

public class ScrollListButton : MonoBehaviour 
{
	public enum ScrollDirection {
		ScrollUp,
		ScrollDown
	};
}
