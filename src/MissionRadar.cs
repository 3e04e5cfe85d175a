/*
 * Rotates a 2D arrow on each physics step so it points at the next mission target, relative to the
 * main camera.
 */
using UnityEngine;

public class MissionRadar : MonoBehaviour {
	
	void FixedUpdate () {
	
		Transform cameraTrans = Camera.main.transform;
		Vector3 pointPos = cameraTrans.InverseTransformPoint(GameRoot.Missions.nextTargetPosition);
		
		// Atan2 of x and z gives the bearing in the camera's frame, where 0 is straight ahead and
		// 90 is to the right.
		float rot = Mathf.Atan2 (pointPos.x, pointPos.z) * Mathf.Rad2Deg;
		
		arrowObject.transform.rotation = Quaternion.Euler(0,0, -rot);
	}
	
	public GameObject arrowObject;
}
