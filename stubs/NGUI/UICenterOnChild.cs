// Stand-in for the NGUI plug-in's UICenterOnChild: snaps the child nearest the panel's middle to it, then reports the centred object.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnFinished();

	/// <summary>
	/// Raised after each recentre, once centeredObject is set.
	/// </summary>
	public OnFinished onFinished;

	GameObject mCenteredObject;
	bool mStarted;

	public GameObject centeredObject { get { return mCenteredObject; } }

	void Start()
	{
		mStarted = true;
		Recenter();
	}

	void OnEnable()
	{
		if (mStarted)
			Recenter();
	}

	/// <summary>
	/// The content is the UIDraggablePanel's transform (on this object or a parent), else this
	/// transform. Its pending momentum is applied first; then the active child of this transform
	/// nearest the content parent's origin (the panel's middle) is moved onto it in x and y.
	/// </summary>
	public void Recenter()
	{
		UIDraggablePanel draggable = FindDraggablePanel();
		Transform content = draggable != null ? draggable.transform : transform;

		if (draggable != null && draggable.currentMomentum != Vector3.zero)
		{
			draggable.MoveRelative(draggable.currentMomentum);
			draggable.currentMomentum = Vector3.zero;
		}

		Transform middleSpace = content.parent;
		Transform nearest = null;
		Vector3 nearestPos = Vector3.zero;
		float nearestDistance = float.MaxValue;

		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf)
				continue;

			Vector3 pos = middleSpace != null ? middleSpace.InverseTransformPoint(child.position) : child.position;
			float distance = pos.x * pos.x + pos.y * pos.y;
			if (distance < nearestDistance)
			{
				nearest = child;
				nearestPos = pos;
				nearestDistance = distance;
			}
		}

		if (nearest == null)
			return;

		content.localPosition = content.localPosition - new Vector3(nearestPos.x, nearestPos.y, 0f);
		mCenteredObject = nearest.gameObject;

		if (onFinished != null)
			onFinished();
	}

	UIDraggablePanel FindDraggablePanel()
	{
		for (Transform t = transform; t != null; t = t.parent)
		{
			UIDraggablePanel draggable = t.GetComponent<UIDraggablePanel>();
			if (draggable != null)
				return draggable;
		}
		return null;
	}
}
