/*
 * A tap-to-fire missile button whose label mirrors the player's missile count. It shows a
 * reloading text and dims at zero. Unless ground fire is allowed, it also dims while the player is
 * on the ground. A click fires only while the button is enabled.
 */
using UnityEngine;

public class MissileButton : MonoBehaviour {
	
	private UILabel _label;
	private UISprite _background;
	
	public bool allowOnGroundFire = false;
	
	// Use this for initialization
	void Awake () {
		_background = GetComponentInChildren<UISprite>();
		_label = GetComponentInChildren<UILabel>();
	}
	
	void OnEnable() {
		// -1 forces a label refresh on the first Update after enabling.
		_missilesLeft = -1;
	}
	
	// Update is called once per frame
	void Update () {
		
		int missilesLeft = GameRoot.Player.missilesLeft;

		if (!allowOnGroundFire) {
			bool isOnGround = GameRoot.Player.isOnGround;
			
			// The ground check runs every frame, so a re-enable caused by a count change on the
			// ground lasts at most one frame.
			if (isOnGround && _enabled) {
				DisableButton();
			} else if (!isOnGround && !_enabled) {
				EnableButton();
			}
		}
		
		if (missilesLeft != _missilesLeft) {
			_missilesLeft = missilesLeft;
			if (missilesLeft == 0) {
				_label.text = GameRoot.Language.GetString(Strings.Reloading);
				DisableButton();			
			} else {
				_label.text = GameRoot.Language.GetString(Strings.Missiles) + " x" + missilesLeft;
				EnableButton();
			}
		}
	}
	
	void DisableButton() {
		_background.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
		_enabled = false;
	}
	
	void EnableButton() {
		_background.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		_enabled = true;
	}
	
	void OnClick()
	{
		// Clicks on a dimmed button do nothing.
		if (!_enabled) {
			return;
		}
		GameRoot.Player.FireMissile();
	}
	
	int _missilesLeft = 0;
	bool _enabled = true;
}
