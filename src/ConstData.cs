/// <summary>
/// Fixed names and values shared by the scripts.
/// </summary>
public class ConstData
{
	public const string GAME_TAG_GROUND = "Ground";
	public const string GAME_TAG_BRICK = "Brick";
	// Camera shake intensity per level: how far the camera's rotation parts are jittered.
	public const float GAME_UI_SHAKEBASE = 0.02f;
}
