using UnityEngine;

/// <summary>
/// A plain wind: a constant wind vector, everywhere or within radius of this object. The wind at a
/// point is the sum of every active GWindBasic that reaches it, and zero where none is set.
/// </summary>
public class GWindBasic : MonoBehaviour
{
	public Vector3 wind = Vector3.zero;
	/// <summary>
	/// 0 or less: the wind blows everywhere.
	/// </summary>
	public float radius = 0;

	public static Vector3 windAt(Vector3 position)
	{
		Vector3 total = Vector3.zero;
		foreach (Object o in Object.FindObjectsOfType(typeof(GWindBasic)))
		{
			GWindBasic w = (GWindBasic)o;
			if (w.enabled && (w.radius <= 0 || (position - w.transform.position).magnitude <= w.radius))
			{
				total += w.wind;
			}
		}
		return total;
	}
}
