/*
 * Screen marker that follows a task's world target and marks it once a press is held long enough.
 * LateUpdate moves the anchor to the target's viewport position. Holding shrinks the circle from
 * 200 to 50 at 150/3 = 50 units per second, which takes three seconds. The task is then reported
 * to GameRoot.Missions and the marker deactivates.
 */
using UnityEngine;

public class MarkerButton : MonoBehaviour
{
	public GameObject circleShape;
	[HideInInspector]public TaskBase task;
	
	private bool _hold;
	private float _scale;
	private float _deltaScale;
	private UIAnchor _anchor;
	
	private const float StartScale = 200f;
	private const float EndScale = 50f;
	private const float ShrinkSpeed = 3f;
	
	// Use this for initialization
	void Start() {
		_deltaScale = 150f;
		_anchor = GetComponent<UIAnchor>();
		circleShape.SetActive(false);
	}
	
	// Update is called once per frame
	void Update() {
		if (_hold) {
			_scale -= Time.deltaTime * (_deltaScale / ShrinkSpeed);
			if (_scale < EndScale) _scale = EndScale;
			circleShape.transform.localScale = new Vector3(_scale, _scale, 0f);
			
			// An exact comparison works here because the clamp above assigns EndScale itself.
			if (_scale == EndScale) {
				OnPress(false);
				GameRoot.Missions.MarkedTarget(task);
				this.gameObject.SetActive(false);
			}
		}
	}
	
	void LateUpdate() {
		if (this.gameObject.activeSelf) {
			Vector3 pos = Camera.main.WorldToViewportPoint(task.target);
			// Positive z means the target is in front of the camera; otherwise the circle hides
			// and any hold is dropped.
			if (pos.z > 0) {
				// Subtracts 0.5 so that a target at the viewport centre gives a zero offset.
				_anchor.relativeOffset.x = pos.x - 0.5f;
				_anchor.relativeOffset.y = pos.y - 0.5f;
			} else {
				circleShape.SetActive(false);
				_hold = false;
			}
		}
	}
	
	void OnPress(bool hold) { 
		_hold = hold;
		if (hold) {
			_scale = StartScale;
			circleShape.SetActive(true);
		} else {
			_scale = StartScale;
			circleShape.SetActive(false);
		}
	}
}
