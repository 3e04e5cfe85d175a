using UnityEngine;

public class ExitMissionCommand : MonoBehaviour
{
	/// <summary>
	/// NGUI click handler that leaves the mission through GameRoot.
	/// </summary>
	void OnClick() {
		GameRoot.ExitMission();
	}
}
