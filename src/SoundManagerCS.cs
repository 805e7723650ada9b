using UnityEngine;

/// <summary>
/// The runner's sounds: each CharacterSounds value indexes a clip played on this object's
/// AudioSource.
/// </summary>
public class SoundManagerCS : MonoBehaviour
{
	public enum CharacterSounds
	{
		Start,
		JumpSwitch,
		Roll,
		Fall,
		CrashDie,
		ItemUseOver,
		UseToll,
		Smoke,
		Recover,
	}

	public AudioClip[] mSounds;

	public void playSound (CharacterSounds aSound)
	{
		int lIndex = (int)aSound;
		if (audio == null || mSounds == null || lIndex >= mSounds.Length || mSounds [lIndex] == null) {
			return;
		}
		audio.clip = mSounds [lIndex];
		audio.Play ();
	}
}
