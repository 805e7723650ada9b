/*
 * Opens the shop view, whose return command takes the player home, and closes every view on Close.
 */
using UnityEngine;

public class ShopModel :AbsModel
{
	public ShopModel ()
	{
		
	}
	
	public override void Init ()
	{
		
	}

	public override void Open ()
	{
		GameObject lView = NewView ("Prefab/UI/View/GameShopView");
		ViewGameShop lVH = lView.GetComponent<ViewGameShop> ();
		lVH.CommandReturn = GoHome;
		AddView (lView, lVH.mFloatView);
	}

	public override void Close ()
	{
		CloseView ();
	}

	public void GoHome ()
	{
		GameController.GetInstance ().GoHome ();
	}
}
