/*
 * Writes one objective's text into the row's label and shows only the star child whose number
 * matches the objective's exp.
 */
using UnityEngine;

public class ObjectiveListItem : MonoBehaviour {
	
	
	public void UpdateData(ObjectiveData data) {
		// machinegun x10
		UILabel label = GetComponentInChildren<UILabel>();
		
		Debug.Log("ObjectiveListItem > update with data " + data + " label " + label);
		
		if (label == null) {
			return;
		}
		
		label.text = data.ToDoubleString();
		
		for (int i = 1; i <= 3; i++) {
			Transform levelTransform = transform.FindChild("mission_stars_" + i);
			
			// An exp value outside 1..3 hides all three stars.
			levelTransform.gameObject.SetActive(i == data.exp);
		}
	}
	
}
