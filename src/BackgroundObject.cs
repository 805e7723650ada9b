/*
 * Parallax background tile: each physics step it sits at its own origin plus the target's movement
 * since SetTarget, scaled per axis. Tiles form a chain through BGPrev and BGNext, and RefreshPos
 * moves this tile to the end of that chain.
 */
using UnityEngine;

public class BackgroundObject : MonoBehaviour
{
	public GameObject Target;
	public Vector3 TOriPos;
	public Vector3 OriPos;
	public float HorizontalP;
	public float VerticalP;
	public Vector3 Range;
	public float Deep;
	public int Count;
	public float Height;
	public float InvalidDis;
	public GameObject BGPrev;
	public GameObject BGNext;

	private void Start ()
	{
	}

	private void Update ()
	{
	}

	private void FixedUpdate ()
	{
		if (Target != null) {
			float offsetX = 0f;
			float offsetY = 0f;
			if (HorizontalP > 0f) {
				// For example, HorizontalP 0.5 with the target 10 units right of TOriPos.x shifts
				// the tile 5 units; a factor of zero or less holds that axis at its origin.
				offsetX = (Target.transform.position.x - TOriPos.x) * HorizontalP;
			}
			if (VerticalP > 0f) {
				offsetY = (Target.transform.position.y - TOriPos.y) * VerticalP;
			}
			gameObject.transform.position = new Vector3 (OriPos.x + offsetX, OriPos.y + offsetY, OriPos.z);
		}
	}

	public void SetTarget (GameObject aTarget, Vector3 aPos)
	{
		Target = aTarget;
		if (Target != null) {
			TOriPos = Target.transform.position;
		}
		OriPos = aPos;
		gameObject.transform.position = aPos;
	}

	public void RefreshPos ()
	{
		// GetEnd follows BGNext to the last tile; the next tile is unlinked so it becomes the
		// head, and this tile goes one Range.x past the end, at Height and Deep.
		GameObject end = GetEnd (gameObject);
		if (end != null) {
			BackgroundObject next = BGNext.GetComponent<BackgroundObject> ();
			BackgroundObject endBackground = end.GetComponent<BackgroundObject> ();
			next.BGPrev = null;
			BGNext = null;
			BGPrev = end;
			endBackground.BGNext = gameObject;
			SetTarget (Target, new Vector3 (end.transform.position.x + Range.x, Height, Deep));
		}
	}

	public static GameObject GetEnd (GameObject aCur)
	{
		if (aCur == null) {
			return null;
		}
		BackgroundObject background = aCur.GetComponent<BackgroundObject> ();
		if (background.BGNext != null) {
			return GetEnd (background.BGNext);
		}
		return aCur;
	}
}
