// Stand-in for the NGUI plug-in's UISprite: a widget holding the name of the atlas sprite it shows.
using UnityEngine;

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
}
