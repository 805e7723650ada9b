/*
 * Tests that click through the settings panel from the home screen and check both the panel's
 * labels and sprites and the shared static player data they change. Every test first opens the
 * panel with Home + "Buttons/Set", because all Set paths sit under the home view. Server-backed
 * steps are followed by Wait calls before state is read.
 */
using UnityEngine;
using Xunit;

// The settings panel (voice, rename, CD keys) and the change-name panel.
public class SettingsTests : PlayTest
{
	/// <summary>
	/// Prefix for every settings-panel child path, built on Home from PlayTest.
	/// </summary>
	const string Set = Home + "GameSetView/";

	[Fact]
	public void VoiceSettingIsKeptAcrossARestart()
	{
		Click(Home + "Buttons/Set");
		Click(Set + "Voice");
		Assert.False(CommonData.mVoice);
		Assert.True(GameController.GetInstance().iBMAS.mute);
		Assert.Equal("sz_sqxj", Find<UISprite>(Set + "Voice/Sprite").spriteName);
		// Mute is checked again after Restart, before the panel is reopened, so the setting must
		// outlive the restart on its own.
		Restart();
		Assert.False(CommonData.mVoice);
		Assert.True(GameController.GetInstance().iBMAS.mute);
		Click(Home + "Buttons/Set");
		Assert.Equal("sz_swq213321213", Find<UISprite>(Set + "Vicon").spriteName);
	}

	[Fact]
	public void RenameChecksBadWordsAndEmptyNamesAndReachesTheServer()
	{
		Click(Home + "Buttons/Set");
		string lOld = CommonSingeData.mPlayer.NiceName;
		Assert.Equal(lOld, Text(Set + "RoleName"));
		Find<UILabel>(Set + "RoleName").text = "笨蛋";
		Click(Set + "Sure");
		Assert.Equal("存在敏感词，请重新输入！", Text(Set + "Okview/tf"));
		// A rejected name leaves the field showing the previous name.
		Assert.Equal(lOld, Text(Set + "RoleName"));
		// The message dialog is dismissed before the next attempt.
		Click(Set + "Okview/okss");
		Find<UILabel>(Set + "RoleName").text = "";
		Click(Set + "Sure");
		Assert.Equal("修改失败！", Text(Set + "Okview/tf"));
		Find<UILabel>(Set + "RoleName").text = "小明";
		Click(Set + "Sure");
		Assert.Equal("修改成功！", Text(Set + "Okview/tf"));
		Assert.Equal("小明", CommonSingeData.mPlayer.NiceName);
		Wait(1f);
		// NetRank(0) refreshes the rank list, and the test expects the renamed player as its last
		// entry.
		GameController.GetInstance().NetRank(0);
		Wait(1f);
		RankItem[] lRank = GameController.GetInstance().rank;
		Assert.Equal("小明", lRank[lRank.Length - 1].Name);
	}

	[Fact]
	public void CdKeyIsAcceptedOnceAndOtherKeysAreRefused()
	{
		Click(Home + "Buttons/Set");
		int lMoney = CommonSingeData.Money();
		Find<UILabel>(Set + "lduihuan").text = "nokey";
		Click(Set + "duihuan");
		Assert.Equal("兑换失败，请输入正确的CDKEY!", Text(Set + "viewduihuan/dtishi"));
		Assert.Equal(lMoney, CommonSingeData.Money());
		Find<UILabel>(Set + "lduihuan").text = "111DR05AvJVZybem";
		Click(Set + "duihuan");
		Assert.Equal("兑换成功", Text(Set + "viewduihuan/dtishi"));
		Assert.True(Shown(Set + "viewduihuan/showJb"));
		Assert.Equal(lMoney + 500, CommonSingeData.Money());
		// The same key is still in the field, so this click checks that a key redeems only once
		// and the money stays at +500.
		Click(Set + "duihuan");
		Assert.Equal("兑换失败，请输入正确的CDKEY!", Text(Set + "viewduihuan/dtishi"));
		Assert.Equal(lMoney + 500, CommonSingeData.Money());
		Click(Set + "viewduihuan/gbviewduihuan");
		Assert.False(Shown(Set + "viewduihuan"));
	}

	[Fact]
	public void ChangeNamePanelRenamesThroughTheServerAndCloses()
	{
		Click(Home + "Buttons/Set");
		Click(Set + "ChangeName");
		string lPanel = Set + "GameChangeNameView/";
		Assert.Equal(CommonSingeData.mPlayer.NiceName, Text(lPanel + "RoleName"));
		Find<UILabel>(lPanel + "RoleName").text = "长名字太长了";
		Click(lPanel + "Sure");
		Wait(1f);
		// This long name is expected to be refused, leaving the old name in place.
		Assert.NotEqual("长名字太长了", CommonSingeData.mPlayer.NiceName);
		Find<UILabel>(lPanel + "RoleName").text = "阿强";
		Click(lPanel + "Sure");
		Wait(1f);
		Assert.Equal("阿强", CommonSingeData.mPlayer.NiceName);
		Click(lPanel + "Close");
		Wait(0.5f);
		Assert.False(Shown(Set + "GameChangeNameView"));
	}
}
