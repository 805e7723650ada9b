using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// Base of the tests that play the game: the game server stand-in on a free loopback port, the billing
// stand-in registered as the host does, fresh PlayerPrefs, and level Main loaded to the home screen.
public abstract class PlayTest : IDisposable
{
	protected const string Home = "Controller/Home/GameHomeView(Clone)/";
	static GameServer sServer;
	protected static GameServer Server {
		get {
			if (sServer == null) {
				TcpListener lFree = new TcpListener(IPAddress.Loopback, 0);
				lFree.Start();
				int lPort = ((IPEndPoint)lFree.LocalEndpoint).Port;
				lFree.Stop();
				sServer = GameServer.Start(lPort);
			}
			return sServer;
		}
	}

	protected const string RoleChoice = "Controller/RoleChange/GameRoleChange(Clone)/";
	protected const string CityChoice = "Controller/FlyMotorChange/GameFlyMotorChange(Clone)/";
	protected const string RunScreen = "Controller/Run/GameRunView(Clone)/";

	protected PlayTest()
	{
		// What a fresh process starts with, where earlier tests left the game's statics set.
		PathFactory.GetInstance().mCurrData = null;
		PlayerFrontCollider.gold = 0;
		PlayerFrontCollider.flag = PlayerFrontCollider.flagHb = PlayerFrontCollider.flagTtx = PlayerFrontCollider.flagXcq = PlayerFrontCollider.flagBs = 0;
		Statistics.nowDoubleNum = 1;
		ToolData.role = false;
		ToolData.goldAll = 0;
		ViewGameOver.pay = false;
		IAP.aa = string.Empty;
		// A fresh phone: its own player on the server.
		CommonSingeData.mDeviceId = Guid.NewGuid().ToString("N");
		NetworkSetting.mServerUrl = Server.Url;
		BillingSdk.Register();
		Host.PrefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
		Restart();
	}

	public void Dispose()
	{
		File.Delete(Host.PrefsPath);
	}

	// What a restart of the host does: the level loads anew and PlayerPrefs are read from their file.
	protected static void Restart()
	{
		Host.LoadLevel("Main");
		Wait(1.5f);
	}

	protected static void Wait(float aSeconds)
	{
		Host.Advance(aSeconds);
	}

	protected static void Click(string aPath)
	{
		Assert.True(Host.Click(aPath), "no active object " + aPath);
		Host.Frame(1f / 30f);
	}

	protected static void Key(KeyCode aKey)
	{
		Host.PressKey(aKey);
		Host.Frame(1f / 30f);
	}

	protected static bool Shown(string aPath)
	{
		return GameObject.Find(aPath) != null;
	}

	protected static T Find<T>(string aPath) where T : Component
	{
		GameObject lGO = GameObject.Find(aPath);
		Assert.True(lGO != null, "no active object " + aPath);
		return lGO.GetComponent<T>();
	}

	protected static string Text(string aPath)
	{
		return Find<UILabel>(aPath).text;
	}

	// Another player, on another device, signs in, takes a name and sends a score, as the game would.
	protected static void OtherPlayerScores(string aName, int aScore, int aCity)
	{
		using (System.Net.Http.HttpClient lClient = new System.Net.Http.HttpClient()) {
			string lLogin = lClient.GetStringAsync(Server.Url + "?type=2&a0=" + Guid.NewGuid().ToString("N")).Result;
			string lId = (string)LitJson.JsonMapper.ToObject(lLogin)["id"].ToString();
			lClient.GetStringAsync(Server.Url + "?type=3&a0=" + lId + "&a1=" + Uri.EscapeDataString(aName)).Wait();
			lClient.GetStringAsync(Server.Url + "?type=4&a0=" + lId + "&a1=" + aScore + "&a2=0&a3=" + aCity).Wait();
		}
	}

	// From the home screen through role and city choice (北京) into a run.
	protected static void StartRun()
	{
		Click(Home + "Buttons/Run");
		Wait(1f);
		StartRunFromRoleChoice();
	}

	protected static void StartRunFromRoleChoice()
	{
		Click(RoleChoice + "Buttons/Next");
		Wait(1f);
		Click(CityChoice + "Levels/Level0");
		Wait(0.5f);
		Click(CityChoice + "GameUpgrade/Next");
		Wait(0.3f);
	}

	// Runs frames until the runner has passed x, at most aSeconds of game time.
	protected static void RunTo(float aX, float aSeconds = 20f)
	{
		for (float t = 0; t < aSeconds && TheRunner.transform.position.x < aX; t += 1f / 30f) {
			Host.Frame(1f / 30f);
		}
		Assert.True(TheRunner.transform.position.x >= aX, "the runner stopped at " + TheRunner.transform.position);
	}

	// Runs until the runner is dead, at most aSeconds of game time.
	protected static void RunToDeath(float aSeconds = 30f)
	{
		for (float t = 0; t < aSeconds && TheRunner.iState != Runner.RunnerState.Death; t += 1f / 30f) {
			Host.Frame(1f / 30f);
		}
		Assert.Equal(Runner.RunnerState.Death, TheRunner.iState);
	}

	protected static Runner TheRunner {
		get { return GameController.GetInstance().Run.mRunner; }
	}
}
