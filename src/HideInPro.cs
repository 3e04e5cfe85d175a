using UnityEngine;

public class HideInPro : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Shown only in the free version.
		if (!GameRoot.isFreeVersion) {
			this.gameObject.SetActive(false);
		}
	}
}
