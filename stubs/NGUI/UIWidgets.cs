// UI toolkit stand-in: the widgets the views set and read (label text, sprite name and alpha, slider value,
// popup list choice, scroll view movement). Plain data; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public float alpha = 1f;
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public string value;
}

public class UIScrollView : MonoBehaviour
{
	/// <summary>
	/// Moves the scrolled content (this object) by the given local offset.
	/// </summary>
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition = transform.localPosition + relative;
	}
}
