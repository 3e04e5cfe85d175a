/*
 * A hold-to-fire machine-gun button: while pressed and with ammo left, it fires the player's gun
 * every frame. It dims when ammo reaches zero and, unless ground fire is allowed, while the player
 * is on the ground. The ammo label is rebuilt only when the count changes.
 */
using UnityEngine;

public class MachineGunButton : MonoBehaviour {
	
	private UILabel _label;
	private UISprite _background;
	
	public bool allowOnGroundFire = false;
	
	// Use this for initialization
	void Awake () {
		_background = GetComponentInChildren<UISprite>();
		_label = GetComponentInChildren<UILabel>();
	}
	
	void OnEnable() {
		// -1 differs from any non-negative count, which forces a label refresh on the first
		// Update.
		_ammoLeft = -1;
		_hold = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		int ammoLeft = GameRoot.Player.machineGunAmmo;
		if (!allowOnGroundFire) {
			bool isOnGround = GameRoot.Player.isOnGround;
			
			if (isOnGround && _enabled) {
				DisableButton();
			} else if (!isOnGround && !_enabled) {
				EnableButton();
			}
		}
		
		// Firing checks only the hold and the ammo count, not _enabled.
		if (_hold && ammoLeft > 0)
		{
			GameRoot.Player.FireMachineGun();
		}
		
		if (ammoLeft != _ammoLeft) {
			_ammoLeft = ammoLeft;
			_label.text = GameRoot.Language.GetString(Strings.Ammo) + " x" + ammoLeft;
			// A change in ammo can re-enable the button while on the ground; the ground check dims
			// it again on the next frame.
			if (ammoLeft == 0) {
				DisableButton();			
			} else {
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
	
	void OnPress(bool hold)
	{
		// Presses are ignored while the button is dimmed, but a release always clears the hold.
		if (!_enabled && hold) {
			return;
		}
		_hold = hold;
	}
	
	void OnDisable() {
		_hold = false;
	}
	
	
	int _ammoLeft = 0;
	bool _hold = false;
	bool _enabled = true;
}
