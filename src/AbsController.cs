/*
 * Base for scene controllers: one looping music source with its clip list, a pool of effect
 * sources, and calls that pass scene loading, memory release and quitting on to a scene loader or
 * the engine.
 */
using UnityEngine;

public abstract class AbsController : MonoBehaviour
{
	protected AsyncOperation iAsync;
	public UIPop Pop;
	public AudioListener iAL;
	public AudioSource iBMAS;
	public AudioClip[] iBMAC;
	public AudioSource[] iEMAS;
	public AudioClip[] iEMAC;

	private void Start ()
	{
	}

	private void Update ()
	{
	}

	public void PlayMusic (int aIndex)
	{
		if (aIndex < 0 || aIndex >= iBMAC.Length) {
			return;
		}
		// If the requested clip is already playing it keeps running instead of restarting; an
		// out-of-range index is ignored.
		if (iBMAS.isPlaying) {
			if (iBMAS.clip == iBMAC[aIndex]) {
				return;
			}
			iBMAS.Stop ();
		}
		iBMAS.clip = iBMAC[aIndex];
		iBMAS.loop = true;
		iBMAS.Play ();
	}

	public void PlayEffect (int aIndex)
	{
		if (aIndex < 0 || aIndex >= iEMAC.Length) {
			return;
		}
		PlayeEffect (iEMAC[aIndex]);
	}

	public void PlayeEffect (AudioClip aAC)
	{
		// The first idle source takes the clip; when every source is busy the effect is dropped.
		for (int i = 0; i < iEMAS.Length; i++) {
			if (!iEMAS[i].isPlaying) {
				iEMAS[i].clip = aAC;
				iEMAS[i].loop = false;
				iEMAS[i].Play ();
				return;
			}
		}
	}

	public void LoadGameScene (string aName, bool aIsAsync = true, bool aIsAdd = false)
	{
		LoadSceneManager.getInstance ().LoadScene (aName, aIsAsync);
	}

	public void ClearMemory ()
	{
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
	}

	public void Exit ()
	{
		Application.Quit ();
	}
}
