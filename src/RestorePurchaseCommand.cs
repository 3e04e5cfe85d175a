/*
 * Deactivates its own game object whenever that object becomes enabled.
 */
using UnityEngine;

public class RestorePurchaseCommand : MonoBehaviour 
{
	void OnEnable() {
		this.gameObject.SetActive(false);
	}
	
	void Click() {
		GameRoot.Store.RestorePurchase();
	}
}
