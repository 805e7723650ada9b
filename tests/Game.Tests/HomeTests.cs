/*
 * Drives the game from its home screen through the PlayTest base, whose constructor resets the
 * game's statics and prefs and loads level Main, so each test starts logged in on the home screen.
 * Each test clicks buttons by their scene paths and advances game time with Wait so that
 * transitions can finish. It then asserts which objects are active and which model GameController
 * reports as current. One test sets an environment variable before a Restart and clears it in a
 * finally block.
 */
using UnityEngine;
using Xunit;

// The start, the home screen's shortcuts and panels.
public class HomeTests : PlayTest
{
	[Fact]
	public void StartLogsInAndShowsTheHomeScreen()
	{
		Assert.True(CommonSingeData.mPlayer.IsLogin);
		Assert.False(string.IsNullOrEmpty(CommonSingeData.mPlayer.NiceName));
		// The server's time, in milliseconds since 1970, read as a local date.
		Assert.InRange((System.DateTime.Now - CommonSingeData.mPlayer.NowDate).TotalMinutes, -1, 1);
		// CurrentModel is compared by reference with the Home model, so the home screen must be
		// the active model after the constructor's Restart, not merely visible.
		Assert.Same(GameController.GetInstance().Home, GameController.GetInstance().CurrentModel());
		Assert.True(Shown(Home + "Buttons/Run"));
		// The SDK answers that there is no operator: the task button stays hidden.
		Assert.Equal(BillingSdk.NoOperator, IAP.aa);
		Assert.False(Shown(Home + "Buttons/Task"));
	}

	[Fact]
	public void PhoneWithAnOperatorShowsTheTaskButtonAndItsDiscount()
	{
		// The variable is set before Restart so the freshly loaded level sees it. The finally
		// block clears it even if the restart fails, so no later test starts with an operator.
		System.Environment.SetEnvironmentVariable("PHONE_OPERATOR", "10006246");
		try {
			Restart();
		} finally {
			System.Environment.SetEnvironmentVariable("PHONE_OPERATOR", null);
		}
		Assert.True(Shown(Home + "Buttons/Task"));
		// With an operator present, the discount panel is expected to show its second label and
		// hide its first.
		Click(Home + "Buttons/Discount");
		Assert.True(Shown(Home + "GameDiscountView/lable2"));
		Assert.False(Shown(Home + "GameDiscountView/lable1"));
	}

	[Fact]
	public void WeeklyTaskPanelListsTheCurrentMissions()
	{
		string lPanel = Home + "GameWeeklyView/";
		// The mission array is read before the panel opens. The panel's three Show labels must
		// mirror its first three entries in order.
		MissionTemplate[] lMission = CommonSingeData.GetMyMissionManager().mMission;
		Click(Home + "Buttons/Weeklytask");
		Assert.Equal(new[] { lMission[0].Info, lMission[1].Info, lMission[2].Info },
			new[] { Text(lPanel + "Show0"), Text(lPanel + "Show1"), Text(lPanel + "Show2") });
		// A fresh player starts at 1 and 3 here. The Next_label count drops by one once a mission
		// is finished, as checked below.
		Assert.Equal("1", Text(lPanel + "Beishu_Label"));
		Assert.Equal("3", Text(lPanel + "Next_label"));
		Click(lPanel + "Close");
		// The wait lets the panel close before it is opened again and refreshed.
		Wait(1f);
		// Thirty jumps in all finish the second mission; the fourth takes its place.
		CommonSingeData.GameStatistics.Jump = 30;
		Click(Home + "Buttons/Weeklytask");
		// Reopening the panel rebuilds it, so slot 1 now holds the fourth mission and Next_label
		// goes from 3 to 2.
		Assert.Equal(lMission[3].Info, Text(lPanel + "Show1"));
		Assert.Equal("2", Text(lPanel + "Next_label"));
	}

	[Fact]
	public void ShortcutsOpenTheShopTheHelpAndTheRoleChoice()
	{
		Click(Home + "Buttons/Shop");
		Wait(0.5f);
		Assert.False(Shown(Home));
		Click("Controller/Shop/GameShopView(Clone)/Return");
		Wait(0.5f);
		// The shop view is a clone under Controller/Shop, not under the home view, so its path is
		// written out in full.
		Assert.False(Shown("Controller/Shop/GameShopView(Clone)"));
		Click(Home + "Buttons/Help");
		Wait(0.5f);
		Assert.Same(GameController.GetInstance().Help, GameController.GetInstance().CurrentModel());
		Click("Controller/Help/GameHelpView(Clone)/Return");
		Wait(0.5f);
		Click(Home + "Buttons/Run");
		Wait(1f);
		Assert.Same(GameController.GetInstance().RoleChange, GameController.GetInstance().CurrentModel());
		Assert.True(Shown(RoleChoice + "Buttons/Next"));
	}

	[Fact]
	public void EachPanelOpensWithItsMaskAndCloses()
	{
		// Each row pairs a home button, the panel it opens and the number suffix of that panel's
		// mask under Masks. For example, Store opens GameStoreView with mask zhezhao4.
		string[,] lPanels = {
			{ "Weeklytask", "GameWeeklyView", "1" }, { "EveryTask", "GameEverydayView", "2" },
			{ "Discount", "GameDiscountView", "3" }, { "Store", "GameStoreView", "4" },
			{ "PackBack", "GameNewView", "5" }, { "Set", "GameSetView", "6" } };
		for (int i = 0; i < lPanels.GetLength(0); i++) {
			Click(Home + "Buttons/" + lPanels[i, 0]);
			Wait(0.2f);
			// The panel name is the assertion message, so a failing row names itself.
			Assert.True(Shown(Home + lPanels[i, 1]), lPanels[i, 1]);
			Assert.True(Shown(Home + "Masks/zhezhao" + lPanels[i, 2]), lPanels[i, 1]);
			Click(Home + lPanels[i, 1] + "/Close");
			// The 1.2 s wait gives the panel time to close before both it and its mask must be
			// inactive.
			Wait(1.2f);
			Assert.False(Shown(Home + lPanels[i, 1]), lPanels[i, 1]);
			Assert.False(Shown(Home + "Masks/zhezhao" + lPanels[i, 2]), lPanels[i, 1]);
		}
	}

	[Fact]
	public void ExitIsConfirmedByTheSdkAndEndsTheGame()
	{
		Click(Home + "Buttons/Close");
		Wait(0.2f);
		// The test checks only Host's QuitRequested flag after 0.2 s of game time.
		Assert.True(Host.QuitRequested);
	}
}
