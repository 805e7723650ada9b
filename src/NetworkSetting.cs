/// <summary>
/// Where the game server is; GameController hands mServerUrl to its GameConnection at start.
/// </summary>
public static class NetworkSetting
{
	public static string mServerUrl = "http://127.0.0.1:8123/";
}
