/*
 * Base for pooled objects, with spawn and despawn hooks and a distance test that decides when an
 * object may be despawned.
 */
using UnityEngine;

public abstract class AbsPoolObject : MonoBehaviour
{
	public float mDespawnDis;

	public abstract void Spawn ();

	public abstract void Despawn ();

	private void Start ()
	{
	}

	private void Update ()
	{
	}

	public bool CheckDespawnDis (Vector3 aPos, int aDir)
	{
		// Direction 0 needs aPos.x at least mDespawnDis beyond this x, 1 the reverse; 2 compares z
		// the same way, and any other value the reverse z.
		if (aDir == 0) {
			if (aPos.x - transform.position.x >= mDespawnDis) {
				return true;
			}
		} else if (aDir == 1) {
			if (transform.position.x - aPos.x >= mDespawnDis) {
				return true;
			}
		} else if (aDir == 2) {
			if (aPos.z - transform.position.z >= mDespawnDis) {
				return true;
			}
		} else if (transform.position.z - aPos.z >= mDespawnDis) {
			return true;
		}
		return false;
	}
}
