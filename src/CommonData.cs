using LitJson;
using UnityEngine;

/// <summary>
/// Settings and totals kept across restarts in PlayerPrefs: the voice switch, the ride teaching
/// flag, all gold and the high score, and through CommonSingeData the player's money and cash, the
/// statistics totals and the mission progress.
/// </summary>
public class CommonData
{
	public static bool mVoice = true;
	public static bool RideTeach = false;
	// The player whose data Load restored; saving another (a fresh one) would overwrite the kept data.
	private static PlayerSingeSimpleInfo iLoadedPlayer;

	public static void Load() {
		mVoice = PlayerPrefs.GetInt("Voice", 1) == 1;
		RideTeach = PlayerPrefs.GetInt("RideTeach", 0) == 1;
		ToolData.goldAll = PlayerPrefs.GetInt("GoldAll", 0);
		ToolData.HighScore = PlayerPrefs.GetInt("HighScore", 0);
		CommonSingeData.SetMoney(PlayerPrefs.GetInt("Money", 0));
		CommonSingeData.SetCash(PlayerPrefs.GetInt("Cash", 0));

		Statistics lTotal = new Statistics();
		JsonData lData = Parse(PlayerPrefs.GetString("Statistics", string.Empty));
		if (AbsJsonObject.IsObject(lData)) {
			lTotal.ReadJson(lData);
			// Totals without their arrays could not be added to (Statistics + needs them).
			if (lTotal.Item == null || lTotal.Prop == null || lTotal.Brick == null || lTotal.BrickBreak == null || lTotal.ShopGoods == null) {
				lTotal = new Statistics();
			}
		}
		CommonSingeData.GameStatistics = lTotal;
		CommonSingeData.GetMyMissionManager().ReadJson(Parse(PlayerPrefs.GetString("Mission", string.Empty)));
		iLoadedPlayer = CommonSingeData.mPlayer;
	}

	/// <summary>
	/// aLocal writes everything to PlayerPrefs; aNet and aTarget would send it to the server, which
	/// keeps no such data here, so they are not used.
	/// </summary>
	public static void Save(bool aLocal, bool aNet = false, object aTarget = null) {
		if (!aLocal || iLoadedPlayer == null || iLoadedPlayer != CommonSingeData.mPlayer) {return;}
		PlayerPrefs.SetInt("Voice", mVoice ? 1 : 0);
		PlayerPrefs.SetInt("RideTeach", RideTeach ? 1 : 0);
		PlayerPrefs.SetInt("GoldAll", ToolData.goldAll);
		PlayerPrefs.SetInt("HighScore", ToolData.HighScore);
		PlayerPrefs.SetInt("Money", CommonSingeData.Money());
		PlayerPrefs.SetInt("Cash", CommonSingeData.Cash());
		PlayerPrefs.SetString("Statistics", CommonSingeData.GameStatistics.GetJsonBody());
		PlayerPrefs.SetString("Mission", CommonSingeData.GetMyMissionManager().GetJsonBody());
		PlayerPrefs.Save();
	}

	static JsonData Parse(string aText) {
		if (string.IsNullOrEmpty(aText)) {return null;}
		try {
			return JsonMapper.ToObject(aText);
		} catch (System.Exception) {
			return null;
		}
	}
}
