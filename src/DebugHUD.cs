/*
 * Shows on-screen debug text through a singleton label. Each category keeps only its latest line,
 * and every Log call rebuilds the label from all categories. When silent is set, Awake destroys
 * the label object and never registers the instance, so every later Log call returns without
 * effect.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(UILabel))]
public class DebugHUD : MonoBehaviour
{
	private UILabel _output;
	private static DebugHUD _instance;
	private Hashtable _debugCategories;
	public bool silent = false;
	
	
	void Awake()
	{
		_output = GetComponent<UILabel>();
		
		if (silent) {
			Destroy(_output.gameObject);
			return;
		}

		_instance = this;
		_debugCategories = new Hashtable();
		
		if (_output == null) {
			Debug.LogError("DebugHUD > GuiText component not found");
			gameObject.SetActive(false);
		}
		_output.text = string.Empty;
	}
	
	public static void Log(string text)
	{
		if (_instance == null) {
			return;
		}
		
		Log("general", text);
	}
	
	public static void Log(string category, string text)
	{
		if (_instance == null) {
			return;
		}

		_instance._debugCategories[category] = text;
		
		string allLines = string.Empty;
		// Hashtable enumeration does not follow insertion order, so the category lines can appear
		// in any order.
		foreach (string str in _instance._debugCategories.Values)
		{
			allLines = allLines + str + "\n";
		}
		

		_instance._output.text = allLines;
	}
}
