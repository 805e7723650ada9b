// UI toolkit stand-in: UITweener, the base of the tweens. It plays while enabled, on unscaled time (so it runs
// while Time.timeScale is 0), and disables itself when it reaches its end, which is how callers see it finished.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;

	float mFactor;
	bool mForward = true;

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	/// <summary>
	/// Runs from the current factor to 1 (forward) or 0 (reverse).
	/// </summary>
	public void Play(bool forward)
	{
		mForward = forward;
		enabled = true;
	}

	void Update()
	{
		float step = duration > 0f ? Time.unscaledDeltaTime / duration : 1f;
		mFactor = System.Math.Clamp(mFactor + (mForward ? step : -step), 0f, 1f);
		OnUpdate(mFactor);
		if (mFactor == (mForward ? 1f : 0f))
		{
			enabled = false;
		}
	}

	/// <summary>
	/// Sets the tweened value for a factor from 0 (from) to 1 (to).
	/// </summary>
	protected abstract void OnUpdate(float factor);
}
