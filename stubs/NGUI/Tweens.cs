// UI toolkit stand-in: the concrete tweens (alpha of the object's UISprite, local position, local euler angles,
// local scale), each moving its value from `from` to `to` as UITweener's factor goes from 0 to 1.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null)
		{
			sprite.alpha = from + (to - from) * factor;
		}
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = from + (to - from) * factor;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localEulerAngles = from + (to - from) * factor;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = from + (to - from) * factor;
	}
}
