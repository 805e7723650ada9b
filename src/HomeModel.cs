/*
 * Shows the home view and places the shared camera and runner in their home poses. It then sends
 * the home view's shortcut buttons to the shop, help or role-change model through the game
 * controller. ToShowHome must run first, because it caches the Camera and Runner objects that the
 * Run shortcut animates.
 */
using UnityEngine;

public class HomeModel :AbsModel
{
	/// <summary>
	/// These values match the integers that CommandShortcut receives; Rank has no branch there.
	/// </summary>
	public enum HomeShortcut
	{
		Shop = 0, Help, Rank, Run
	}

	public Camera MapCamera;
	public GameObject Map;
	GameObject Camera;
	GameObject Runner;
	public int flag;
	
	// Use this for initialization
	void Start ()
	{
		
	}

	public HomeModel ()
	{
		
	}
	
	public override void Init ()
	{
		
	}

	public override void Open ()
	{
		ToShowHome ();
	}

	public override void Close ()
	{
		CloseView ();
	}

	public void ToShowHome ()
	{
		// Sets normal time flow, whatever scale was set before arriving here.
		Time.timeScale = 1;
		GameObject lView = NewView ("Prefab/UI/View/GameHomeView");
		ViewGameHome lVH = lView.GetComponent<ViewGameHome> ();
		if (lVH != null) {
			lVH.CommandShortcut = CommandShortcut;
		}
		AddView (lView, lVH.mFloatView);

		// The lookups need scene objects named "RunCamera" and "Runner".
		Camera = GameObject.Find ("RunCamera");
		Camera.transform.localPosition = new Vector3 (-58, 1, -0.5f);
		Camera.transform.localEulerAngles = new Vector3 (5, 65, 0);
		Runner = GameObject.Find ("Runner");
		Runner.transform.position = new Vector3 (-50, 0.1f, 3);
		Runner.transform.eulerAngles = new Vector3 (0, 155, 0);
		Runner.GetComponent<Runner> ().iUIRole.animation.Play ("Win");
		GameController.GetInstance ().Run.mRunner.tShadowForm.renderer.enabled = false;


	}

	public void CommandShortcut (int aType)
	{
		if (aType == (int)HomeShortcut.Shop) {
			ShortcutShop ();
		} else if (aType == (int)HomeShortcut.Help) {
			ShortcutHelp ();
		} else if (aType == (int)HomeShortcut.Run) {
			CloseView ();
			Runner.animation.Play ("RoleMove");
			Camera.animation.Play ("CameraMove");

			// The 0.7-second delay lets the move animations play before the role-change model
			// takes over.
			Invoke("ShortcutRoleChange",0.7f);
      
		}
	}
	
	public void ShortcutShop ()
	{

		GameController.GetInstance ().SetModel (GameController.GetInstance ().Shop);
	}
	
	public void ShortcutHelp ()
	{
		GameController.GetInstance ().SetModel (GameController.GetInstance ().Help);
	}
	
	public void ShortcutRoleChange ()
	{
		GameController.GetInstance ().SetModel (GameController.GetInstance ().RoleChange);
	}
}
