/*
 * Whenever it is enabled, looks up its objective by id, writes the objective's name (formatted
 * with its param) into the first child label, and sets the first child sprite's alpha. Logs a
 * warning and leaves the UI unchanged when the id is unknown.
 */
using UnityEngine;

public class ObjectiveItem : MonoBehaviour {
	public string objectiveId;
	
	private void OnEnable() {
		UpdateObjectiveData();
	}
	
	private void UpdateObjectiveData() {
		var objectiveData = LanguageManager.GetObjectiveById( objectiveId );
		
		if (objectiveData == null) {
			Debug.LogWarning(string.Format("ObjectiveItem > objective with id '{0}' was not found", objectiveId));
			return;
		}
		
		var label = GetComponentInChildren<UILabel>();
		label.text = string.Format( objectiveData.name, objectiveData.param );
		
		var isCompleted = true;
		var checker = GetComponentInChildren<UISprite>();
		checker.color = new Color( 1f, 1f, 1f, isCompleted ? 1f : .3f );
	}
}
