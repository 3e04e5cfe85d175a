// The host's part in place of Unity's player: registers the scenes built in code and the prefabs,
// loads a scene, and turns typed commands into touches, keys and frames of the engine loop.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public class Host {
	public bool quit;

	private static readonly string[] SceneNames = { "startup", "main", "DesertStorm", "FijiIsland", "gaircraft" };

	public static bool IsSceneName(string name) { return Array.IndexOf(SceneNames, name) >= 0; }

	public Host() {
		Engine.Reset();
		Engine.RegisterScene(0, SceneNames[0], () => new GameObject("Startup").AddComponent<StartupRoutine>());
		Engine.RegisterScene(1, SceneNames[1], MainScene.Build);
		Engine.RegisterScene(2, SceneNames[2], LocationScenes.BuildDesertStorm);
		Engine.RegisterScene(3, SceneNames[3], LocationScenes.BuildFijiIsland);
		Engine.RegisterScene(4, SceneNames[4], GAircraftScene.Build);
		Prefabs.Register();
	}

	/// <summary>Loads scene 0, or the named scene, and runs a few frames so it is on screen.</summary>
	public void Start(string scene = null) {
		Engine.LoadScene(scene == null ? 0 : Array.IndexOf(SceneNames, scene), false);
		Engine.Run(0.1f);
	}

	/// <summary>Runs one command line and returns what it prints (empty for most commands).</summary>
	public string Execute(string line) {
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return "";
		int space = line.IndexOf(' ');
		string command = space < 0 ? line : line.Substring(0, space);
		string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
		try {
			switch (command) {
			case "click": return Send(rest, "OnClick", null);
			case "press": return Send(rest, "OnPress", true);
			case "release": return Send(rest, "OnPress", false);
			case "key": return Key(rest, true);
			case "keyup": return Key(rest, false);
			case "axis": {
				string name = NameOf(rest, out float value);
				Input.SetAxis(name, value);
				Engine.Frame();
				return "";
			}
			case "mouse": {
				string[] xy = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				Vector2 point = new Vector2(Number(xy[0]), Number(xy[1]));
				Input.mousePosition = point;
				Input.SetTouches(new Touch { position = point, phase = TouchPhase.Stationary, tapCount = 1 });
				Engine.Frame();
				return "";
			}
			case "slide": {
				string name = NameOf(rest, out float value);
				GameObject go = GameObject.Find(name);
				UISlider slider = go != null ? go.GetComponent<UISlider>() : null;
				if (slider == null) return "error: no active slider named '" + name + "'";
				slider.sliderValue = value;
				Engine.Frame();
				return "";
			}
			case "wait":
				Engine.Run(Number(rest));
				return "";
			case "screen": return Screen();
			case "inspect": return Inspect(rest);
			case "quit":
				quit = true;
				return "";
			default:
				return "error: unknown command '" + command + "'";
			}
		} catch (FormatException) {
			return "error: bad number in '" + line + "'";
		} catch (IndexOutOfRangeException) {
			return "error: missing argument in '" + line + "'";
		}
	}

	private static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>Splits "NAME VALUE", where the name may hold spaces.</summary>
	private static string NameOf(string rest, out float value) {
		int last = rest.LastIndexOf(' ');
		if (last < 0) throw new IndexOutOfRangeException();
		value = Number(rest.Substring(last + 1));
		return rest.Substring(0, last).Trim();
	}

	/// <summary>A touch on a UI object: the message goes to the named active object, as NGUI sends it.</summary>
	private static string Send(string name, string message, object value) {
		GameObject go = GameObject.Find(name);
		if (go == null) return "error: no active object named '" + name + "'";
		go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		Engine.Frame();
		return "";
	}

	private static string Key(string name, bool down) {
		if (!Enum.TryParse(name, true, out KeyCode key)) return "error: unknown key '" + name + "'";
		Input.SetKey(key, down);
		Engine.Frame();
		return "";
	}

	/// <summary>The stand-in for looking at the screen: active panels, active labels, playing sounds.</summary>
	private static string Screen() {
		StringBuilder b = new StringBuilder();
		List<string> panels = new List<string>();
		foreach (GameObject go in Engine.AllObjects()) {
			if (!go.activeInHierarchy) continue;
			if (go.GetComponent<UIPanel>() != null) panels.Add(go.name);
		}
		b.Append("panels: ").Append(string.Join(", ", panels));
		foreach (GameObject go in Engine.AllObjects()) {
			if (!go.activeInHierarchy) continue;
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.enabled && !string.IsNullOrEmpty(label.text)) {
				b.Append('\n').Append(go.name).Append(": ").Append(label.text.Replace("\n", " | "));
			}
			foreach (AudioSource source in go.GetComponents<AudioSource>()) {
				if (source.isPlaying && source.loop) b.Append("\nmusic: ").Append(source.clip.name);
			}
		}
		return b.ToString();
	}

	private static string Inspect(string name) {
		GameObject go = GameObject.Find(name);
		if (go == null) return "error: no active object named '" + name + "'";
		Rigidbody body = go.GetComponent<Rigidbody>();
		return string.Format(CultureInfo.InvariantCulture, "{0}: position {1} rotation {2} velocity {3}",
			go.name, go.transform.position, go.transform.eulerAngles, body != null ? body.velocity : Vector3.zero);
	}
}
