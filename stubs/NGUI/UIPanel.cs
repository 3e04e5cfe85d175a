// Stand-in for the NGUI plug-in's UIPanel: the root of a group of widgets; there are no draw calls to rebuild here.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	/// <summary>
	/// Asks the panel to rebuild its widgets' geometry; nothing is drawn here, so nothing to do.
	/// </summary>
	public void Refresh()
	{
	}
}
