using UnityEngine;

/// <summary>
/// The signed-in player's data shared by the scripts: the player, the device, the sound switch,
/// the chosen city, the statistics totals of all runs and the missions.
/// </summary>
public class CommonSingeData
{
	public static PlayerSingeSimpleInfo mPlayer = new PlayerSingeSimpleInfo();
	public static string mDeviceId = SystemInfo.deviceUniqueIdentifier;
	public static bool mSound = true;
	public static int iCityid;
	public static Statistics GameStatistics = new Statistics();
	private static MissionManager iMissionManager;

	public static int Money() {
		return mPlayer.Money;
	}

	public static void SetMoney(int aMoney) {
		mPlayer.Money = aMoney;
	}

	public static int Cash() {
		return mPlayer.Cash;
	}

	public static void SetCash(int aCash) {
		mPlayer.Cash = aCash;
	}

	/// <summary>
	/// Keeps money, cash, totals and missions, together with the settings, in PlayerPrefs.
	/// </summary>
	public static void Save() {
		CommonData.Save(true);
	}

	public static MissionManager GetMyMissionManager() {
		if (iMissionManager == null) {
			iMissionManager = new MissionManager();
		}
		return iMissionManager;
	}
}
