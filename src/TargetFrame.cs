/*
 * Draws an on-screen frame for one target. Each LateUpdate it projects the target's position into
 * viewport space through the main camera. It hides the frame when the point is outside the view or
 * behind the camera; otherwise it moves the anchor, shows distance and HP, and scales the frames
 * by distance. The display state chooses between the colored object frame with labels (Primary,
 * Locked) and the bare target frame (Marked).
 */
using UnityEngine;

[RequireComponent(typeof(UIAnchor))]
public class TargetFrame : MonoBehaviour {
	public UILabel distanceLabel;
	public UILabel hpLabel;
	public UISprite objectFrame;
	public UISprite targetFrame;
	/// <summary>
	/// Only its min and max are used, as the smallest and largest scale factors.
	/// </summary>
	public RangeAttribute frameScale = new RangeAttribute( 0.3f, 1f );
	public float maxDistance = 5000f;
	
	public Color primaryColor;
	public Color lockedColor;
	
	private UIAnchor _anchor;
	/// <summary>
	/// Base scale read from the object frame in Start; both frames are scaled as multiples of it.
	/// </summary>
	private float _frameScale;
	/// <summary>
	/// True while the frame is shown; the display state is reapplied only when the target moves
	/// between off screen and on screen.
	/// </summary>
	private bool _inViewport;
	
	[HideInInspector]
	public TargetDefintion targetDef;
	[HideInInspector]
	public Vector3 targetPosition;
	
	private DisplayState _state;
	
	private void Start() {
		_anchor = GetComponent<UIAnchor>();
		
		_frameScale = objectFrame.transform.localScale.x;
		_inViewport = false;
		
		transform.localScale = new Vector3( 1f, 1f, 1f);
	}
	
	/// <summary>
	/// Reapplies the stored state; used when the target comes back on screen after OffScreenState
	/// has hidden everything.
	/// </summary>
	private void UpdateDisplayState() {
		UpdateDisplayState(_state);
	}
	
	private void UpdateDisplayState( DisplayState newState ) {
		_state = newState;
		
		switch(_state) {
		case DisplayState.Locked:
			objectFrame.color = lockedColor;
			objectFrame.gameObject.SetActive(true);
			targetFrame.gameObject.SetActive(false);
			
			distanceLabel.gameObject.SetActive(true);
			hpLabel.gameObject.SetActive(true);
			
			break;
		case DisplayState.Primary:
			objectFrame.color = primaryColor;
			objectFrame.gameObject.SetActive(true);
			targetFrame.gameObject.SetActive(false);
			
			distanceLabel.gameObject.SetActive(true);
			hpLabel.gameObject.SetActive(true);
			
			break;
		case DisplayState.Marked:
			objectFrame.gameObject.SetActive(false);
			targetFrame.gameObject.SetActive(true);
			hpLabel.gameObject.SetActive(false);
			distanceLabel.gameObject.SetActive(false);
			
			break;
		}
	}
	
	public void SetPrimary() {
		UpdateDisplayState(DisplayState.Primary);
	}
	
	public void SetMarked() {
		UpdateDisplayState(DisplayState.Marked);
	}
	
	public void SetLocked() {
		UpdateDisplayState(DisplayState.Locked);
	}
	
	public void Reset( TargetDefintion targetDef ) {
		this.targetDef = targetDef;
		transform.localScale = new Vector3( 1f, 1f, 1f);
	}
	
	private void LateUpdate() {
		// The definition's transform takes precedence; targetPosition is used only when targetDef
		// is null.
		var targetPosition = targetDef == null ? this.targetPosition : targetDef.transform.position;
		var posOnScreen = Camera.main.WorldToViewportPoint(targetPosition);
		
		// check if position is on screen
		if (posOnScreen.x < 0 || posOnScreen.y < 0 || posOnScreen.x > 1 || posOnScreen.y > 1 || posOnScreen.z < 0) {
			if (_inViewport) {
				OffScreenState();
				return;
			}
		}
		
		// The bounds are strict, so a point exactly on an edge neither hides nor re-shows the
		// frame.
		if (posOnScreen.x > 0 && posOnScreen.y > 0 && posOnScreen.x < 1 && posOnScreen.y < 1) {
			if (posOnScreen.z > 0 && !_inViewport) {
				OnScreenState();
			}	
		}

		// check if position is behind the plane		
		var distance = posOnScreen.z;
		// WorldToViewportPoint's z is the distance in world units from the camera, and it is
		// negative behind the camera.
		if (distance < 0) {
			OffScreenState();
			return;
		}
		
		// Cleared first, so targets without a linked DamageManager show no HP.
		hpLabel.text = string.Empty;
		if (targetDef != null && targetDef.linkedObject != null) {
			var damageManager = targetDef.linkedObject.GetComponent<DamageManager>();
			if (damageManager != null) {
				hpLabel.text = "HP: " + damageManager.HP.ToString() + "\n";
			}
		}
		
		// on screen
		if (distance > 1000f) {
			// Example: 2400 shows as "2.4 km" and 850 as "850 m".
			distanceLabel.text = (distance/1000f).ToString("F1") + " km";
		}else {
			distanceLabel.text = distance.ToString("F0") + " m";
		}
		// Offsets are relative to the screen center: viewport (0.75, 0.5) becomes (0.25, 0).
		_anchor.relativeOffset.x = posOnScreen.x - .5f;
		_anchor.relativeOffset.y = posOnScreen.y - .5f;
		
		distance = Mathf.Clamp( distance, 0f, maxDistance );
		// Scale falls linearly from max at distance 0 to min at maxDistance; with 0.3..1 and 5000,
		// a target at 2500 gets 0.3 + 0.7 * 0.5 = 0.65.
		var frameScale = this.frameScale.min + (this.frameScale.max - this.frameScale.min) * (1f - distance / maxDistance);
		
		objectFrame.transform.localScale = new Vector3( _frameScale * frameScale, _frameScale * frameScale, 1f);
		targetFrame.transform.localScale = new Vector3( _frameScale * frameScale, _frameScale * frameScale, 1f);
	}
	
	/// <summary>
	/// Hides all four widgets and marks the frame as out of view, so re-entry restores the display
	/// state.
	/// </summary>
	private void OffScreenState() {
		objectFrame.gameObject.SetActive(false);
		distanceLabel.gameObject.SetActive(false);
		targetFrame.gameObject.SetActive(false);
		hpLabel.gameObject.SetActive(false);
		_inViewport = false;
	}
	
	private void OnScreenState() {
		UpdateDisplayState();
		_inViewport = true;
	}
	
	private enum DisplayState {
		Marked,
		Primary,
		Locked
	}
}
