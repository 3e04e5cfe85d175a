// Stand-in for the NGUI plug-in's UIWidget: the base of labels, sprites and textures, holding their colour (nothing is drawn here).
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}
