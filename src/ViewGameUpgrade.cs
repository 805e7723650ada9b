using UnityEngine;

public class ViewGameUpgrade : AbsView
{
	// Set by the paid answer "6" (FollowCameraControl).
	public static bool open;
}
