using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the UITweeners on a set of objects and, once all of them have finished, sends
/// callWhenFinished to eventReceiver. A coroutine polls UpdateTween, so finishing does not depend
/// on a subclass calling it from Update; each Play fires at most once.
/// </summary>
public abstract class AbsPlayTweens : MonoBehaviour
{
	public GameObject eventReceiver;
	public string callWhenFinished;

	private UITweener[] iTweens;
	private int iPlayId = 0;

	public void Play (bool forward, GameObject[] tweens)
	{
		iTweens = new UITweener[tweens == null ? 0 : tweens.Length];
		for (int i = 0; i < iTweens.Length; i++) {
			if (tweens [i] != null) {
				iTweens [i] = tweens [i].GetComponent<UITweener> ();
			}
			if (iTweens [i] != null) {
				iTweens [i].Play (forward);
			}
		}
		iPlayId++;
		StartCoroutine (PollTween (iPlayId));
	}

	IEnumerator PollTween (int aPlayId)
	{
		// A later Play ends this loop; UpdateTween clears iTweens when it fires.
		while (aPlayId == iPlayId && iTweens != null) {
			yield return null;
			if (aPlayId == iPlayId) {
				UpdateTween ();
			}
		}
	}

	/// <summary>
	/// Sends callWhenFinished (read now, not at Play) once every tween has disabled itself.
	/// </summary>
	public void UpdateTween ()
	{
		if (iTweens == null) {
			return;
		}
		for (int i = 0; i < iTweens.Length; i++) {
			if (iTweens [i] != null && iTweens [i].enabled) {
				return;
			}
		}
		iTweens = null;
		if (eventReceiver != null && !string.IsNullOrEmpty (callWhenFinished)) {
			eventReceiver.SendMessage (callWhenFinished);
		}
	}
}
