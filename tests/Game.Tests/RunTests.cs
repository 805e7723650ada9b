/*
 * Plays runs on the 北京 track through PlayTest, whose StartRun goes from the home screen into a
 * running runner. Tests steer with keys and swipes, then advance frames with RunTo until the
 * runner passes an x position, or with Wait for game time. They then read the runner's state, the
 * static counters on Statistics, PlayerFrontCollider and ToolData, and the objects PathFactory has
 * laid. Many expected positions and counts are tied to where that track places coins, items, walls
 * and trains.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The run: its track, the runner's moves, power-ups, items, coins, crashes and the camera.
public class RunTests : PlayTest
{
	[Fact]
	public void RunScoresSpeedsUpAndLaysTrackAheadAndClearsItBehind()
	{
		StartRun();
		Assert.Same(GameController.GetInstance().Run, GameController.GetInstance().CurrentModel());
		Assert.Equal(Runner.RunnerState.Run, TheRunner.iState);
		RunTo(-20f);
		int lScore = Statistics.nowScore;
		Assert.True(lScore > 20);
		RunTo(10f);
		Assert.True(Statistics.nowScore > lScore);
		// The info label shows the score zero-padded to six digits, so 42 reads 000042.
		Assert.Equal(Statistics.nowScore.ToString("D6"), Text(RunScreen + "Info/mDis"));
		// By x = 10 the runner's NormalSpeed must have risen above its BaseSpeed.
		Assert.True(TheRunner.NormalSpeed > TheRunner.BaseSpeed);
		RunTo(45f);
		PathFactory lPath = PathFactory.GetInstance();
		float lX = TheRunner.transform.position.x;
		// Every cached object is cast to GameObject. Ground ahead of the runner must be active,
		// and nothing may lie more than 65 units behind it.
		GameObject[] lLaid = lPath.mCacheObject.Cast<GameObject>().ToArray();
		Assert.Contains(lLaid, o => o.activeSelf && o.name.StartsWith("Ground0") && o.transform.position.x > lX);
		Assert.DoesNotContain(lLaid, o => o.transform.position.x < lX - 65f);
		Assert.True(lPath.mCacheDis > 0f);
	}

	[Fact]
	public void RunnerJumpsSwitchesLaneAndRolls()
	{
		StartRun();
		RunTo(-40f);
		Key(KeyCode.Space);
		Assert.Equal(Runner.RunnerState.Jump, TheRunner.iState);
		Wait(0.3f);
		// At 0.3 s into the jump the runner is above y = 1. At 2.3 s it is running again with one
		// jump counted.
		Assert.True(TheRunner.transform.position.y > 1f);
		Wait(2f);
		Assert.Equal(Runner.RunnerState.Run, TheRunner.iState);
		Assert.Equal(1, TheRunner.RoundStatistics.Jump);
		Key(KeyCode.LeftArrow);
		Assert.Equal(Runner.RunnerState.Switch, TheRunner.iState);
		Wait(0.5f);
		// One left switch from the middle lane at z 0 reaches z 1.5, checked to one decimal.
		Assert.Equal(1.5f, TheRunner.transform.position.z, 1);
		Assert.Equal(1, TheRunner.RoundStatistics.Switch);
		// A swipe to the right changes lane the same way.
		Host.Swipe(300f, 0f);
		Wait(0.6f);
		Assert.Equal(0f, TheRunner.transform.position.z, 1);
		Key(KeyCode.DownArrow);
		Assert.Equal(Runner.RunnerState.Roll, TheRunner.iState);
		Assert.True(TheRunner.bRoll);
		Wait(1.2f);
		Assert.Equal(Runner.RunnerState.Run, TheRunner.iState);
		Assert.Equal(1, TheRunner.RoundStatistics.Roll);
	}

	[Fact]
	public void RunScreenPowerUpsFlyDoubleAndRide()
	{
		StartRun();
		Click(RunScreen + "Buttons/DoubleSorces");
		// The score doubler sets nowDoubleNum to 6 and hides its own button.
		Assert.Equal(6, Statistics.nowDoubleNum);
		Assert.False(Shown(RunScreen + "Buttons/DoubleSorces"));
		Click(RunScreen + "Buttons/acceleration");
		Assert.True(ToolData.bStartFeiXing);
		Wait(1.5f);
		Assert.Equal(Runner.RunnerState.Flying, TheRunner.iState);
		// Flying holds the runner at FlyHigh or above, and 10 s later the flight is over.
		Assert.True(TheRunner.transform.position.y >= TheRunner.FlyHigh);
		Wait(10f);
		Assert.False(ToolData.bStartFeiXing);
		Assert.NotEqual(Runner.RunnerState.Flying, TheRunner.iState);
		Click(RunScreen + "Buttons/Motorcycle");
		Assert.True(ToolData.bHuaBan);
		// After the click the motorcycle button's label is expected to read 4.
		Assert.Equal("4", Text(RunScreen + "Buttons/Motorcycle/Label"));
		Assert.True(TheRunner.HuaBanObj.activeSelf);
	}

	[Fact]
	public void ItemsArePickedUpAndTheMagnetDrawsCoins()
	{
		StartRun();
		RunTo(0f);
		// Moving right at x = 0 puts the runner in the lane of the item that sets bTanTiaoXie by x
		// = 12. Two left moves, 0.4 s apart, then reach the far left lane for the magnet by x =
		// 27.
		Key(KeyCode.RightArrow);
		RunTo(12f);
		Assert.True(ToolData.bTanTiaoXie);
		Assert.Equal(1, PlayerFrontCollider.flagTtx);
		Key(KeyCode.LeftArrow);
		Wait(0.4f);
		Key(KeyCode.LeftArrow);
		RunTo(27f);
		Assert.True(ToolData.bXiChenQi);
		// Seven coins are collected by x = 27 on this route.
		Assert.Equal(7, PlayerFrontCollider.gold);
		int lMoney = CommonSingeData.Money();
		// One more coin ahead in the runner's own line flies into its front collider.
		PathObject lCoin = new PathObject();
		lCoin.Species = "Gold";
		// The extra coin is spawned 7 units ahead, 0.3 up, in the runner's lane.
		PathFactory.GetInstance().SpawnPoolObject(lCoin).transform.position = TheRunner.transform.position + new Vector3(7f, 0.3f, 0f);
		// The 14 coins the magnet reaches fly to the runner in the left lane; each coin counts once.
		RunTo(54f);
		// Gold is 7 earlier coins plus 14 magnet coins plus the spawned one, giving 22. Money
		// grows by the 15 picked up since x = 27, each counted once.
		Assert.Equal(22, PlayerFrontCollider.gold);
		Assert.Equal(lMoney + 15, CommonSingeData.Money());
		RunTo(57f);
		Assert.True(ToolData.bHuaBan);
		// Item[0] and Item[2] together count the two items taken on this route.
		Assert.Equal(2, TheRunner.RoundStatistics.Item[0] + TheRunner.RoundStatistics.Item[2]);
	}

	[Fact]
	public void CoinsAreCollectedAndACrashEndsInGameOver()
	{
		StartRun();
		RunTo(20f);
		Assert.True(PlayerFrontCollider.gold > 0);
		// During the run Money follows gold coin for coin, while goldAll stays 0.
		Assert.Equal(PlayerFrontCollider.gold, CommonSingeData.Money());
		Assert.Equal(PlayerFrontCollider.gold.ToString(), Text(RunScreen + "Info/gold"));
		// All gold gets the run's gold on the end screen, not before.
		Assert.Equal(0, ToolData.goldAll);
		RunToDeath();
		// The crash switches the runner's colliders off, so nothing hits the dead runner again.
		Assert.False(Find<BoxCollider>("PlayerFrontCollider").enabled);
		Assert.False(Find<BoxCollider>("PlayerSidesCollider").enabled);
		Wait(0.2f);
		Assert.True(Shown(RunScreen + "GameOverView"));
		Assert.True(Shown(RunScreen + "Masks/zhezhao1"));
		// Without steering, this track ends the run between x 60 and 70.
		Assert.InRange(TheRunner.transform.position.x, 60f, 70f);
		Assert.Equal(PlayerFrontCollider.gold, (int)CommonSingeData.GameStatistics.Goldnum);
	}

	[Fact]
	public void SideHitOnAWallBouncesTheRunnerBack()
	{
		StartRun();
		RunTo(-30f);
		// A wall in the left lane right beside the runner.
		GameObject lWall = PathFactory.GetInstance().SpawnPoolObject(Brick(4));
		Vector3 lAt = TheRunner.transform.position;
		lWall.transform.position = new Vector3(lAt.x + 1f, 0f, 1.5f);
		Key(KeyCode.LeftArrow);
		// Frames advance one at a time, at most 15 (half a second), until iLiangQiang counts the
		// hit. This lets the colliders be read before their 0.2 s off-time ends.
		for (int i = 0; i < 15 && TheRunner.iLiangQiang == 0; i++) {
			Host.Frame(1f / 30f);
		}
		// The hit switches both colliders off for 0.2 s, so one contact counts once.
		Assert.False(Find<BoxCollider>("PlayerSidesCollider").enabled);
		Assert.False(Find<BoxCollider>("PlayerFrontCollider").enabled);
		Wait(0.5f);
		Assert.True(Find<BoxCollider>("PlayerSidesCollider").enabled);
		Assert.Equal(1, TheRunner.iLiangQiang);
		// After the bounce the runner is back in the middle lane at z 0 and running.
		Assert.Equal(0f, TheRunner.transform.position.z, 1);
		Assert.Equal(Runner.RunnerState.Run, TheRunner.iState);
		// Past the outer lane there is nothing to switch to: a bump and a camera shake.
		Key(KeyCode.RightArrow);
		Wait(0.5f);
		// The first right move reaches z -1.5. The second, from the outer lane, only raises
		// iLiangQiang to 2 while z stays at -1.5.
		Key(KeyCode.RightArrow);
		Assert.Equal(2, TheRunner.iLiangQiang);
		Assert.Equal(-1.5f, TheRunner.transform.position.z, 1);
	}

	static PathObject Brick(int aType)
	{
		PathObject lObject = new PathObject();
		lObject.Species = PathObject.PATH_OBJECT_SPECIES_BRICK;
		lObject.Type = aType;
		return lObject;
	}

	[Fact]
	public void PauseStopsTheRunUntilResumed()
	{
		StartRun();
		RunTo(-20f);
		Click(RunScreen + "Buttons/pause");
		// Pause sets timeScale to 0, so a second of Wait adds no score. Resume hides the view and
		// mask zhezhao0, and the score rises again.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shown(RunScreen + "pasueView"));
		int lScore = Statistics.nowScore;
		Wait(1f);
		Assert.Equal(lScore, Statistics.nowScore);
		Click(RunScreen + "pasueView/resume");
		Assert.False(Shown(RunScreen + "pasueView"));
		Assert.False(Shown(RunScreen + "Masks/zhezhao0"));
		Wait(1f);
		Assert.True(Statistics.nowScore > lScore);
	}

	[Fact]
	public void CameraFollowsTheRunnerAndShakesOnABump()
	{
		StartRun();
		RunTo(-10f);
		Transform lCamera = GameObject.Find("RunCamera").transform;
		FollowCameraControl lControl = lCamera.GetComponent<FollowCameraControl>();
		// The camera sits mTargetDis.x behind the runner in x and at its target yaw, within one
		// decimal.
		Assert.Equal(TheRunner.transform.position.x - lControl.mTargetDis.x, lCamera.position.x, 1);
		Assert.Equal(lControl.mTargetEulerAngles.y, lCamera.localEulerAngles.y, 1);
		// Cash(1) causes the shake: 0.1 s later the angles differ from the target, and by 1.6 s
		// they have settled back exactly.
		TheRunner.Cash(1);
		Wait(0.1f);
		Assert.True(lControl.mTargetEulerAngles != lCamera.localEulerAngles);
		Wait(1.5f);
		Assert.True(lControl.mTargetEulerAngles == lCamera.localEulerAngles);
	}

	[Fact]
	public void ItemLinkedToATrainRidesWithIt()
	{
		StartRun();
		// 北京's fourth section holds a train in the middle lane with an item linked beside it.
		Key(KeyCode.LeftArrow);
		// Left until x = 100, right until x = 120, then a jump, so the run lasts until x = 150,
		// where the train can be found among the laid objects.
		RunTo(100f);
		Key(KeyCode.RightArrow);
		RunTo(120f);
		Key(KeyCode.Space);
		RunTo(150f);
		GameObject[] lLaid = PathFactory.GetInstance().mCacheObject.Cast<GameObject>().ToArray();
		// Single requires exactly one active Brick11 object. The item is the active AbsLinkObject
		// nearest to it in x.
		Transform lTrain = lLaid.Single(o => o.name.StartsWith("Brick11") && o.activeSelf).transform;
		Transform lItem = lLaid.Where(o => o.GetComponent<AbsLinkObject>() != null && o.activeSelf)
			.OrderBy(o => Mathf.Abs(o.transform.position.x - lTrain.position.x)).First().transform;
		float lX = lTrain.position.x;
		Wait(0.3f);
		// In 0.3 s the train moves more than 2 units toward smaller x. The linked item keeps the
		// train's x and stays 1.5 below it in z.
		Assert.True(lTrain.position.x < lX - 2f);
		Assert.Equal(lTrain.position.x, lItem.position.x, 0);
		Assert.Equal(-1.5f, lItem.position.z - lTrain.position.z, 1);
	}
}
