// Stand-in for the NGUI plug-in's UIImageButton: switches its target sprite between the normal, hover, pressed and disabled sprite names.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	[SerializeField]
	bool mIsEnabled = true;

	/// <summary>
	/// A disabled button shows the disabled sprite and ignores hover and press.
	/// </summary>
	public bool isEnabled
	{
		get { return mIsEnabled; }
		set
		{
			mIsEnabled = value;
			UpdateImage();
		}
	}

	void Awake()
	{
		if (target == null)
			target = GetComponentInChildren<UISprite>();
	}

	void OnEnable()
	{
		UpdateImage();
	}

	void OnHover(bool isOver)
	{
		if (mIsEnabled)
			SetSprite(isOver ? hoverSprite : normalSprite);
	}

	void OnPress(bool pressed)
	{
		if (mIsEnabled)
			SetSprite(pressed ? pressedSprite : normalSprite);
	}

	void UpdateImage()
	{
		SetSprite(mIsEnabled ? normalSprite : disabledSprite);
	}

	void SetSprite(string spriteName)
	{
		// An unset sprite name leaves the current sprite in place.
		if (target != null && !string.IsNullOrEmpty(spriteName))
			target.spriteName = spriteName;
	}
}
