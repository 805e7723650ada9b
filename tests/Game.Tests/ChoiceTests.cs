/*
 * Plays through the character and city choice screens and their ranking panels, checking the
 * controller's current screen model, static game data, the path factory, and the text and
 * visibility of UI objects found by path. Every test enters the character screen through the home
 * screen's Run button and a one-second wait. Screen changes are checked after a wait, while role
 * switches, city picks and tab toggles are checked right after the click.
 */
using UnityEngine;
using Xunit;

// Character choice, city choice and the ranking panel.
public class ChoiceTests : PlayTest
{
	[Fact]
	public void RoleChoiceSwitchesRoleOpensItsPanelsAndGoesBackOrOn()
	{
		Click(Home + "Buttons/Run");
		Wait(1f);
		Click(RoleChoice + "Buttons/btn2");
		// Picking btn2 swaps the model under Runner, so the path lookup must find Role2 and no
		// longer find Role1.
		Assert.True(ToolData.role);
		Assert.Equal("Role2", TheRunner.iUIRole.name);
		Assert.True(GameObject.Find("Runner/Role2") != null);
		Assert.True(GameObject.Find("Runner/Role1") == null);
		Assert.Equal("视视", Text(RoleChoice + "roleName"));
		Click(RoleChoice + "Buttons/btn1");
		Assert.False(ToolData.role);
		Assert.Equal("Role1", TheRunner.iUIRole.name);
		Assert.False(Shown(RoleChoice + "Buttons/Level"));
		Click(RoleChoice + "Buttons/Buy");
		Assert.False(Shown(RoleChoice + "Buttons/Buy"));
		Click(RoleChoice + "Buttons/Level");
		Assert.True(Shown(RoleChoice + "GameUpgrade"));
		Click(RoleChoice + "Buttons/OME");
		Assert.True(Shown(RoleChoice + "GameRiche"));
		// While GameRiche is open the role model is hidden; it returns only after Close plus half
		// a second.
		Assert.False(TheRunner.iUIRole.activeSelf);
		Click(RoleChoice + "GameRiche/Close");
		Wait(0.5f);
		Assert.False(Shown(RoleChoice + "GameRiche"));
		Assert.True(TheRunner.iUIRole.activeSelf);
		Click(RoleChoice + "Buttons/Back");
		Wait(1f);
		// Back leaves for the Home model, so Run is clicked again before Next can be tested.
		Assert.Same(GameController.GetInstance().Home, GameController.GetInstance().CurrentModel());
		Click(Home + "Buttons/Run");
		Wait(1f);
		Click(RoleChoice + "Buttons/Next");
		Wait(1f);
		Assert.Same(GameController.GetInstance().FlyMotorChange, GameController.GetInstance().CurrentModel());
	}

	[Fact]
	public void CityChoiceAsksItsRankSetsTheCityAndLoadsItsTrack()
	{
		Click(Home + "Buttons/Run");
		Wait(1f);
		Click(RoleChoice + "Buttons/Next");
		Wait(1f);
		Click(CityChoice + "Levels/Level3");
		// The third slot carries city id 8, so a slot's position and its city id are not the same
		// number.
		Assert.Equal(8, CommonSingeData.iCityid);
		Assert.Equal("广州", Text(CityChoice + "GameUpgrade/CityName"));
		Assert.True(Shown(CityChoice + "GameUpgrade"));
		Wait(0.5f);
		RankItem[] lRank = GameController.GetInstance().rank;
		// After half a second the rank array is in, its last entry is the player's own, and that
		// entry's Score fills the maxScore label.
		Assert.Equal(CommonSingeData.mPlayer.NiceName, lRank[lRank.Length - 1].Name);
		Assert.Equal(lRank[lRank.Length - 1].Score, Text(CityChoice + "GameUpgrade/maxScore"));
		PathFactory lPath = PathFactory.GetInstance();
		Assert.Equal(0, lPath.mCurrData.ID);
		Assert.Equal(1.5f, lPath.GetWayZ(2));
		Assert.True(lPath.mPathObjectPool != null);
		Click(CityChoice + "Buttons/Back");
		Wait(1f);
		Assert.Same(GameController.GetInstance().RoleChange, GameController.GetInstance().CurrentModel());
	}

	[Fact]
	public void RankingPanelShowsTheBoardAndSwitchesCity()
	{
		// Another player's score on city 2 is on the board.
		OtherPlayerScores("高手", 900, 2);
		Click(Home + "Buttons/Run");
		Wait(1f);
		Click(RoleChoice + "Buttons/Ranking");
		Wait(1.2f);
		string lPanel = RoleChoice + "GameRanking/";
		Assert.Equal(CommonSingeData.mPlayer.NiceName, Text(lPanel + "Mine/Myname"));
		Click(lPanel + "xiala");
		Assert.True(Shown(lPanel + "xialakuang"));
		Click(lPanel + "xialakuang/City2");
		Wait(1.2f);
		// The picked city's name replaces the tab label, and the 900 recorded by OtherPlayerScores
		// shows as row 0 of show2.
		Assert.Equal("宁波站", Text(lPanel + "But1/Label"));
		Assert.Equal("高手", Text(lPanel + "show2/Row0/Name"));
		Assert.Equal("900", Text(lPanel + "show2/Row0/Score"));
		Assert.False(Shown(lPanel + "xialakuang"));
		// A city with a shorter board leaves no old row on either board.
		Click(lPanel + "xiala");
		Click(lPanel + "xialakuang/City5");
		Wait(1.2f);
		ViewGameRanking lRanking = Find<ViewGameRanking>(RoleChoice + "GameRanking");
		Assert.Equal("待定", lRanking.Name_j[1].text);
		Assert.Equal("待定", lRanking.Name_z[1].text);
		Click(lPanel + "Close");
		Wait(0.5f);
		Assert.False(Shown(lPanel));
	}

	[Fact]
	public void CityScreenArrowsScrollAndItsRankingAsksTheBoardWhoseTabSwitches()
	{
		Click(Home + "Buttons/Run");
		Wait(1f);
		Click(RoleChoice + "Buttons/Next");
		Wait(1f);
		// The arrows scroll the cities by 165 down to -330, and back.
		for (int i = 0; i < 3; i++) {
			Click(CityChoice + "Buttons/moveleft");
		}
		// Three left clicks leave the row at its -330 end; one right click then moves it back a
		// single 165 step.
		Assert.Equal(-330f, GameObject.Find(CityChoice + "Levels").transform.localPosition.x);
		Click(CityChoice + "Buttons/moveright");
		Assert.Equal(-165f, GameObject.Find(CityChoice + "Levels").transform.localPosition.x);
		Click(CityChoice + "Buttons/Ranking");
		Wait(1.2f);
		string lPanel = CityChoice + "GameRanking/";
		Assert.Equal(CommonSingeData.mPlayer.NiceName, Text(lPanel + "Mine/Myname"));
		// But2 toggles: the first click changes its label and swaps show2 for show1, and the
		// second click brings back the other label and show2.
		Click(lPanel + "But2");
		Assert.Equal("劲敌榜", Text(lPanel + "But2/Label"));
		Assert.True(Shown(lPanel + "show1"));
		Assert.False(Shown(lPanel + "show2"));
		Click(lPanel + "But2");
		Assert.Equal("周总榜", Text(lPanel + "But2/Label"));
		Assert.True(Shown(lPanel + "show2"));
	}
}
