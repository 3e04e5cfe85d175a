/*
 * Marks a scene target for tasks to pick by targetType, with a per-target float setting. Awake
 * defaults linkedObject to this object, and trigger callbacks track whether something is inside
 * the volume.
 */
using UnityEngine;

public class TargetDefintion : MonoBehaviour {
	public string targetType;
	public float floatParam;
	[HideInInspector]
	public bool picked;
	bool _isPlayerInTarget;
	public GameObject linkedObject;

	void Awake()
	{
		if (linkedObject == null)
		{
			linkedObject = gameObject;		// point to self
		}
	}

	public bool isPlayerInTarget
	{
		get { return _isPlayerInTarget;}
	}

	/// <summary>
	/// Any collider sets the flag, and any exit clears it, even if another collider is still
	/// inside.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		_isPlayerInTarget = true;
	}

	void OnTriggerExit(Collider other)
	{
		_isPlayerInTarget = false;
	}
}
