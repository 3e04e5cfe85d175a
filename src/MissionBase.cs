/*
 * Builds and runs a mission as an ordered list of tasks. CreateTasks turns the objectives into
 * tasks and appends a landing when none is listed. Activate resets the player and starts the first
 * task. UpdateMission is then polled: it advances to the next task on completion, and it stops the
 * current task and records failure when that task reports failure.
 */
using UnityEngine;
using System.Collections;



public class MissionBase
{
	public TaskBase[] tasks;
	public MissionData missionData;
	TaskBase _currentTask;
	int _currentIdx;
	[HideInInspector]
	public float timerSeconds;
	public string missionId;

	public bool airStart;
	public Transform airSpawn;
	public DroneType drone;
	bool _failed;

	public MissionBase()
	{

	}

	public void CreateTasks(MissionData missionData)
	{
		// Slots are filled in objective order, so three objectives fit, and an objective type
		// without a case leaves its slot null.
		tasks = new TaskBase[3];
		int idx = 0;

		timerSeconds = missionData.timer;

		bool hasLanding = false;

		foreach (var objective in missionData.objectives)
		{
			switch (objective.type)
			{	
				case ObjectiveType.TakeOff:
					tasks[idx] = new TakeoffTask();
					break;
				case ObjectiveType.Flight:
					// The parameter is in minutes, so "5" gives 300 seconds; int.Parse throws on
					// text that is not a number.
					tasks[idx] = new TimedFlightTask(int.Parse(objective.param) * 60);
					break;
				case ObjectiveType.Landing:
					tasks[idx] = new LandTask();
					hasLanding = true;
					break;
				case ObjectiveType.FlyAbove:
					tasks[idx] = new FlyAboveTask(int.Parse(objective.param));
					break;
				case ObjectiveType.FlyThrough:
					tasks[idx] = new FlyThroughTask(objective.param);
					break;
				case ObjectiveType.Photo:
					tasks[idx] = new PhotoTask(objective.param);
					break;
				case ObjectiveType.Locate:
					tasks[idx] = new LocateTask(objective.param);
					break;
				case ObjectiveType.Destroy:
					tasks[idx] = new BombTask(objective.param);
					break;
			}

			idx++;
		}

		// Example: with takeoff, flight and photo objectives, the array grows to four and a
		// LandTask ends the mission.
		if (!hasLanding)
		{
			System.Array.Resize<TaskBase>(ref tasks, 4);
			tasks[3] = new LandTask();
		}
	}

	public void Activate()
	{
		_failed = false;
		// tasks[0] must exist. It is activated after ResetPlayer, so it starts with the player
		// already repositioned.
		_currentTask = tasks[0];
		_currentIdx = 0;

		if (timerSeconds != 0)
		GameRoot.Gui.ShowTimer();

		ResetPlayer();

		Debug.Log("Mission Base > activate task #" + _currentIdx + ": " + _currentTask);

		_currentTask.Activate();
	}

	/// <summary>
	/// This class is not a MonoBehaviour, so the coroutine only runs when some MonoBehaviour starts
	/// it; the overlay appears two seconds later.
	/// </summary>
	IEnumerator ShowMissionHintLater(string hint)
	{
		yield return new WaitForSeconds(2.0f);

        GameRoot.Gui.ShowHintOverlay(hint);
	}

	public void Reset()
	{
		_failed = false;
		_currentTask = null;
		_currentIdx = 0;

		// Only the task flags are cleared, and no task is deactivated here.
		foreach (var task in tasks)
		{
			task.Reset();
		}
	}

	void ResetPlayer()
	{
		if (airStart)
		{
			GameRoot.Player.ResetToAir(airSpawn);
		}
		else
		{
			GameRoot.Player.ResetToAirport();
		}
	}

	public void Deactivate()
	{
		_currentTask = null;
		GameRoot.Gui.HideTimer();
	}

	public bool UpdateMission()
	{
		// A null task means the list has run out or the mission was deactivated, and both count as
		// complete.
		if (_currentTask == null)
		{
			return true;
		}

		bool isComplete = _currentTask.UpdateTask();

		if (isComplete)
		{
			GameRoot.Music.PlaySfx(SoundManager.SfxTrackId.TaskComplete);

			// NextTask deactivates the finished task and activates the next one, returning false
			// past the end.
			if (!NextTask())
			{
				Debug.Log("MissionBase > no more tasks, complete");
				return true;
			}
		}

		// After an advance, this checks the newly activated task, whose flags Activate has just
		// cleared.
		if (_currentTask.isFailed)
		{
			_currentTask.Deactivate();
			_failed = true;
			return false;
		}
		return false;
	}

	private bool NextTask()
	{
		if (_currentTask != null)
		{
			_currentTask.Deactivate();
		}

		_currentIdx++;

		// Example: with four tasks, finishing index 3 makes the index 4, equal to Length, and the
		// mission ends.
		if (_currentIdx == tasks.Length)
		{
			_currentTask = null;
			return false;
		}

		_currentTask = tasks[_currentIdx];
		_currentTask.Activate();

		Debug.Log("MissionBase > new task: #" + _currentIdx + ", " +_currentTask);

		return true;
	}

	public TaskBase currentTask
	{
		get { return _currentTask; }
	}

	public Vector3 currentTarget
	{
		get
		{
			// With no current task, the origin is returned.
			if (_currentTask == null)
				return Vector3.zero;

			return _currentTask.target;
		}
	}

	public bool isFailed
	{
		get { return _failed; }
	}
}
