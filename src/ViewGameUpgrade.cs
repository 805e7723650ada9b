using UnityEngine;

/// <summary>
/// The upgrade panel's switch: open is set by the paid answer "6" (FollowCameraControl).
/// </summary>
public class ViewGameUpgrade : MonoBehaviour
{
	public static bool open;
}
