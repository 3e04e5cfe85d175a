/*
 * Defines the XML-serialized game design (objectives and ranks) and the player's current
 * three-objective mission. GameDesignData is the XmlSerializer root. Its lookups scan linearly and
 * return the first match or null. MissionData saves only the objective ids and the timer in
 * PlayerPrefs; on load it turns the ids back into objects through LanguageManager. ObjectiveData
 * carries the display text, and desc is used as a format string filled in from param.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("GameDesign")]
public class GameDesignData {
	[XmlArray("Objectives")]
	[XmlArrayItem("Objective")]
	public ObjectiveData[] objectives;
	
	[XmlArray("Ranks")]
	[XmlArrayItem("Rank")]
	public PlayerRank[] ranks;
	
	/// <summary>
	/// Builds a multi-line debug summary and needs both arrays filled by deserialization.
	/// </summary>
	public string GetStats() {
		string stats = "Objectives: " + objectives.Length + "\n";
		foreach (ObjectiveData o in objectives) {
			stats += "\t" + o.ToString() + "\n";
		}
		
		stats += "Ranks: " + ranks.Length + "\n";
		foreach (PlayerRank r in ranks) {
			stats += "\t" + r.ToString() + "\n";
		}
		
		return stats;
	}
	
	public ObjectiveData GetObjectiveById(string id) {
		foreach (ObjectiveData o in objectives) {
			if (o.id == id) {
				return o;
			}
		}
		return null;
	}
	
	/// <summary>
	/// An empty param returns the first objective of that type. Otherwise param must also match,
	/// ignoring case, so "smalltarget" finds an objective whose param is "SmallTarget".
	/// </summary>
	public ObjectiveData GetObjectiveByType(ObjectiveType type, string param) {
		foreach (ObjectiveData o in objectives) {
			if (o.type == type) {
				if (param != string.Empty) {
					if (String.Equals(o.param, param, StringComparison.OrdinalIgnoreCase)) {
						return o; 
					}
				} else {
					return o; 
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Titles are compared exactly, so case matters.
	/// </summary>
	public PlayerRank GetRankByName(string name) {
		foreach (PlayerRank r in ranks) {
			if (r.title == name) {
				return r;
			}
		}
		return null;
	}
}

public class PlayerRank {
	[XmlAttribute("idx")]
	public int idx;
	public string title = string.Empty;
	/// <summary>
	/// PlayerProgress promotes once experience reaches this value on the next rank.
	/// </summary>
	public int exp = 1;
	/// <summary>
	/// Given in minutes; callers multiply it by 60 to get seconds.
	/// </summary>
	public int timer = 0;
	
	public override string ToString()
	{
		return "Rank #\"" + idx + "\"" + title + "\", exp: " + exp;
	}
	
	/// <summary>
	/// Orders ranks by idx: returns 1 when this idx is higher than other's, -1 when lower, and 0
	/// when equal.
	/// </summary>
	public int Compare(PlayerRank other) {
		if (other.idx < idx) {
			return 1; 
		} else if (other.idx > idx) {
			return -1;
		} else {
			return 0;
		}
	}
}

public class MissionData {
	/// <summary>
	/// Always three slots; Save, the generators and the logging index 0 to 2 directly.
	/// </summary>
	public ObjectiveData[] objectives = new ObjectiveData[3];
	public int timer = 0;
	
	/// <summary>
	/// A slot whose key is missing stays null, and the timer stays 0 when no value was saved.
	/// </summary>
	public static MissionData Load() {
		MissionData data = new MissionData();
		data.objectives = new ObjectiveData[3];
		data.LoadObjective(0);
		data.LoadObjective(1);
		data.LoadObjective(2);
		
		if (PlayerPrefs.HasKey("missionTimer")) {
			data.timer = PlayerPrefs.GetInt("missionTimer");
			Debug.Log("MissionData > loaded timer " + data.timer);
		}
		return data;
	}
	
	/// <summary>
	/// Stores only the ids, so Load has to look the objects up again.
	/// </summary>
	public void Save() {
		if (objectives == null) return;
		PlayerPrefs.SetString("objective0", objectives[0].id);
		PlayerPrefs.SetString("objective1", objectives[1].id);
		PlayerPrefs.SetString("objective2", objectives[2].id);
		PlayerPrefs.SetInt("missionTimer", timer);
	}
	
	public int totalXp {
		get {
			int xp = 0;
			foreach (ObjectiveData o in objectives) {
				xp += o.exp;
			}
			return xp;
		}
	}
	
	/// <summary>
	/// Fills the slots in order and passes the array each time, so the generator can see what is
	/// already chosen. The timer becomes the rank's minutes in seconds, for example 5 becomes 300.
	/// </summary>
	public void GenerateForRank(PlayerRank rank) {
		objectives[0] = LanguageManager.GenerateObjectiveForRank(rank, objectives);
		objectives[1] = LanguageManager.GenerateObjectiveForRank(rank, objectives);
		objectives[2] = LanguageManager.GenerateObjectiveForRank(rank, objectives);
		
		Debug.Log("MissionData > Generated objectives for rank #" + rank);
		Debug.Log("\t" + objectives[0].ToString());
		Debug.Log("\t" + objectives[1].ToString());
		Debug.Log("\t" + objectives[2].ToString());
		
		timer = rank.timer * 60;
	}
	
	/// <summary>
	/// Leaves the slot unchanged when no id was saved for it.
	/// </summary>
	private void LoadObjective(int idx) {
		if (PlayerPrefs.HasKey("objective" + idx)) {
			objectives[idx] = LanguageManager.GetObjectiveById(PlayerPrefs.GetString("objective" + idx));
			Debug.Log("MissionData > loaded objective " + objectives[idx].ToString());
		}
	}
}

public class ObjectiveData {
	[XmlAttribute("id")]
	public string id = string.Empty;
	[XmlAttribute("type")]
	public ObjectiveType type;
	[XmlAttribute("param")]
	public string param = string.Empty;
	[XmlAttribute("hide")]
	public bool hide;
	
	public string name = string.Empty;
	public string desc = string.Empty;
	public int exp;
	
	public override string ToString() {
		return "[Objective " + id + " (" + type + ", " + param + "): " + name + ", exp " + exp + "]";
	}
	
	/// <summary>
	/// Returns the name, then on a new line desc with {0} replaced by param; for example, desc
	/// "Destroy {0}" with param "Tank" gives "Destroy Tank".
	/// </summary>
	public string ToDoubleString() {
		return name + "\n" + String.Format(desc, param);
	}
}
