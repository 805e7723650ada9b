using UnityEngine;
using Xunit;

// After a crash: the paid revive, the score upload and the end screen, the treasure box, missions.
public class GameOverTests : PlayTest
{
	[Fact]
	public void ReviveIsNotPaidUntilTheSdkItselfAnswersPaid()
	{
		StartRun();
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
	}

	[Fact]
	public void TreasureBoxHandsOutAPrize()
	{
		StartRun();
		RunTo(-30f);
		// What picking up the box item (Item5) sets.
		ToolData.bTreasureBox = true;
		RunToDeath();
		Wait(0.3f);
		Click(RunScreen + "GameOverView/close");
		Assert.True(Shown(RunScreen + "GameBoxView"));
		int lBefore = ToolData.HuaBanNum + ToolData.StarNum + ToolData.LightNum + ToolData.StartFeiXingNum + ToolData.StartFiveNum + ToolData.goldAll;
		Click(RunScreen + "GameBoxView/Open");
		Assert.True(ToolData.HuaBanNum + ToolData.StarNum + ToolData.LightNum + ToolData.StartFeiXingNum + ToolData.StartFiveNum + ToolData.goldAll > lBefore);
		Assert.True(Shown(RunScreen + "GameBoxView/Button"));
		Assert.False(ToolData.bTreasureBox);
		Click(RunScreen + "GameBoxView/Open");
		Assert.False(Shown(RunScreen + "GameBoxView"));
		Assert.True(Shown(RunScreen + "GameEndView"));
	}

	[Fact]
	public void CrashOnTheMotorcycleCostsOnlyTheMotorcycle()
	{
		StartRun();
		RunTo(30f);
		Click(RunScreen + "Buttons/Motorcycle");
		Assert.True(ToolData.bHuaBan);
		RunTo(72f);
		Assert.False(ToolData.bHuaBan);
		Assert.NotEqual(Runner.RunnerState.Death, TheRunner.iState);
		// No mission is finished yet: the multiplier is back to one.
		Assert.Equal(1, Statistics.nowDoubleNum);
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
