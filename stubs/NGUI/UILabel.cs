// Stand-in for the NGUI plug-in's UILabel: a widget holding the text it shows.
using UnityEngine;

public class UILabel : UIWidget
{
	public string text = string.Empty;
}
