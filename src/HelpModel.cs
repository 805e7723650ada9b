/*
 * Opens the help view, whose return command takes the player home, and closes every view on Close.
 */
using UnityEngine;

public class HelpModel :AbsModel
{
	public HelpModel ()
	{
		
	}
	public override void Init ()
	{
		
	}

	public override void Open ()
	{
		GameObject lView = NewView ("Prefab/UI/View/GameHelpView");
		ViewGameHelp lVH = lView.GetComponent<ViewGameHelp> ();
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
