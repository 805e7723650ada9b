/*
 * Drives a run session. Open pushes the run view, sets the runner's base movement values and
 * starts the runner on PathFactory's default way. From Start, repeating timers and a coroutine
 * pass the runner's distance or position to PathFactory so its cached path keeps pace with the
 * runner.
 */
using UnityEngine;
using System.Collections;

public class RunModel : AbsModel
{
	public Runner mRunner;
	public FollowCameraControl mCameraControl;

	public enum RunState
	{
		Teach = 0, Ready, Run, Pause, Death
	}

	void Start ()
	{
		// Cancelling before InvokeRepeating keeps each timer from running twice. The clear timer
		// fires every 0.2 s and the again timer every 0.1 s, both from 0.1 s. The gold timer fires
		// every 0.1 s from 0.3 s, and the coroutine rebuilds the full path every 1.1 s.
		CancelInvoke ("flashPathClear");
		CancelInvoke ("flashPathAgain");
		CancelInvoke ("flashPathGold");
		InvokeRepeating ("flashPathClear", 0.1f, 0.2f);
		InvokeRepeating ("flashPathAgain", 0.1f, 0.1f);
		InvokeRepeating ("flashPathGold", 0.3f, 0.1f);
		StartCoroutine ("flashPathWait");
	}

	IEnumerator flashPathWait ()
	{
		while (true) {
			PathFactory.GetInstance ().UpdateCachePath (mRunner.CurrDistance ());
			yield return new WaitForSeconds (1.1f);
		}		
	}

	Transform invokeObj;
	
	void flashPathAgain ()
	{
		PathFactory.GetInstance ().UpdateCachePathAgain (mRunner.CurrDistance ());
	}

	void flashPathGold ()
	{
		// Gold path updates run only while ToolData.ifnewGold is set.
		if (ToolData.ifnewGold) {
			PathFactory.GetInstance ().UpdateCachePathGold (mRunner.CurrDistance ());
		}
	}

	void flashPath ()
	{
		PathFactory.GetInstance ().UpdateCachePath (mRunner.CurrDistance ());
	}
	
	void flashPathClear ()
	{
		PathFactory.GetInstance ().UpdateCachePathObject (mRunner.transform.position);
	}

	
	void Update ()
	{
	}

	public override void Init ()
	{
		
	}

	public override void Open ()
	{
		ToRun ();
	}

	public override void Close ()
	{
		CloseView ();
	}

	public void ToRun ()
	{
		GameObject lView = NewView ("Prefab/UI/View/GameRunView");
		AddView (lView);
		
		mRunner.BaseSpeed = 10;
		mRunner.BaseSpeedMax = 20;
		mRunner.BaseAD = 100;
		mRunner.BaseAcceleration = 0.3f;
		mRunner.BaseJumpSpeed = 11;
		mRunner.BaseTreadSpeed = 15;
		ToolData.TanTiaoXieJumpDouble = 14f;
		// Copies BaseSpeed, so it must come after that assignment; the runner starts at 10.
		mRunner.NormalSpeed = mRunner.BaseSpeed;
		mRunner.BaseRollTime = 0.47f;
		mRunner.BaseTreadForce = 0;
		mRunner.BaseSwitchSpeed = 8;
		mRunner.FlyHigh = 11;
		
		mRunner.iCameraContorl.mIsFollow = true;
		// The runner is put in idle before ToRun starts it on the default way.
		mRunner.ToIdle ();
		
		mRunner.ToRun (PathFactory.GetInstance ().mDefWay);
	}

	public void ToPause ()
	{
		
	}

	public void ToResume ()
	{
		
	}

	public void ToReset ()
	{
		
	}
}
