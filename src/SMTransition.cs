using UnityEngine;
using System.Collections;

/// <summary>
/// Base of the screen transitions. It starts by itself: the in-transition runs while Process
/// returns true, then callWhenUpdateFinished is sent to eventUpdateReceiver and the transition
/// holds until OnUpdateHoldFinished; the out-transition follows and the object destroys itself.
/// </summary>
public abstract class SMTransition : MonoBehaviour
{
	public enum TransitionState
	{
		IN_TRANSITION,
		HOLD,
		OUT_TRANSITION,
	}

	protected TransitionState state = TransitionState.IN_TRANSITION;
	public string screenId;
	public GameObject eventUpdateReceiver;
	public string callWhenUpdateFinished;

	private bool iHoldFinished = false;

	void Start ()
	{
		StartCoroutine (DoTransition ());
	}

	/// <summary>
	/// Runs the transition for elapsedTime seconds; returns true while it is still running.
	/// </summary>
	protected virtual bool Process (float elapsedTime)
	{
		return false;
	}

	protected virtual IEnumerator DoTransition ()
	{
		state = TransitionState.IN_TRANSITION;
		float time = 0f;
		while (Process (time)) {
			yield return null;
			time += Time.unscaledDeltaTime;
		}

		state = TransitionState.HOLD;
		if (eventUpdateReceiver != null && !string.IsNullOrEmpty (callWhenUpdateFinished)) {
			eventUpdateReceiver.SendMessage (callWhenUpdateFinished);
		} else {
			iHoldFinished = true;
		}
		while (!iHoldFinished) {
			yield return null;
		}

		state = TransitionState.OUT_TRANSITION;
		time = 0f;
		while (Process (time)) {
			yield return null;
			time += Time.unscaledDeltaTime;
		}
		Destroy (gameObject);
	}

	/// <summary>
	/// Ends the hold; the out-transition starts on the next step of DoTransition.
	/// </summary>
	public void OnUpdateHoldFinished ()
	{
		iHoldFinished = true;
	}
}
