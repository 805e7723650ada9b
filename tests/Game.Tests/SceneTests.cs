using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Scene loading through LoadSceneManager, and recording and replaying actions.
public class SceneTests : PlayTest
{
	static bool LevelReloaded(GameObject aMarker)
	{
		return aMarker == null && GameObject.Find("Runner") != null;
	}

	[Fact]
	public void LoadSceneManagerLoadsTheLevelEachWay()
	{
		Assert.Equal("LoadSceneManager", LoadSceneManager.getInstance().name);
		GameObject lMarker = new GameObject("Marker");
		GameController.GetInstance().LoadGameScene("Main");
		Wait(0.2f);
		Assert.True(LevelReloaded(lMarker));

		// The level brings its own manager each time it loads; the newest is the instance.
		LoadSceneManager lManager = LoadSceneManager.getInstance();
		lMarker = new GameObject("Marker");
		lManager.UILoadScene("Main");
		Assert.Equal(AbsView.ViewState.Open, lManager.mUILoad.mVS);
		Wait(1f);
		Assert.True(LevelReloaded(lMarker));

		lManager = LoadSceneManager.getInstance();
		lMarker = new GameObject("Marker");
		lManager.GUILoadScene("Main", false);
		Wait(0.2f);
		Assert.False(lMarker == null);
		Wait(1.5f);
		Assert.True(LevelReloaded(lMarker));
		Assert.True(lManager.mGUILoad == null);

		lManager = LoadSceneManager.getInstance();
		bool lDone = false;
		lManager.GUITransitScreen(() => lDone = true);
		lManager.GUITransitScreen(() => Assert.Fail("a second transit while one runs"));
		Wait(1f);
		Assert.True(lDone);
		Wait(1f);
		Assert.True(lManager.mGUILoad == null);
	}

	// The recording half of the runner, as the runner's fixed steps drive it.
	class Recorded : AbsRecoderObject
	{
		public List<int> Played = new List<int>();
		public override void ReplayAction(RecoderData aData) { Played.Add(aData.mActionID); }
		void FixedUpdate()
		{
			if (IsReplay) {
				FixedUpdateReplay();
			}
			mFixedFrameCount++;
		}
	}

	[Fact]
	public void RecordedActionsReplayInOrderAtTheirSteps()
	{
		Recorded lRecorded = new GameObject("Recorded").AddComponent<Recorded>();
		lRecorded.Recoder();
		lRecorded.ToRecoder(1);
		Wait(0.1f);
		lRecorded.ToRecoder(2);
		lRecorded.ToRecoder(3);
		lRecorded.Replay(null);
		Assert.True(lRecorded.IsReplay);
		// While replaying nothing new is recorded.
		lRecorded.ToRecoder(9);
		Host.Frame(0.02f);
		Assert.Equal(new[] { 1 }, lRecorded.Played);
		Wait(0.04f);
		Assert.Equal(new[] { 1 }, lRecorded.Played);
		Wait(0.2f);
		Assert.Equal(new[] { 1, 2, 3 }, lRecorded.Played);
		// A second replay plays the recording again from its start.
		lRecorded.Replay(null);
		Wait(0.3f);
		Assert.Equal(new[] { 1, 2, 3, 1, 2, 3 }, lRecorded.Played);
	}
}
