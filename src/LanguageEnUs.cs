/*
 * Builds the English text table, mapping each Strings key to its display text. GetStrings creates
 * a new dictionary on every call, so each caller gets its own table and changes to it do not reach
 * other callers. Several entries hold numbered {0} or {1} slots in string.Format composite style,
 * so whoever displays them must supply that many arguments. A \n inside an entry breaks the
 * displayed text onto a new line.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanguageEnUs
{
	// Get All Strings
	public static Dictionary<Strings, string> GetStrings()
	{
		// Entries are set through the indexer rather than Add, so assigning the same key twice
		// keeps the later text instead of throwing.
		Dictionary<Strings, string> strings = new Dictionary<Strings, string>();

		strings[Strings.LocateHint] = "Locate target in the specified area";
		strings[Strings.MarkerHint] = "When target is in sight, tap & hold it until the marker is deployed";
		strings[Strings.RelandHint] = "Reland the plane to complete the mission";
		strings[Strings.CrashHint] = "Crash the drone outside force field to complete mission";
		strings[Strings.PhotoHint] = "Make a photo of the location.\nFly above target and press the photo button";
		// {0} receives the distance to the target, already formatted as text.
		strings[Strings.BombHint] = "Bomb the target.\nTarget is {0} away";
		strings[Strings.TakeOffHint] = "Perform a successful take-off";
		// {0} is the count eliminated so far and {1} the total, for example 3 and 5 give
		// "Eleminated 3 of 5".
		strings[Strings.MachineGunHint] = "Machine gun the targets.\nEleminated {0} of {1}";
		strings[Strings.NukeHint] = "Nuke the target by crashing into it";
		strings[Strings.FreeFlightHint] = "Free flight mode\nExit the mission by crashing or aborting";
		strings[Strings.TimedFlightHint] = "Fly for {0} seconds without crashing";
		strings[Strings.FlyAboveHint] = "Fly higher then {0} meters";
		strings[Strings.FlyThroughHint] = "Fly through the {0}";
		strings[Strings.TargetDestroyed] = "Target destroyed";
		strings[Strings.MissionCompleteHint] = "Mission complete";
		strings[Strings.MissionFailedHint] = "Mission failed";
		strings[Strings.MissionTimeoutHint] = "Time out!";
		strings[Strings.DroneGlobalHawk] = "Global Hawk";
		strings[Strings.DronePredator] = "Predator";
		strings[Strings.DroneReaper] = "Reaper";
		strings[Strings.DroneX47] = "X47B";
		strings[Strings.DroneAGM158] = "AGM-158";
		strings[Strings.Missiles] = "Missiles";
		strings[Strings.Ammo] = "Ammo";
		strings[Strings.Reloading] = "Reloading...";
		strings[Strings.MissionSuccessLabel] = "You have completed all the tasks and gained {0} XP";
		strings[Strings.NextRankLabel] = "New rank:";
		strings[Strings.NeedExpLabel] = "Need {0} xp to:";
		// {p} is not a numeric format item. Passed to string.Format unchanged, this text would
		// raise a FormatException.
		strings[Strings.TakeoffMissionHint] = "Follow the indicator - it should point UP to locate the next objective (Target, Airport){p}You will see a green target indicator - this is your primary objective{p}When you are close to a target, the missiles will automatically lock on the target";
		strings[Strings.TakeOffHint2] = "Use Compass Indicator to find target, follow the green target";

		return strings;
	}
}
