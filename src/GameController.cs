/*
 * Top-level controller and singleton: it switches screens by closing the current model and opening
 * the next, controls sound and saves that setting, and talks to the server through a
 * GameConnection. On start it logs in with the device ID, opens the home screen and applies the
 * saved voice setting. Requests name callback methods on this object, which fill player data or
 * the ranking.
 */
using UnityEngine;

public class GameController : AbsController
{
	private static GameObject container;
	public HomeModel Home;
	public RunModel Run;
	public ShopModel Shop;
	public HelpModel Help;
	public RoleChangeModel RoleChange;
	public FlyMotorChangeModel FlyMotorChange;
	private AbsModel CurrModel;
	public static string badWords;
	private string loadedText;
	private GameConnection iConnection;
	public RankItem[] rank = new RankItem[0];
	public RankItem[] MyRank = new RankItem[0];
	private static GameController instance = null;

	public static GameController GetInstance ()
	{
		// With no live controller a new object named Controller is made to host one; a later Start
		// on another controller destroys the old host and takes over.
		if (container == null || instance == null) {
			container = new GameObject ();
			container.name = "Controller";
			instance = container.AddComponent<GameController> ();
		}
		return instance;
	}

	private void Awake ()
	{
		loadedText = ResourceManager.getInstance ().LoadText ("Data/bad", ResourceManager.ResourceLocation.Resource);
		// The loaded word list only appears in badWords five seconds after Awake, through c.
		Invoke ("c", 5f);
	}

	private void c ()
	{
		badWords = loadedText;
	}

	private void Start ()
	{
		if (container != gameObject) {
			if (container == null) {
				container = gameObject;
				instance = this;
			} else {
				Destroy (container);
				container = gameObject;
				instance = this;
			}
		}
		CommonSingeData.mPlayer = new PlayerSingeSimpleInfo ();
		InitConnection ();
		NetLogin (CommonSingeData.mDeviceId);
		Invoke ("music", 0.5f);
		GoHome ();
		CommonData.Load ();
		if (CommonData.mVoice) {
			SetAudio (true);
		} else {
			SetAudio (false);
		}
		AndroidBinding.eOperator ();
	}

	private void music ()
	{
		// Half a second after Start, sound is forced on when IAP.aa equals this value, overriding
		// the saved setting.
		if (IAP.aa == "10006245") {
			SetAudio (true);
		}
	}

	private void FixedUpdate ()
	{
	}

	private void Update ()
	{
	}

	public void SetAudio (bool aOn)
	{
		CommonSingeData.mSound = aOn;
		if (aOn) {
			iBMAS.mute = false;
			iBMAS.Play ();
			// The global listener volume follows the setting, so every sound goes silent when
			// muted; the choice is stored as 1 or 0 under SettingSound.
			AudioListener.volume = 1f;
			for (int i = 0; i < iEMAS.Length; i++) {
				iEMAS[i].mute = false;
			}
		} else {
			iBMAS.mute = true;
			AudioListener.volume = 0f;
			iBMAS.Stop ();
			for (int i = 0; i < iEMAS.Length; i++) {
				iEMAS[i].mute = true;
			}
		}
		if (CommonSingeData.mSound) {
			PlayerPrefs.SetInt ("SettingSound", 1);
		} else {
			PlayerPrefs.SetInt ("SettingSound", 0);
		}
	}

	public bool GetAudio ()
	{
		return CommonSingeData.mSound;
	}

	public void SetModel (AbsModel aModel)
	{
		// A null model is ignored and the current screen stays open; passing the current model
		// closes and reopens it.
		if (aModel != null) {
			if (CurrModel != null) {
				CurrModel.Close ();
			}
			CurrModel = aModel;
			CurrModel.Open ();
		}
	}

	public AbsModel CurrentModel ()
	{
		return CurrModel;
	}

	public void GoHome ()
	{
		SetModel (Home);
	}

	public void GoRun ()
	{
		SetModel (Run);
	}

	public void GoRoleChange ()
	{
		SetModel (RoleChange);
	}

	public void GoFlyMotorChange ()
	{
		SetModel (FlyMotorChange);
	}

	private void InitConnection ()
	{
		iConnection = gameObject.GetComponent<GameConnection> ();
		if (iConnection == null) {
			iConnection = gameObject.AddComponent<GameConnection> ();
		}
		iConnection.InitConnection (GamePacketsFactory.CreateF (), string.Empty);
		iConnection.SetBaseUrl (NetworkSetting.mServerUrl);
	}

	public void NetError ()
	{
	}

	public void NetLogin (string aDID)
	{
		// The three strings name methods on this object that the connection calls back by name.
		iConnection.DoRequest (gameObject, "NetLoginComplete", "NetLoginError", "NetError", 2, new object[] { aDID });
	}

	public void NetLoginComplete (BasePacket aBP)
	{
		NetLoginPacket packet = (NetLoginPacket) aBP;
		CommonSingeData.mPlayer.ID = packet.ID;
		CommonSingeData.mPlayer.NiceName = packet.NickName;
		print (packet.sTime);
		CommonSingeData.mPlayer.NowDate = ConvertLongDateTime (packet.sTime);
		print (CommonSingeData.mPlayer.NowDate);
		print (CommonSingeData.mPlayer.ID);
		print (CommonSingeData.mPlayer.NiceName);
	}

	public static System.DateTime ConvertLongDateTime (long d)
	{
		// The value is read as milliseconds: appending four zeros multiplies by 10,000 to give
		// 100-nanosecond ticks, so 1500 becomes 15000000 ticks, 1.5 seconds, added to the Unix
		// epoch in local time.
		System.DateTime start = System.TimeZone.CurrentTimeZone.ToLocalTime (new System.DateTime (1970, 1, 1));
		long ticks = long.Parse (d + "0000");
		System.TimeSpan offset = new System.TimeSpan (ticks);
		System.DateTime result = start.Add (offset);
		return result;
	}

	public void NetLoginError (BasePacket aBP)
	{
	}

	public void NetNewName (string aName)
	{
		iConnection.DoRequest (gameObject, "NetNewNameComplete", "NetNewNameError", "NetError", 3, new object[] { CommonSingeData.mPlayer.ID, aName });
	}

	public void NetNewNameComplete (BasePacket aBP)
	{
		NetLoginPacket packet = (NetLoginPacket) aBP;
		CommonSingeData.mPlayer.NiceName = packet.NickName;
	}

	public void NetNewNameError (BasePacket aBP)
	{
	}

	public void NetRank (int cityid)
	{
		iConnection.DoRequest (gameObject, "NetRankComplete", "NetRankError", "NetError", 5, new object[] { CommonSingeData.mPlayer.ID, cityid });
	}

	public void NetRankComplete (BasePacket aBP)
	{
		NetRankPacket packet = (NetRankPacket) aBP;
		rank = new RankItem[packet.rank.Length];
		// rank ends up referring to the packet's own array, not a copy.
		rank = packet.rank;
	}

	public void NetRankError (BasePacket aBP)
	{
	}

	public void NetNewScore (int aScore, long aTime, int aCtiyid)
	{
		// Sends the player ID with score, time and city ID; the success and error callbacks do
		// nothing with the reply.
		iConnection.DoRequest (gameObject, "NetNewScoreComplete", "NetNewScoreError", "NetError", 4, new object[] { CommonSingeData.mPlayer.ID, aScore, aTime, aCtiyid });
	}

	public void NetNewScoreComplete (BasePacket aBP)
	{
	}

	public void NetNewScoreError (BasePacket aBP)
	{
	}

	public void NetMission ()
	{
	}

	public void NetMissionComplete (BasePacket aBP)
	{
	}

	public void NetMissionError (BasePacket aBP)
	{
	}
}
