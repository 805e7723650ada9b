/*
 * Checks that store and gift-pack purchases change no money until a test answers the product as
 * paid, then checks what that answer adds to the money, the gold and the shown views, and that
 * paid money survives a restart.
 */
using UnityEngine;
using Xunit;

// Purchases through the billing stand-in: never paid unless a test answers paid itself.
public class ShopTests : PlayTest
{
	[Fact]
	public void StorePurchaseIsAnsweredNotPaidAndAddsNoGold()
	{
		Click(Home + "Buttons/Store");
		Click(Home + "GameStoreView/show2/Gold1");
		Wait(0.3f);
		Assert.Equal(0, CommonSingeData.Money());
		Assert.Equal(0, ToolData.goldAll);
		Assert.Equal("0", Text(Home + "GameStoreView/GoldNum"));
		// Only this answer credits the purchase: 1000 appears in both the money and the shown gold
		// count.
		BillingSdk.AnswerPaid("2");
		Wait(0.2f);
		Assert.Equal(1000, CommonSingeData.Money());
		Assert.Equal("1000", Text(Home + "GameStoreView/GoldNum"));
	}

	[Fact]
	public void GiftPackStaysUntilPaidThenClosesAndEndsTheTeaching()
	{
		Click(Home + "Buttons/PackBack");
		Click(Home + "GameNewView/buy");
		Wait(0.3f);
		Assert.True(Shown(Home + "GameNewView"));
		Assert.False(CommonData.RideTeach);
		BillingSdk.AnswerPaid("1");
		Wait(0.2f);
		Assert.False(Shown(Home + "GameNewView"));
		Assert.True(CommonData.RideTeach);
		Assert.False(Shown(Home + "Buttons/PackBack"));
		Assert.Equal(1000, ToolData.goldAll);
	}

	[Fact]
	public void MoneyAndGoldAreKeptAcrossARestart()
	{
		BillingSdk.AnswerPaid("3");
		Wait(0.2f);
		// Leaving the game saves, as a phone app does when it quits.
		Application.Quit();
		// Zeroing gold in memory first means the 5000 asserted after the restart can only come
		// from what quitting saved.
		ToolData.goldAll = 0;
		Restart();
		Assert.Equal(5000, CommonSingeData.Money());
		Assert.Equal(5000, ToolData.goldAll);
	}
}
