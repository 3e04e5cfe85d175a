/*
 * Defines the shared task lifecycle of Activate, repeated UpdateTask and Deactivate, with
 * completion and failure flags. Subclasses set the flags and call the base for the crash check.
 */
using UnityEngine;

public class TaskBase {

	public TaskBase()
	{
		
	}

	public Vector3 target;
	public int index;

	protected bool _complete;
	protected bool _failed;

	public virtual void Activate()
	{
		_complete = false;
		_failed = false;

		ShowTaskHint();
	}

	protected void ShowTaskHint()
	{

	}

	public virtual bool UpdateTask()
	{
		// A crash sets failure but still returns _complete, so the caller must check isFailed
		// separately.
		if (GameRoot.Player.isCrashed)
		{
			_failed = true;
		}

		return _complete;
	}

	public void Reset()
	{
		_complete = false;
		_failed = false;
	}

	public virtual void Deactivate()
	{

	}

	/// <summary>
	/// Lets outside code finish tasks that have no completion condition of their own.
	/// </summary>
	public virtual void Complete()
	{
		Debug.Log("Task [" + ToString() + "] marked as complete");
		_complete = true;
	}

	public bool isComplete
	{
		get { return _complete; }
	}

	public bool isFailed
	{
		get { return _failed; }
	}


}
