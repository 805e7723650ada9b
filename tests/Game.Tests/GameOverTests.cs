using UnityEngine;
using Xunit;

// After a crash: the paid revive, the score upload and the end screen, the treasure box, missions.
public class GameOverTests : PlayTest
{
	[Fact]
	public void ReviveIsNotPaidUntilTheSdkItselfAnswersPaid()
	{
		StartRun();
		RunTo(45f);
		TheRunner.Double();
		Assert.Equal(2, Statistics.nowDoubleNum);
		RunToDeath();
		Wait(0.3f);
		Click(RunScreen + "GameOverView/goon");
		Wait(0.5f);
		Assert.Equal(Runner.RunnerState.Death, TheRunner.iState);
		Assert.True(Shown(RunScreen + "GameOverView"));
		BillingSdk.AnswerPaid("7");
		Wait(0.2f);
		Assert.NotEqual(Runner.RunnerState.Death, TheRunner.iState);
		Assert.True(TheRunner.bStart);
		// The doubler that ran at the crash is over, and the colliders are back on.
		Assert.Equal(1, Statistics.nowDoubleNum);
		Assert.True(Find<BoxCollider>("PlayerFrontCollider").enabled);
		float lX = TheRunner.transform.position.x;
		Wait(2f);
		Assert.False(Shown(RunScreen + "GameOverView"));
		Assert.True(TheRunner.transform.position.x > lX + 5f);
	}

	[Fact]
	public void EndOfRunUploadsTheScoreShowsTheEndScreenAndPlaysAgain()
	{
		StartRun();
		RunToDeath();
		Wait(0.3f);
		int lGold = PlayerFrontCollider.gold;
		Click(RunScreen + "GameOverView/close");
		Wait(0.3f);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shown(RunScreen + "GameEndView"));
		Assert.Equal(Statistics.nowScore.ToString(), Text(RunScreen + "GameEndView/sorce"));
		Assert.Equal(lGold.ToString(), Text(RunScreen + "GameEndView/gold"));
		Assert.Equal(lGold, ToolData.goldAll);
		GameController.GetInstance().NetRank(3);
		Wait(0.1f);
		RankItem[] lRank = GameController.GetInstance().rank;
		Assert.Equal(Statistics.nowScore.ToString(), lRank[lRank.Length - 1].Score);
		Click(RunScreen + "GameEndView/Double");
		Assert.Equal(2, ToolData.BaseGoldDouble);
		ToolData.BaseGoldDouble = 1;
		Click(RunScreen + "GameEndView/agin");
		Wait(1f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, PlayerFrontCollider.gold);
		Assert.Same(GameController.GetInstance().RoleChange, GameController.GetInstance().CurrentModel());
		Assert.False(TheRunner.bStart);
		// The runner stands where the choice screens show it until the next run starts.
		Assert.Equal(Runner.RunnerState.Idle, TheRunner.iState);
		Assert.Equal(3f, TheRunner.transform.position.z);
	}

	[Fact]
	public void TreasureBoxOnTheTrackHandsOutPrizesAndGoldCountsOnce()
	{
		string lBox = RunScreen + "GameBoxView/";
		int lGoldAll = ToolData.goldAll, lStar = ToolData.StarNum, lLight = ToolData.LightNum;
		float[] lChance = ToolData.BoxChance;
		StartRun();
		// In the left lane of 北京 the runner takes the magnet, then the box.
		Key(KeyCode.LeftArrow);
		RunToDeath();
		Assert.True(ToolData.bTreasureBox);
		Wait(0.3f);
		Click(RunScreen + "GameOverView/close");
		try {
			// The prizes are drawn by their weights; a test weights one at a time (star, light, gold 100).
			ToolData.BoxChance = new float[] { 0, 1, 0, 0, 0, 0, 0 };
			Click(lBox + "Open");
			Assert.Equal(lStar + 1, ToolData.StarNum);
			Assert.True(Find<TweenScale>(lBox + "Jiangpin/J5").enabled);
			ToolData.BoxChance = new float[] { 0, 0, 1, 0, 0, 0, 0 };
			Click(lBox + "Button");
			Wait(1.8f);
			Assert.Equal(lLight, ToolData.LightNum);
			Wait(0.3f);
			Assert.Equal(lLight + 1, ToolData.LightNum);
			Assert.True(Find<TweenScale>(lBox + "Jiangpin/J6").enabled);
			int lGold = PlayerFrontCollider.gold;
			ToolData.BoxChance = new float[] { 0, 0, 0, 0, 0, 1, 0 };
			Click(lBox + "Button");
			Wait(2.1f);
			Assert.Equal(lGold + 100, PlayerFrontCollider.gold);
		} finally {
			ToolData.BoxChance = lChance;
		}
		Click(lBox + "Open");
		Assert.False(Shown(RunScreen + "GameBoxView"));
		Assert.Equal(PlayerFrontCollider.gold.ToString(), Text(RunScreen + "GameEndView/gold"));
		Assert.Equal(lGoldAll + PlayerFrontCollider.gold, ToolData.goldAll);
		// The next run collects coins again: the crash's colliders are back on.
		Click(RunScreen + "GameEndView/agin");
		Wait(1f);
		StartRunFromRoleChoice();
		RunTo(20f);
		Assert.True(PlayerFrontCollider.gold > 0);
	}

	[Fact]
	public void CrashOnTheMotorcycleCostsOnlyTheMotorcycle()
	{
		// Four missions done, saved before a restart: the multiplier steps to two.
		CommonSingeData.GetMyMissionManager().ReadJson(LitJson.JsonMapper.ToObject("{\"done\": 4, \"next\": 7, \"slot\": [4, 5, 6]}"));
		CommonData.Save(true);
		Restart();
		StartRun();
		RunTo(30f);
		Click(RunScreen + "Buttons/Motorcycle");
		Assert.True(ToolData.bHuaBan);
		RunTo(72f);
		Assert.False(ToolData.bHuaBan);
		Assert.NotEqual(Runner.RunnerState.Death, TheRunner.iState);
		Assert.Equal(2, Statistics.nowDoubleNum);
	}

	[Fact]
	public void EachRunIsAddedToTheTotalsOnceWhateverItsPauses()
	{
		StartRun();
		for (int lRun = 1; lRun <= 2; lRun++) {
			RunTo(-45f);
			Key(KeyCode.Space);
			Wait(2.3f);
			Key(KeyCode.Space);
			for (int i = 0; i < 2; i++) {
				Click(RunScreen + "Buttons/pause");
				Click(RunScreen + "pasueView/resume");
			}
			RunToDeath();
			Assert.Equal(2 * lRun, CommonSingeData.GameStatistics.Jump);
			Wait(0.3f);
			Click(RunScreen + "GameOverView/close");
			Wait(0.3f);
			Click(RunScreen + "GameEndView/agin");
			Wait(1f);
			StartRunFromRoleChoice();
		}
	}

	[Fact]
	public void DeathAddsTheRoundToTheTotalsAndMovesMissionsOn()
	{
		StartRun();
		Key(KeyCode.Space);
		RunToDeath();
		Statistics lRound = TheRunner.RoundStatistics;
		Assert.Equal(lRound.Score, CommonSingeData.GameStatistics.Score);
		Assert.Equal(1, CommonSingeData.GameStatistics.Jump);
		Assert.Equal(lRound.Goldnum, CommonSingeData.GameStatistics.Goldnum);
		// A run of 500 finishes the first mission; its slot takes the fourth.
		lRound.Score = 500;
		int[] lResult = CommonSingeData.GetMyMissionManager().RefreshMission(CommonSingeData.GameStatistics, lRound);
		Assert.Equal(new[] { 1, 4, 2, 3 }, lResult);
	}
}
