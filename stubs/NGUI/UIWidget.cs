// Stand-in for the NGUI plug-in's UIWidget: the base of labels, sprites and textures, holding colour, alpha and depth (nothing is drawn here).
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}
