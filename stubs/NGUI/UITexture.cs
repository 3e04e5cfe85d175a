// Stand-in for the NGUI plug-in's UITexture: a widget showing a texture through a material whose parameters the game sets.
using UnityEngine;

public class UITexture : UIWidget
{
	[SerializeField]
	Material mMaterial;

	/// <summary>
	/// The material the texture is drawn with; a widget given none gets its own on first use.
	/// </summary>
	public Material material
	{
		get
		{
			if (mMaterial == null)
				mMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
			return mMaterial;
		}
	}
}
