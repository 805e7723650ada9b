/*
 * Drives the player character of a lane-based runner. Update turns keyboard presses and mouse
 * swipes into calls such as ToJump, ToSwitch and ToRoll, and each of these goes through SetState.
 * SetState sets rigidbody velocity, gravity and timers, then picks a clip through SetAnimation.
 * FixedUpdate calls CheckPhysics, which raycasts for ground and bricks in the branch for the
 * current iState, snaps position, finishes lane changes and moves on to the next state; it also
 * counts down the power-up timers kept in static ToolData. The lane fields, iState and the
 * buffered-input flag flagMoveMark are shared by all these paths. A run begins only through ToRun
 * from Idle, and ends or resumes through die, Recover or RunnerToHome.
 */
using UnityEngine;

/// <summary>
/// IsReplay, FixedUpdateReplay and mFixedFrameCount are not declared here and come from the
/// AbsRecoderObject base.
/// </summary>
public class Runner : AbsRecoderObject
{
	/// <summary>
	/// iState holds one of these as the logical state and iAnimaState holds the last one passed to
	/// SetAnimation, so the two can differ. SetState has behaviour for most of them; liangqiang
	/// goes only to SetAnimation, which has no branch for it, so it only sets iAnimaState and hides
	/// the shadow.
	/// </summary>
	public enum RunnerState
	{
		Idle,
		Run,
		Roll,
		Jump,
		JumpInSky,
		JumpFall,
		JumpFallGround,
		JumpFallSwitch,
		Fall,
		Tread,
		Switch,
		SwitchFall, 
		liangqiang,
		Rush,
		Fly,
		Flying,
		FlyingSwitch,
		FlyFall,
		FlyTread,
		RewardFly,
		Death,
		DeathMove,
		FallDeath,
		Rebirth
	}
	
	public enum RunnerOverType
	{
		Cash,
		Death
	}

	/// <summary>
	/// Returned by swipeDirection. Null means the drag is still too short, no sector matched, or a
	/// jump was only buffered; any other value ends the gesture in Update.
	/// </summary>
	public enum SwipeDirection
	{
		Null = 0,
		Duck,
		Jump,
		Right,
		Left
	}

	/// <summary>
	/// Read by Update, swipeDirection and CheckPhysics to choose behaviour. SetState writes it at
	/// its end, and in the Jump, Death and DeathMove branches also earlier.
	/// </summary>
	public RunnerState iState;
	/// <summary>
	/// Update checks it for Fall while iState is still Jump. This is the falling half of a jump,
	/// where a new jump press is buffered rather than ignored.
	/// </summary>
	public RunnerState iAnimaState;
	/// <summary>
	/// The Money setter writes all five of these in different forms. The Money getter reads only
	/// iMoneyNDOffset, and ShowMoney reads only iMoneyDouble.
	/// </summary>
	private int iMoney;
	private int iMoneyFalse;
	private int iMoneyDouble;
	private int iMoneyNegative;
	private int iMoneyNegativeDouble;
	/// <summary>
	/// Starts at -826 so that Money reads |(-826 + 826)| / 2 = 0 before the setter is ever used.
	/// </summary>
	private int iMoneyNDOffset = -826;
	/// <summary>
	/// Written by the repeating FlashCheckGround. It is true only in Jump, JumpFall, Tread,
	/// JumpFallSwitch or Run while the downward ray hits a Ground or Brick object. IsGrounded
	/// returns true whenever it is set.
	/// </summary>
	public bool isAtGround;
	/// <summary>
	/// NormalSpeed is clamped between BaseSpeed and BaseSpeedMax. CheckAcceleration adds
	/// BaseAcceleration each time the runner covers BaseAD units along x.
	/// </summary>
	public float BaseSpeed;
	public float BaseSpeedMax;
	public float BaseAcceleration;
	public float BaseAD;
	public float BaseJumpSpeed;
	public float BaseTreadSpeed;	
	public float BaseTreadForce;
	/// <summary>
	/// Added to GroundOffset to give the length of the downward ground ray in Grounded.
	/// </summary>
	public float GroundCheckDis = 0.9f;
	public float GroundCheckLengtheningDis = 0.9f;
	/// <summary>
	/// Countdown in seconds for Roll, Tread and FlyTread; SetState loads it into iRollTime.
	/// </summary>
	public float BaseRollTime;
	/// <summary>
	/// After a roll's iRollTime runs out on the ground, this extra time passes before the state
	/// returns to Run. JumpFall also derives iFallGroudTime from it, minus 0.35.
	/// </summary>
	public float BaseRollWaitRunTime = 0.5f;
	private float iRollTime;
	private float iFallGroudTime;
	/// <summary>
	/// SetState(Jump) sets this to 0.3 s and bFallSky to true. Once vertical velocity is no longer
	/// positive, CheckPhysics counts down, starts the Fall clip once through bFallSky, and switches
	/// to JumpFall when the count reaches zero.
	/// </summary>
	private float iFallSkyTime;
	private bool bFallSky;
	private float iRollWaitRunTime;
	/// <summary>
	/// Size of the z velocity during a lane change. Its sign follows the direction toward the
	/// target lane.
	/// </summary>
	public float BaseSwitchSpeed;
	/// <summary>
	/// Height at which Fly turns into Flying, and which decides Flying or FlyFall after a switch in
	/// the air.
	/// </summary>
	public float FlyHigh;
	/// <summary>
	/// Direction queued by ToSwitch while a Switch is running. CheckPhysics replays it with
	/// ToSwitch once the lane change lands. A fresh switch sets it to 0 so nothing is replayed.
	/// </summary>
	private int iSwitchCache;
	/// <summary>
	/// Lane indices run from 0 to PathFactory mWayMax - 1. iSwitchWay is the target lane, iCurrWay
	/// the lane last reached, and iCurrWayTemp the lane ToSwitch measures bounds from. ToRun sets
	/// all three to 1.
	/// </summary>
	private int iSwitchWay;
	private int iCurrWay;
	private int iCurrWayTemp;
	/// <summary>
	/// Sign of the last accepted switch; liangQiang uses it to choose which side effect to show.
	/// </summary>
	private int iDirect;
	private float iSpeed;
	/// <summary>
	/// iOP is the x position at the last acceleration check. iCurrAD is the x distance still to
	/// cover before the next speed step.
	/// </summary>
	private float iOP;
	private float iCurrAD;
	public FollowCameraControl iCameraContorl;
	public GameObject iUIRole;
	public GameObject iUIDragon;
	public GameObject iUIFly;
	public BoxCollider iRC;
	public bool IsCollider;
	public Vector3 Range;
	public float GroundOffset;
	/// <summary>
	/// Only its z part is used, as the SmoothDamp velocity reference when easing toward a lane's z.
	/// </summary>
	private Vector3 mCameraDampAngleV;
	/// <summary>
	/// Touch gesture state: 0 waiting for a press, 1 tracking a held mouse button, 2 swipe
	/// recognised. State 2 drops back to 0 in the same Update, so one press triggers at most one
	/// action.
	/// </summary>
	private int iTouchStateFlag = 0;
	/// <summary>
	/// Minimum swipe length is Screen.width / fSensitivity. On a 1050-pixel-wide screen a drag must
	/// exceed 30 pixels.
	/// </summary>
	private float fSensitivity = 35F;
	private float inputX;
	private float inputY;
	private float fInitialX;
	private float fInitialY;
	private float fFinalX;
	private float fFinalY;
	private SwipeDirection sSwipeDirection;
	private float slope;
	private float fDistance;
	private Transform tFrontCollider;
	private Transform tSidesCollider;
	public Transform tXiChenQiCollider;
	public Transform tXiChenInCollider;
	public Transform tXiChenJumpCollider;
	public Transform tShadowForm;
	public Statistics RoundStatistics = new Statistics();
	public bool bRoll;
	private Vector3 tempFrontV;
	private Vector3 tempSideV;
	public GameObject FlyFire;
	public GameObject JumpFire;
	public GameObject caBianFireLeft;
	public GameObject caBianFireRight;
	public GameObject getToolFire;
	public GameObject HuaBanObj;
	public GameObject FeiJiObj;
	public GameObject XiChenQiObj;
	public GameObject LTanTiaoXieObj;
	public GameObject RTanTiaoXieObj;
	public GameObject recoverFire;
	public GameObject recoverSmokeFire;
	public GameObject roleFire;
	public GameObject motorFire;
	public bool bStart;
	public int iLiangQiang;
	/// <summary>
	/// Sign of the last non-queued switch. The JumpFallSwitch branch of CheckPhysics tests it to
	/// know which side of the target z means arrival.
	/// </summary>
	private int switchDirect = -1;

	public Camera manCamera;
	private int[] MissionId;
	public bool mIsUpdate;
	public SoundManagerCS tSoundManagerCS;
	public Vector3 oldTransPo;
	private RaycastHit tRoleHit2;
	private float moveTemp;
	/// <summary>
	/// Buffered input. 1 means jump when Run is next set; 2 means roll when Run is next set; 3
	/// means jump as soon as a tread touches ground. 0 means nothing is buffered. die clears it.
	/// </summary>
	public int flagMoveMark;
	/// <summary>
	/// The y the runner is put back to whenever the floor checks find it below its allowed height.
	/// </summary>
	private float normalRunHigh = 0.2566562F;
	/// <summary>
	/// The JumpFall branch of CheckPhysics holds y at this value while it is above -99; -100 means
	/// no hold.
	/// </summary>
	public float JumpFallOverHigh = -100F;

	public int Money
	{
		get
		{
			// The setter stores -2 * value - 826 here, so adding 826 and halving the absolute
			// value gives the amount back. Setting 5 stores -836, and |(-836 + 826)| / 2 = 5.
			return Mathf.Abs((iMoneyNDOffset + 826)) / 2;
		}
		set
		{
			// Negative amounts are stored as 0, so every form below stays consistent and
			// non-negative in meaning.
			if (value < 0) {
				value = 0;
			}
			// For value 5: iMoneyNegativeDouble = -10, iMoneyNDOffset = -836, iMoneyNegative = -5,
			// iMoneyDouble = 10, and both plain fields = 5.
			iMoneyNegativeDouble = -value * 2;
			iMoneyNDOffset = iMoneyNegativeDouble - 826;
			
			iMoneyNegative = -value;
			iMoneyDouble = value * 2;
			iMoneyFalse = value;
			iMoney = value;
		
		}
	}
	
	public int ShowMoney
	{
		get
		{
			// Halves the doubled copy written by the Money setter; after Money = 5 it reads 10 / 2
			// = 5.
			return iMoneyDouble / 2;
		}
	}

	/// <summary>
	/// Clears every power-up flag and loads each duration from its level-indexed table in ToolData.
	/// It also finds the two player colliders by object name and keeps their starting scales. A
	/// GameObject named PlayerFrontCollider, PlayerSidesCollider and RunCamera must exist in the
	/// scene.
	/// </summary>
	void Start ()
	{
		iTouchStateFlag = 0;
		bRoll = false;

		ToolData.bTanTiaoXie = false;
		ToolData.bHuaBan = false;
		// Each duration is read from a table at the player's upgrade level, so that level must be
		// a valid index into its table.
		ToolData.iTanTiaoXieTime = ToolData.BaseTanTiaoXieTime [ToolData.BaseJumpDoubleLevel];
		ToolData.iHuaBanTime = ToolData.BaseHuaBanTime [ToolData.BaseHuaBanLevel];
		ToolData.bFeiXing = false;
		ToolData.iFeiXingTime = ToolData.BaseFeiXingTime [ToolData.BaseFeiXingLevel];
		ToolData.bDouble = false;
		ToolData.iDoubleTime = ToolData.BaseDoubleTime [ToolData.BaseDoubleLevel];
		ToolData.bXiChenQi = false;
		ToolData.iXiChenQiTime = ToolData.BaseXiChenQiTime [ToolData.BaseXiChenQiLevel];

		tFrontCollider = GameObject.Find ("PlayerFrontCollider").transform;
		tSidesCollider = GameObject.Find ("PlayerSidesCollider").transform;
		LTanTiaoXieObj.SetActive (false);
		RTanTiaoXieObj.SetActive (false);
		// The starting scales are kept because FixedUpdate rescales the colliders every step.
		// Working from the stored value keeps the factor from compounding.
		tempFrontV = tFrontCollider.localScale;
		tempSideV = tSidesCollider.localScale;

		manCamera = GameObject.Find ("RunCamera").camera;
		manCamera.SendMessage ("noise0");

		// Roll clip speed starts at 2. SetState later sets it to 1 for Roll and 0.5 for Tread.
		iUIRole.animation ["Roll"].speed = 2F;

		print ("load");
	}

	void FixedUpdate ()
	{
		
		// When replaying, the base class's replay step runs first, and the normal physics still
		// follows.
		if (IsReplay)
			FixedUpdateReplay();
		
		// CheckPhysics runs before the bStart test, so state-based movement such as Death,
		// DeathMove and FallDeath keeps going after bStart is cleared.
		CheckPhysics();

		if (!bStart) {
			return;
		}

		mFixedFrameCount ++;

		// Upright, both colliders sit at body height at 0.6 of their starting scale. While
		// rolling, the front collider drops lower and both shrink to a tenth of that (0.06). The
		// side collider's position is not updated in that case.
		if (!bRoll) {
			tFrontCollider.position = this.transform.position + new Vector3 (1.1613107F, 0.67286515F, 0F);
			tFrontCollider.localScale = tempFrontV * 0.6F;
			tSidesCollider.position = this.transform.position + new Vector3 (0.23440921F, 0.6866503F, 0F);
			tSidesCollider.localScale = tempSideV * 0.6F;
		} else {
			tFrontCollider.position = this.transform.position + new Vector3 (0.51533437F, 0.21979441F, 0F);
			tFrontCollider.localScale = tempFrontV * 0.6F / 10;
			tSidesCollider.localScale = tempSideV * 0.6F / 10;

		}

		// If the runner sinks below -0.15, gravity is turned off, the state is set to Run and y
		// goes back to normalRunHigh.
		if (this.transform.position.y < -0.15F) {
			print ("fix " + this.transform.position.y);
			this.rigidbody.useGravity = false;
			SetState (RunnerState.Run);
			this.transform.position = new Vector3 (this.transform.position.x, normalRunHigh, this.transform.position.z);
		}

		// The spring-shoe timer pauses while either flight power-up is active and resumes
		// afterwards.
		if (ToolData.bTanTiaoXie && !ToolData.bFeiXing && !ToolData.bStartFeiXing) {
			ToolData.iTanTiaoXieTime -= Time.fixedDeltaTime;

			// The jump collider follows the runner from below with zero rotation each step. When
			// time runs out it is hidden, the shoe objects go away and the run clip returns.
			tXiChenJumpCollider.position = this.transform.position + new Vector3 (0, -5.756660527F, 0F);
			tXiChenJumpCollider.eulerAngles = new Vector3 (0F, 0F, 0F);
			if (ToolData.iTanTiaoXieTime <= 0) {
				tXiChenJumpCollider.gameObject.SetActive (false);
				ToolData.bTanTiaoXie = false;

				ToolData.iTanTiaoXieTime = 0;
				LTanTiaoXieObj.SetActive (false);
				RTanTiaoXieObj.SetActive (false);

				tSoundManagerCS.playSound (SoundManagerCS.CharacterSounds.ItemUseOver);
				SetAnimation (RunnerState.Run);
			}
		}

		// The skateboard timer also pauses during flight. In both branches the model's local y is
		// pinned to -0.4504 each step.
		if (ToolData.bHuaBan) {
			if (!ToolData.bFeiXing && !ToolData.bStartFeiXing) {
				ToolData.iHuaBanTime -= Time.fixedDeltaTime;
				iUIRole.transform.localPosition = new Vector3 (iUIRole.transform.localPosition.x, -0.45041763783F, iUIRole.transform.localPosition.z);
				if (ToolData.iHuaBanTime <= 0) {
					ToolData.bHuaBan = false;

					ToolData.iHuaBanTime = 0;
					if (HuaBanObj.activeSelf) {
						HuaBanObj.SetActive (false);
					}
					tSoundManagerCS.playSound (SoundManagerCS.CharacterSounds.ItemUseOver);
					SetState (RunnerState.Run);

				}
			}
		} else {
			iUIRole.transform.localPosition = new Vector3 (iUIRole.transform.localPosition.x, -0.45041763783F, iUIRole.transform.localPosition.z);
		}

		// The normal flight and the start-of-run flight each have their own timer. When either
		// ends, the plane is hidden and the runner drops into FlyFall.
		if (ToolData.bFeiXing) {
			ToolData.iFeiXingTime -= Time.fixedDeltaTime;
			if (ToolData.iFeiXingTime <= 0) {
				ToolData.bFeiXing = false;
				FeiJiObj.SetActive (false);
				SetState(RunnerState.FlyFall);
				ToolData.iFeiXingTime = 0;
				tSoundManagerCS.playSound (SoundManagerCS.CharacterSounds.ItemUseOver);
			}
		}

		if (ToolData.bStartFeiXing) {
			ToolData.iStartFeiXingTime-=Time.fixedDeltaTime;
			if (ToolData.iStartFeiXingTime <= 0) {
				ToolData.bStartFeiXing = false;
				FeiJiObj.SetActive (false);
				SetState(RunnerState.FlyFall);
				ToolData.iStartFeiXingTime = 0;
				tSoundManagerCS.playSound (SoundManagerCS.CharacterSounds.ItemUseOver);
			}
		}

		// When the doubler ends it halves nowDoubleNum, undoing Double's *2. Integer division
		// applies: 3 becomes 6 and then 3 again, but 11 (after StartFive's +5) becomes 5.
		if (ToolData.bDouble) {
			ToolData.iDoubleTime -= Time.fixedDeltaTime;
			if (ToolData.iDoubleTime <= 0) {
				Statistics.nowDoubleNum /= 2;
				ToolData.bDouble = false;
				ToolData.iDoubleTime = 0;
				tSoundManagerCS.playSound (SoundManagerCS.CharacterSounds.ItemUseOver);
			}
		}

		if (ToolData.bXiChenQi) {
			ToolData.iXiChenQiTime -= Time.fixedDeltaTime;
			tXiChenQiCollider.position = this.transform.position + new Vector3 (3.7252903E-08F, 1.4471459F, 0F);
			tXiChenQiCollider.eulerAngles = new Vector3 (0F, 0F, 0F);
			tXiChenInCollider.position = this.transform.position + new Vector3 (0.693454F, 0.6155192F, -0.68527293F);
			tXiChenInCollider.eulerAngles = new Vector3 (0F, 92.864149F, 0F);

			// The window between -2 and 0 fires only once, because setting -2 moves the timer out
			// of it. disXiChenIn then clears the flag 0.8 s later and sets the timer to 0.
			if (ToolData.iXiChenQiTime < 0F && ToolData.iXiChenQiTime > -2) {
				tXiChenQiCollider.gameObject.SetActive (false);
				tSoundManagerCS.playSound (SoundManagerCS.CharacterSounds.ItemUseOver);
				Invoke ("disXiChenIn", 0.8F);
				ToolData.iXiChenQiTime = -2;

			}
		}

	}

	/// <summary>
	/// Finishes ending the XiChenQi power-up: hides its object and inner collider and clears the
	/// flag.
	/// </summary>
	void disXiChenIn ()
	{
		XiChenQiObj.SetActive (false);
		ToolData.bXiChenQi = false;
		tXiChenInCollider.gameObject.SetActive (false);
		ToolData.iXiChenQiTime = 0;
	}

	/// <summary>
	/// Run every 0.1 s by InvokeRepeating from ToRun and Recover. It adds the x distance covered
	/// since the last call to moveTemp, so score is whole units of forward travel. A moveTemp of
	/// 12.7 gives Score 12.
	/// </summary>
	private void FlashGoldScore ()
	{
        // oldTransPo and moveTemp are reset in ToRun; otherwise the first delta would count travel
        // from before the run.
        moveTemp += (this.transform.position.x - oldTransPo.x) * 1F;
        RoundStatistics.Score = (long)moveTemp;
		oldTransPo = this.transform.position;

		Statistics.nowScore = (int)RoundStatistics.Score;
		// MaxScore is set to the current score each call, and HighScore is raised whenever the
		// round passes it.
		RoundStatistics.MaxScore = Statistics.nowScore;

		if (ToolData.HighScore<RoundStatistics.MaxScore)
		{
			ToolData.HighScore = RoundStatistics.MaxScore;
		}

		// Gold is copied from the static counter on PlayerFrontCollider rather than counted here.
		RoundStatistics.Goldnum = PlayerFrontCollider.gold;
	}

	/// <summary>
	/// Refreshes isAtGround from the same downward ray as IsGrounded, only for Jump, JumpFall,
	/// Tread, JumpFallSwitch and Run. In every other state it clears the flag.
	/// </summary>
	private void FlashCheckGround ()
	{
		if (iState == RunnerState.Jump||iState==RunnerState.JumpFall||iState==RunnerState.Tread||iState==RunnerState.JumpFallSwitch||iState==RunnerState.Run) {

			RaycastHit groundHit = Grounded (GroundCheckDis);
			if (groundHit.collider != null) {
				if (groundHit.collider.tag.Equals ("Ground") || groundHit.collider.tag.Equals ("Brick")) {
					isAtGround = true;
					// Shows the shadow again once a tread touches ground, since SetAnimation hid
					// it for the Roll clip in the air.
					if (iState == RunnerState.Tread && isAtGround) {
						tShadowForm.renderer.enabled = true;
					}
					return;
				}
			}

			isAtGround = false;
		} else {
			isAtGround = false;
		}

	}

	void Update ()
	{

		// Nothing runs, not even animation upkeep, until mIsUpdate is set by ToRun, or while the
		// game is paused with timeScale 0.
		if (!mIsUpdate || Time.timeScale <= 0F) {
			return;
		}

		UpdateAnimation ();

		// Input is ignored before the run starts and during Death, DeathMove and Idle.
		if (!bStart || iState == RunnerState.Death || iState == RunnerState.DeathMove || iState == RunnerState.Idle) {
			return;
		}

		// A second floor guard beside FixedUpdate's. It triggers at y < 0 rather than -0.15 and
		// puts the runner back on the floor in Run.
		if (this.transform.position.y < 0) {
			print ("fix " + this.transform.position.y);
			this.rigidbody.useGravity = false;
			SetState (RunnerState.Run);
			this.transform.position = new Vector3 (this.transform.position.x, normalRunHigh, this.transform.position.z);
		}

		if (Input.GetKeyDown (KeyCode.Space) || Input.GetKeyDown (KeyCode.UpArrow)) {
			// A jump starts only from ground-like states with no jump already buffered. In the air
			// or mid-switch, the press is stored as flagMoveMark 1, which SetState(Run) turns into
			// ToJump 0.25 s after landing. During Tread it is stored as 3, which fires once the
			// tread touches ground.
			if (iState != RunnerState.Jump && iState != RunnerState.Fall && iState != RunnerState.JumpFall&&iState!=RunnerState.Switch && iState != RunnerState.JumpFallSwitch && iState != RunnerState.Flying && iState != RunnerState.FlyingSwitch && iState != RunnerState.Fly && iState != RunnerState.Tread && flagMoveMark != 1) {
				ToJump ();
			} else if (iState == RunnerState.JumpFall || (iState == RunnerState.Jump && iAnimaState == RunnerState.Fall)) {
				flagMoveMark = 1;
			} else if (iState == RunnerState.Switch) {
				flagMoveMark = 1;
			} else if (iState == RunnerState.JumpFallSwitch) {
				flagMoveMark = 1;
			} else if (iState == RunnerState.Tread) {
				flagMoveMark = 3;
			}

		} else if (Input.GetKeyDown (KeyCode.LeftArrow)) {
			// Left arrow moves to the next higher lane index and right arrow to the next lower
			// one; swipes use the same mapping.
			ToSwitch (1);
		} else if (Input.GetKeyDown (KeyCode.RightArrow)) {
			ToSwitch (-1);
		} else if (Input.GetKeyDown (KeyCode.DownArrow)) {
			// Down rolls on the ground, treads from a jump or fall, and becomes FlyTread from
			// FlyFall. During a switch it is buffered as flagMoveMark 2, a roll on the next Run.
			if (iState == RunnerState.Run) {
				ToRoll ();
			} else if (iState == RunnerState.Fall || iState == RunnerState.Jump || iState == RunnerState.JumpFall) {
				ToTread ();
			} else if (iState == RunnerState.FlyFall) {
				SetState (RunnerState.FlyTread);
			} else if (iState == RunnerState.Switch || iState == RunnerState.JumpFallSwitch) {
				flagMoveMark = 2;
			}

		}

		// Mouse button 0 stands in for touch. The press records the start point, and each later
		// frame while held re-measures from it until swipeDirection reports a direction or the
		// button is released.
		if (iTouchStateFlag == 0 && Input.GetMouseButtonDown (0)) {
			fInitialX = Input.mousePosition.x;
			fInitialY = Input.mousePosition.y;
			sSwipeDirection = SwipeDirection.Null;
			iTouchStateFlag = 1;
		} 
		if (iTouchStateFlag == 1) {
			fFinalX = Input.mousePosition.x;
			fFinalY = Input.mousePosition.y;
			sSwipeDirection = swipeDirection ();
			if (sSwipeDirection!=SwipeDirection.Null)
			{
				iTouchStateFlag = 2;
			}
		}
		if (iTouchStateFlag == 2 || Input.GetMouseButtonUp (0)) {
			iTouchStateFlag = 0;
		}


	}

	private SwipeDirection swipeDirection ()
	{
		// Works out the drag vector and its slope, then sorts it into sectors. Slope steeper than
		// 1 upward means jump, shallower than 1 means a side switch, and steeper than 1 downward
		// means duck. A drag of (10, 40) has slope 4 and counts as a jump; (-40, 10) has slope
		// -0.25 and switches with direction +1.
		inputX = fFinalX - fInitialX;
		inputY = fFinalY - fInitialY;
		slope = inputY / inputX;
		fDistance = Mathf.Sqrt (Mathf.Pow (fFinalY - fInitialY, 2) + Mathf.Pow (fFinalX - fInitialX, 2));
		// Below the minimum distance no action is taken and Null keeps the gesture open.
		if (fDistance <= Screen.width / fSensitivity) {
			return SwipeDirection.Null;
		}

		
		if (bStart) {
			
			// Upward and to the right. The guard here blocks on flagMoveMark 3, while the keyboard
			// path blocks on 1. When the jump is only buffered, the method falls through to Null,
			// so the held gesture keeps being evaluated.
			if (inputX >= 0 && inputY > 0 && slope > 1) {

				if (iState != RunnerState.Jump && iState != RunnerState.Fall && iState != RunnerState.JumpFall&&iState!=RunnerState.Switch&&iState!=RunnerState.JumpFallSwitch&&iState!=RunnerState.Flying&&iState!=RunnerState.FlyingSwitch &&iState!=RunnerState.Fly&&iState!=RunnerState.Tread&&flagMoveMark!=3) {
					ToJump ();
					return SwipeDirection.Jump;
					
				} else if (iState == RunnerState.JumpFall || (iState == RunnerState.Jump && iAnimaState == RunnerState.Fall)) {
					flagMoveMark = 1;
				} else if (iState == RunnerState.Switch) {
					flagMoveMark = 1;
				} else if (iState == RunnerState.JumpFallSwitch) {
					flagMoveMark = 1;
				} else if (iState == RunnerState.Tread) {
					flagMoveMark = 3;
				}

			} else if (inputX <= 0 && inputY > 0 && slope < -1) {

				if (iState != RunnerState.Jump && iState != RunnerState.Fall && iState != RunnerState.JumpFall&&iState!=RunnerState.Switch&&iState!=RunnerState.JumpFallSwitch&&iState!=RunnerState.Flying&&iState!=RunnerState.FlyingSwitch &&iState!=RunnerState.Fly&&iState!=RunnerState.Tread&&flagMoveMark!=3) {
					ToJump ();
					return SwipeDirection.Jump;
				} else if (iState == RunnerState.JumpFall || (iState == RunnerState.Jump && iAnimaState == RunnerState.Fall)) {
					flagMoveMark = 1;
				} else if (iState == RunnerState.Switch) {
					flagMoveMark = 1;
				} else if (iState == RunnerState.JumpFallSwitch) {
					flagMoveMark = 1;
				} else if (iState == RunnerState.Tread) {
					flagMoveMark = 3;
				}
				
			} else {
				
				// Drags with x > 0 and slope between -1 and 1 switch toward the lower lane index,
				// matching the right arrow.
				if (inputX > 0 && inputY >= 0 && slope < 1 && slope >= 0) {
					
					ToSwitch (-1);
					return SwipeDirection.Right;
					
				} else if (inputX > 0 && inputY <= 0 && slope > -1 && slope <= 0) {
					
					ToSwitch (-1);
					return SwipeDirection.Right;
					
				} else if (inputX < 0 && inputY >= 0 && slope > -1 && slope <= 0) {
					
					ToSwitch (1);
					return SwipeDirection.Left;
					
				} else if (inputX < 0 && inputY <= 0 && slope >= 0 && slope < 1) {
					
					ToSwitch (1);
					return SwipeDirection.Left;
					
				} else if (inputX >= 0 && inputY < 0 && slope < -1) {
					
					if (iState == RunnerState.Run) {
						ToRoll ();
					} else if (iState == RunnerState.Fall || iState == RunnerState.Jump || iState == RunnerState.JumpFall) {
						ToTread ();
					} else if (iState == RunnerState.FlyFall) {
						SetState (RunnerState.FlyTread);
					} else if (iState == RunnerState.Switch || iState == RunnerState.JumpFallSwitch) {
						flagMoveMark = 2;
					}
					return SwipeDirection.Duck;
					
				} else if (inputX <= 0 && inputY < 0 && slope > 1) {
					if (iState == RunnerState.Run) {
						ToRoll ();
					} else if (iState == RunnerState.Fall || iState == RunnerState.Jump || iState == RunnerState.JumpFall) {
						ToTread ();
					} else if (iState == RunnerState.FlyFall) {
						SetState (RunnerState.FlyTread);
					} else if (iState == RunnerState.Switch || iState == RunnerState.JumpFallSwitch) {
						flagMoveMark = 2;
					}

					return SwipeDirection.Duck;
				}
				
				
			}
			
			return SwipeDirection.Null;
		} else {
			return SwipeDirection.Null;
		}
	}

	/// <summary>
	/// Clamps on write. With BaseSpeed 8 and BaseSpeedMax 20, setting 25 stores 20 and setting 5
	/// stores 8. The backing field starts at 0 until the first write.
	/// </summary>
	public float NormalSpeed {
		get {
			return iSpeed;
		}
		set {
			if (value < BaseSpeed) {
				iSpeed = BaseSpeed;
			} else if (value > BaseSpeedMax) {
				iSpeed = BaseSpeedMax;
			} else {
				iSpeed = value;
			}
		}
		
	}

	/// <summary>
	/// 当前速度
	/// </summary>
	public float CurrentSpeed {
		// CheckPhysics uses this as the forward x velocity in Run, Roll, Flying, Tread and
		// FlyTread.
		get {
			return NormalSpeed;
		}
	}

	public float CurrDistance ()
	{
		// Distance is the runner's raw x position in the world.
		return this.gameObject.transform.position.x;
	}

	public  override void ReplayAction(RecoderData aData)
	{
	
	}

	public void ToRun (int aDefWay)
	{
		// Starts a run only from Idle and resets lanes, timers, power-ups, round statistics,
		// camera effects and position. It then enters Run and starts the repeating score and
		// ground checks. Calls in any other state do nothing.
		if (iState == RunnerState.Idle) {

			Application.targetFrameRate = 300;

			if (HuaBanObj.activeSelf) {
				HuaBanObj.SetActive (false);
			}
			LTanTiaoXieObj.SetActive (false);
			RTanTiaoXieObj.SetActive (false);
			XiChenQiObj.SetActive (false);
			FeiJiObj.SetActive (false);

			// Every lane field starts at 1, and the z set below uses lane 1, so each run begins in
			// that lane.
			iCurrWay = 1;
			iCurrWayTemp = 1;
			iSwitchWay = 1;
			iSwitchCache = 1;
			iRollTime = 0;
			iRollWaitRunTime = 0;
			iFallGroudTime = 0;
			bStart = true;
			iLiangQiang = 0;
			// A crash switched the colliders off; each run starts with them on, as a revive does.
			tFrontCollider.collider.enabled = true;
			tSidesCollider.collider.enabled = true;
			RoundStatistics = new Statistics ();
			// MissionId is kept for later. die reads MissionId[0] when the skateboard takes a hit,
			// and PauseGame refreshes it.
			MissionId = CommonSingeData.GetMyMissionManager ().RefreshMission (CommonSingeData.GameStatistics, RoundStatistics);
			
			ToolData.bTreasureBox = false;
			ToolData.bTanTiaoXie = false;
			ToolData.bHuaBan = false;
			ToolData.iTanTiaoXieTime = ToolData.BaseTanTiaoXieTime [ToolData.BaseJumpDoubleLevel];
			ToolData.iHuaBanTime = ToolData.BaseHuaBanTime [ToolData.BaseHuaBanLevel];
			ToolData.bFeiXing = false;
			ToolData.iFeiXingTime = ToolData.BaseFeiXingTime [ToolData.BaseFeiXingLevel];
			ToolData.bDouble = false;
			ToolData.iDoubleTime = ToolData.BaseDoubleTime [ToolData.BaseDoubleLevel];
			ToolData.bXiChenQi = false;
			ToolData.iXiChenQiTime = ToolData.BaseXiChenQiTime [ToolData.BaseXiChenQiLevel];

			manCamera = GameObject.Find ("RunCamera").camera;
			manCamera.gameObject.GetComponent<BlurEffect> ().enabled = false;
			manCamera.SendMessage ("noise0");

			this.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, PathFactory.GetInstance ().GetWayZ (1));

			iUIRole.transform.localPosition = new Vector3 (iUIRole.transform.localPosition.x, -0.45041763783F, iUIRole.transform.localPosition.z);

			SetState (RunnerState.Run);

			// Both repeating calls are cancelled in die and restarted in Recover. FlashCheckGround
			// asks for a 0.001 s repeat.
			InvokeRepeating ("FlashGoldScore", 0.1F, 0.1F);
			InvokeRepeating ("FlashCheckGround", 0.1F, 0.001F);
			iCameraContorl.mIsFollow = true;

			mIsUpdate = true;

			// Resetting oldTransPo here makes the first score delta start at the run's starting
			// point.
			oldTransPo = this.transform.position;

			ToolData.iZuoYouMove = 1;

			tSoundManagerCS.playSound (SoundManagerCS.CharacterSounds.Start);

			// FixedUpdate re-pins the model's local y to -0.4504 every step, except while the
			// skateboard is active during flight. So what lasts from changeEuler is mainly the 90°
			// turn and the zeroed local x and z.
			Invoke("changeEuler",0.5f);
            moveTemp = 0f;
        }
	}
	
	private void changeEuler()
	{
		iUIRole.transform.eulerAngles = new Vector3 (0, 90f, 0f);
		iUIRole.transform.localPosition = new Vector3 (0f, -0.22f, 0f);
	}

	public void ToIdle ()
	{
		SetState (RunnerState.Idle);
	}
	
	public void ToJump ()
	{
		// Also used by name through Invoke for buffered jumps. SetState(Jump) cancels any pending
		// one so they do not pile up.
		SetState (RunnerState.Jump);
		RoundStatistics.Jump++;
		tSoundManagerCS.playSound (SoundManagerCS.CharacterSounds.JumpSwitch);
	}

	private void stopJumpFire ()
	{
		// Hides the landing effect; every landing path schedules this 0.3 s after showing it.
		JumpFire.SetActive (false);
	}

	/// <summary>
	/// 下滚来
	/// </summary>
	public void ToRoll ()
	{
		// Counted in round statistics whether it comes from input or from a buffered flag 2 in
		// SetState.
		SetState (RunnerState.Roll);
		RoundStatistics.Roll++;
		tSoundManagerCS.playSound (SoundManagerCS.CharacterSounds.Roll);

	}
	
	public void ToTread ()
	{
		SetState (RunnerState.Tread);
	}
	
	public void ToFall ()
	{
		// Falls only when BaseTreadForce is negative; otherwise the call does nothing.
		if (BaseTreadForce < 0) {
			SetState (RunnerState.Fall);
		}
	}
	
	public void ToDeath ()
	{
		SetState (RunnerState.Death);
	}
	
	/// <summary>
	/// 切换
	/// </summary>
	/// <param name='aDirect'>
	/// A direct.
	/// </param>
	public void ToSwitch (int aDirect)
	{
		// A direction of 0 is ignored. During Switch the direction is only queued. Otherwise the
		// target is iCurrWayTemp + aDirect. If it is outside 0..mWayMax-1, the camera shakes and,
		// unless flying, the runner plays a bump and stays in lane. With 3 lanes, lane 2 plus +1
		// gives 3, so it bumps; lane 1 plus +1 moves to lane 2.
		if (aDirect != 0) {
			if (iState == RunnerState.Switch) {
				iSwitchCache = aDirect;
			} else {
				iSwitchCache = 0;
				switchDirect = aDirect;
				
				if (iCurrWayTemp + aDirect < 0 || iCurrWayTemp + aDirect >= PathFactory.GetInstance().mWayMax) {
					Cash (1);
					if(iState != RunnerState.Fly && iState != RunnerState.FlyFall&&iState!=RunnerState.FlyingSwitch &&iState!=RunnerState.Flying){
					// Leaving the range from lane 0 can only mean direction -1, so that case shows
					// the right-side effect and the youtiao clip. Any other edge shows the
					// left-side effect.
					if (iCurrWayTemp == 0) {
						caBianFireRight.SetActive(true);
						if(!ToolData.bHuaBan){
							iUIRole.animation.Play ("youtiao");
						}else{
							iUIRole.animation.Play ("MotorYou");
						}
					} else {
						caBianFireLeft.SetActive(true);
						if(!ToolData.bHuaBan){
							iUIRole.animation.Play ("zuotiao");
						}else{
							iUIRole.animation.Play ("MotorZuo");
						}
					}
					// stopTiao brings back the run clip after 0.5 s. liangQiang2 schedules
					// stopcaBianFire to hide the side effect after 0.3 s.
					Invoke("stopTiao",0.5F);
					liangQiang2();
					print ("liangQiang2 " + iState + " iSwitchWay " + iSwitchWay + " iCurrWay " + iCurrWay + " iCurrWayTemp " + iCurrWayTemp);
					}
				} else {
					// A switch inside bounds is dropped while the plane is still climbing in Fly.
					if (iState == RunnerState.Fly)
						return;

					iSwitchWay = iCurrWayTemp + aDirect;
					// ToolData.iZuoYouMove mirrors the target lane and iShangMove is set to -1 for
					// other code that reads them.
					ToolData.iZuoYouMove = iSwitchWay;
					ToolData.iShangMove = -1;
					iDirect = aDirect;
					RoundStatistics.Switch ++;
					print ("aaaa " + iState + " iSwitchWay " + iSwitchWay + " iCurrWay " + iCurrWay + " iCurrWayTemp " + iCurrWayTemp + " aDirect " + aDirect);
					
					tSoundManagerCS.playSound(SoundManagerCS.CharacterSounds.JumpSwitch);
					// The next state follows the current one. Flying and FlyFall turn into
					// FlyingSwitch, and any jump state turns into JumpFallSwitch. Other states
					// become Switch, except FlyingSwitch, which keeps its state with the new
					// target.
					if(iState==RunnerState.Flying||iState==RunnerState.FlyFall){
						SetState(RunnerState.FlyingSwitch);
					}else if(iState==RunnerState.Jump||iState==RunnerState.JumpFall||iState==RunnerState.JumpFallSwitch)
					{
						SetState(RunnerState.JumpFallSwitch);
					}else if (iState != RunnerState.Fly && iState != RunnerState.FlyFall&&iState!=RunnerState.FlyingSwitch ){
						SetState (RunnerState.Switch);
					}
				}
			}
		}
	}

	private void stopTiao ()
	{
		SetAnimation (RunnerState.Run);
	}


	private void Res ()
	{
		
		if (iState == RunnerState.Switch) {
		}
	}
	
	public void Cash (int aLevel = 1)
	{
		// Shake strength grows linearly with aLevel: level 2 doubles the base amount.
		print("shake");
		iCameraContorl.Shake (1, ConstData.GAME_UI_SHAKEBASE * aLevel);
	}
	
	public void ToOver (RunnerOverType aOverType)
	{
	}
	
	private void SetState (RunnerState aState)
	{
		// randMove is redrawn on every call as 0 or 1, since Random.Range with ints excludes the
		// upper bound. SetAnimation uses it to choose clip variants.
		print ("SetState " + aState + " iSwitchWay " + iSwitchWay + " iCurrWay " + iCurrWay + " y " + this.transform.position.y + " z " + this.transform.position.z);
		randMove = UnityEngine.Random.Range (0, 2);

		// Any state other than Roll clears bRoll, which puts FixedUpdate back on full-size
		// colliders.
		if (aState != RunnerState.Roll) {
			bRoll = false;
		}
		if (aState == RunnerState.Run) {

			// With a buffered jump, the method returns before iState is assigned. The runner keeps
			// its old state, such as JumpFall, and ToJump fires 0.25 s later unless it is already
			// in Jump.
			if (flagMoveMark == 1) {
				flagMoveMark = 0;
				if (iState != RunnerState.Jump) {
					Invoke ("ToJump", 0.25F);
				}

				return;
			} else if (flagMoveMark == 2) {
				flagMoveMark = 0;
				ToRoll ();
				return;
			} else {
				flagMoveMark = 0;
				ToolData.ifJumpFromHigh =false;

				// Run zeroes vertical and sideways velocity and turns gravity off. From then on
				// CheckPhysics holds the runner on the ground by snapping y to the ray hit.
				this.rigidbody.velocity = new Vector3 (this.rigidbody.velocity.x, 0, 0);
				this.rigidbody.useGravity = false;

				SetAnimation (aState);
			}
		} else if (aState == RunnerState.Jump) {

			if (flagMoveMark == 1) {
				flagMoveMark = 0;
			}
			CancelInvoke ("ToJump");

			// Spring shoes replace BaseJumpSpeed with ToolData.TanTiaoXieJumpDouble as the
			// take-off speed.
			if(ToolData.bTanTiaoXie){
				this.rigidbody.velocity = new Vector3 (this.rigidbody.velocity.x, ToolData.TanTiaoXieJumpDouble, this.rigidbody.velocity.z);
			}else{
				this.rigidbody.velocity = new Vector3 (this.rigidbody.velocity.x, BaseJumpSpeed, this.rigidbody.velocity.z);
			}

			iState = aState;
			this.rigidbody.useGravity = true;
			iFallSkyTime = 0.3F;
			bFallSky=true;
			SetAnimation (aState);

		} else if (aState == RunnerState.Roll) {
			ToolData.ifJumpFromHigh =false;
			bRoll = true;
			this.rigidbody.velocity = new Vector3 (this.rigidbody.velocity.x, 0, 0);
			this.rigidbody.useGravity = false;
			// A roll lasts 0.3 s longer on the skateboard.
			if(!ToolData.bHuaBan){
			iRollTime = BaseRollTime;
			}else{
				iRollTime = BaseRollTime + 0.3F;
			}
			iRollWaitRunTime = BaseRollWaitRunTime;
			iUIRole.animation ["Roll"].speed = 1F;
			SetAnimation (aState);
		} else if (aState == RunnerState.Fall) {
			// Fall sets a downward speed of 0.75 × BaseJumpSpeed and leaves gravity as it was.
			this.rigidbody.velocity = new Vector3 (this.rigidbody.velocity.x, -BaseJumpSpeed * 0.75F, this.rigidbody.velocity.z);
			SetAnimation (RunnerState.JumpFall);
		} else if (aState == RunnerState.FlyFall) {
			// Entering FlyFall snaps z onto the target lane and zeroes z velocity, so a switch in
			// progress ends in place.
			this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, PathFactory.GetInstance().GetWayZ(iSwitchWay));

			this.rigidbody.velocity = new Vector3 (this.rigidbody.velocity.x, -BaseJumpSpeed * 0.75F, 0);
			SetAnimation (RunnerState.JumpFall);
		} else if (aState == RunnerState.JumpFall) {

			// Above a height of 3.39 the fall is marked as coming from high in
			// ToolData.ifJumpFromHigh.
			if(this.transform.position.y>3.39F)
			{
				ToolData.ifJumpFromHigh =true;

			}else{
				ToolData.ifJumpFromHigh =false;

			}

			// The upward speed is halved and gravity is turned on. iFallGroudTime starts at
			// BaseRollWaitRunTime - 0.35, e.g. 0.15 s with the default 0.5.
			this.rigidbody.velocity = new Vector3 (this.rigidbody.velocity.x, this.rigidbody.velocity.y * 0.5F, this.rigidbody.velocity.z);
			this.rigidbody.useGravity = true;
			iFallGroudTime = BaseRollWaitRunTime - 0.35F;
			JumpFallOverHigh = -100;
			SetAnimation (aState);

		} else if (aState == RunnerState.SwitchFall) {
			this.rigidbody.velocity = new Vector3 (this.rigidbody.velocity.x, -BaseJumpSpeed * 0.5F, this.rigidbody.velocity.z);
		} else if (aState == RunnerState.Tread) {
			if(this.transform.position.y>3.39F)
			{
				ToolData.ifJumpFromHigh =true;
				
			}else{
				ToolData.ifJumpFromHigh =false;
				
			}

			// Both branches set the same downward speed, so a tread always dives at BaseTreadSpeed
			// with gravity off. It reuses iRollTime as its duration and plays the Roll clip at
			// half speed.
			if (this.rigidbody.velocity.y > 0) {
				this.rigidbody.velocity = new Vector3 (this.rigidbody.velocity.x, -BaseTreadSpeed, this.rigidbody.velocity.z);
			} else {
				this.rigidbody.velocity = new Vector3 (this.rigidbody.velocity.x, -BaseTreadSpeed, this.rigidbody.velocity.z);
			}
			this.rigidbody.useGravity = false;
			iRollTime = BaseRollTime;
			iUIRole.animation ["Roll"].speed = 0.5F;
			SetAnimation (RunnerState.Roll);
		} else if (aState == RunnerState.FlyTread) {
			this.rigidbody.useGravity = false;
			this.rigidbody.velocity = new Vector3 (this.rigidbody.velocity.x, -BaseJumpSpeed * 2, this.rigidbody.velocity.z);
			iRollTime = BaseRollTime;
			SetAnimation (RunnerState.Roll);
		} else if (aState == RunnerState.Rush) {

		} else if (aState == RunnerState.Switch) {

			// Switch adds an upward hop of 5.113 to the current vertical speed. Moving to a lower
			// lane index gives negative z velocity, and a higher index positive.
			if (iSwitchWay < iCurrWay) {
				this.rigidbody.velocity = new Vector3 (this.rigidbody.velocity.x, this.rigidbody.velocity.y+5.113F, -BaseSwitchSpeed);
			} else {
				this.rigidbody.velocity = new Vector3 (this.rigidbody.velocity.x, this.rigidbody.velocity.y+5.113F, BaseSwitchSpeed);
			}
			this.rigidbody.useGravity = true;
			SetAnimation (RunnerState.Switch);
		} else if (aState == RunnerState.JumpFallSwitch) {
	
			// A switch in the air adds a smaller hop of 1.36 and compares against iCurrWayTemp
			// rather than iCurrWay.
			if (iSwitchWay < iCurrWayTemp) {
				this.rigidbody.velocity = new Vector3 (this.rigidbody.velocity.x, this.rigidbody.velocity.y+1.36F, -BaseSwitchSpeed);
				SetAnimation (RunnerState.JumpFallSwitch);
			} else {
				this.rigidbody.velocity = new Vector3 (this.rigidbody.velocity.x, this.rigidbody.velocity.y+1.36F, BaseSwitchSpeed);
			}
			SetAnimation(RunnerState.JumpFallSwitch);
		} else if (aState == RunnerState.Fly) {
			// The plane launches at four times the jump speed under gravity; CheckPhysics turns
			// this into Flying once FlyHigh is reached.
			this.rigidbody.velocity = new Vector3 (this.rigidbody.velocity.x, BaseJumpSpeed * 4F , this.rigidbody.velocity.z);
			this.rigidbody.useGravity = true;
			SetAnimation(RunnerState.Fly);
			
		}
		// This second chain follows the first. Because each state matches only one branch across
		// both chains, exactly one setup runs.
		if (aState == RunnerState.Flying) {
			// Flying holds altitude: vertical and sideways speed are zeroed and gravity is off.
			this.rigidbody.velocity = new Vector3 (this.rigidbody.velocity.x, 0F, 0F);
			this.rigidbody.useGravity=false;
			SetAnimation(RunnerState.Fly);
		}else if (aState == RunnerState.FlyingSwitch) {
			if (iSwitchWay < iCurrWay) {
				this.rigidbody.velocity = new Vector3 (this.rigidbody.velocity.x, this.rigidbody.velocity.y, -BaseSwitchSpeed);
			} else {
				this.rigidbody.velocity = new Vector3 (this.rigidbody.velocity.x, this.rigidbody.velocity.y, BaseSwitchSpeed);
			}
			SetAnimation(RunnerState.FlyingSwitch);
		} else if (aState == RunnerState.Death) {
			// The death states set iState early and stop all motion. DeathMove also stops the
			// camera following.
			iState = aState;
			SetAnimation (aState);
			this.rigidbody.velocity = new Vector3 (0f, 0f, 0f);
			this.rigidbody.useGravity = false;
		} else if (aState == RunnerState.DeathMove) {
			iState = aState;
			SetAnimation (aState);
			this.rigidbody.velocity = new Vector3 (0f, 0f, 0f);
			this.rigidbody.useGravity = false;
			iCameraContorl.mIsFollow = false;
		} else if (aState == RunnerState.Rebirth) {
			
		}
		else if (aState == RunnerState.Idle) {
			
			// Idle stops all motion and gravity; Update and swipes then ignore input.
			this.rigidbody.velocity = new Vector3 (0f, 0f, 0f);
			this.rigidbody.useGravity = false;
		}
		
		if (iState != aState) {
			if (iState == RunnerState.Run) {

			} else if (iState == RunnerState.Rush) {

			} else if (iState == RunnerState.Switch) {

			}
		}
		// Assigned last, so the branches above could still read the previous state.
		iState = aState;
	}

	private void SetAnimation (RunnerState aState)
	{
		// Records the requested animation state and shows the shadow only when on the ground. It
		// then picks a clip: spring shoes use the lun* clips and the skateboard uses Motor* clips
		// where a variant exists.
		Animation lUIAnimation = iUIRole.animation;
		iAnimaState = aState;

		print ("AnimaState " + aState + " y " + this.transform.position.y + " z " + this.transform.position.z);

		// The shadow shows for Run, Switch, and Roll only while vertical velocity is exactly 0,
		// which is a ground roll rather than a tread in the air.
		if(aState==RunnerState.Run||(aState==RunnerState.Roll&&this.rigidbody.velocity.y==0)||aState==RunnerState.Switch)
		{
			tShadowForm.renderer.enabled = true;
		}else{
			tShadowForm.renderer.enabled = false;
		}

		if (aState == RunnerState.Run) {

			if(!ToolData.bTanTiaoXie){
				
				if (randMove == 0) {
					lUIAnimation ["Run0"].speed = 1.3F;
					if(!ToolData.bHuaBan){
					lUIAnimation.CrossFade ("Run0");
					}else{
						lUIAnimation.CrossFade ("MotorRun");
					}
				} else {
					lUIAnimation ["Run0"].speed = 1.3F;
					if(!ToolData.bHuaBan){
					lUIAnimation.CrossFade ("Run0");
					}else{
						lUIAnimation.CrossFade ("MotorRun");
					}
				}
				
			}else{
				lUIAnimation.Play("lunRun");
			}
		} else if (aState == RunnerState.Roll) {
			if(!ToolData.bHuaBan){
			lUIAnimation.CrossFade ("Roll");
			}else{
				lUIAnimation.CrossFade ("MotorRoll");
			}
		} else if (aState == RunnerState.Jump) {
			if(!ToolData.bTanTiaoXie){

				if (randMove == 0) {
					if(!ToolData.bHuaBan){
					lUIAnimation.Play ("JumpReady");
					}else{
						lUIAnimation.Play ("MotorJumpInSky");
					}
				} else {
					if(!ToolData.bHuaBan){
					lUIAnimation.Play ("JumpReady");
					}else{
						lUIAnimation.Play ("MotorJumpInSky");
					}
				}

			}else{
				lUIAnimation.Play("lunJumpReady");
			}
		} else if (aState == RunnerState.Fall) {
			
			if(!ToolData.bTanTiaoXie){

				if (randMove == 0) {
					if(!ToolData.bHuaBan){
					lUIAnimation.CrossFade("Fall");
					}else{
						lUIAnimation.CrossFade("MotorFall");

					}
				} else {
					if(!ToolData.bHuaBan){
					lUIAnimation.CrossFade("Fall");
					}else{
						lUIAnimation.CrossFade("MotorFall");
					}
				}
				
			}else{
				lUIAnimation.Play("lunFall");
			}
		} else if (aState == RunnerState.JumpFall) {

			if(!ToolData.bTanTiaoXie){
				
				if(!ToolData.bHuaBan){
					lUIAnimation.CrossFade("FallInSky");
				}else{
					lUIAnimation.CrossFade("MotorFallInSky");
				}
				
				// Without spring shoes, the run clip is called up 0.1 s after the fall clip
				// starts, while the state stays JumpFall.
				Invoke ("startRun", 0.1F);
			}else{
				lUIAnimation.Play("lunFallInSky");
			}
		} else if (aState == RunnerState.JumpFallGround) {
			
			if(!ToolData.bHuaBan){
				lUIAnimation.Play ("JumpFallGroud");
			}else{
				lUIAnimation.Play ("JumpFallGroud");
			}

		} else if (aState == RunnerState.Death) {
			lUIAnimation["dieIdle"].speed = 1.5F;
			if(!ToolData.bHuaBan){
				lUIAnimation.CrossFade("dieIdle");
			}else{
				lUIAnimation.CrossFade("dieIdle");
			}
		} else if (aState == RunnerState.DeathMove) {
			lUIAnimation.CrossFade ("dieIdle");
		} else if (aState == RunnerState.Fly) {
			lUIAnimation.CrossFade ("FeijiFly");
		} else if (aState == RunnerState.Switch) {
			// Moving to a lower lane index plays youtiao; ToSwitch plays the same clip for a bump
			// from lane 0.
			if (iSwitchWay < iCurrWay) {
				if(!ToolData.bHuaBan){
				lUIAnimation.Play ("youtiao");
				}else{
					lUIAnimation.Play ("MotorYou");
				}
				
			} else if (iSwitchWay > iCurrWay) {
				if(!ToolData.bHuaBan){
				lUIAnimation.Play ("zuotiao");
				}else{
					lUIAnimation.Play ("MotorZuo");
				}
			}
			
			
		} else if (aState == RunnerState.JumpFallSwitch) {
			if (iSwitchWay < iCurrWay) {
			} else if (iSwitchWay > iCurrWay) {
			}
		}
		else if (aState == RunnerState.FlyingSwitch) {
			// In the air, randMove picks one of two clips for each direction.
			if (iSwitchWay < iCurrWay) {
				
				if (randMove == 0) {
					lUIAnimation.CrossFade ("FeijiYouSwitch");
				} else {
					lUIAnimation.CrossFade ("FeijiYouSwitch2");
				}
				
			} else if (iSwitchWay > iCurrWay) {
				
				if (randMove == 0) {
					lUIAnimation.CrossFade ("FeijiZuoSwitch");
				} else {
					lUIAnimation.CrossFade ("FeijiZuoSwitch2");
				}
				
			}
		} 
	
	
	}

	private void dieRound ()
	{
		iUIRole.animation.CrossFade ("dieIdle");
	}

	private void UpdateAnimation ()
	{
		
		if (iState == RunnerState.Jump) {
			
			if (!iUIRole.animation.isPlaying) {

			}
		} 
	}
	
	private void CheckPhysics ()
	{
		// A fresh hit whose point is zero until a ray fills it. Branches that test y against
		// lIntercept.point.y + GroundOffset before any ray, such as Switch, FlyingSwitch and
		// FallDeath, therefore clamp y to at least GroundOffset. CheckAcceleration runs at the end
		// in every state.
		RaycastHit lIntercept = new RaycastHit ();
		
		if (iState == RunnerState.Run) {

			// While running, the bounds lane for ToSwitch follows the settled lane.
			iCurrWayTemp = iCurrWay;
			// A brick straight ahead stops forward motion but keeps vertical speed. Otherwise the
			// runner moves forward at CurrentSpeed.
			if (IsIntercept (out lIntercept)) {
				this.rigidbody.velocity = new Vector3 (0F, this.rigidbody.velocity.y, 0F);
			} else {
				this.rigidbody.velocity = new Vector3 (CurrentSpeed, this.rigidbody.velocity.y, 0F);
			}
			
			// 检测脚底下是否有东西，以及坐标调整
			if (IsGrounded (out lIntercept)||isAtGround) {
				// When grounded, y snaps to the hit point plus GroundOffset and z eases toward the
				// target lane's z over about 0.1 s.
				float lCurrWayZ = PathFactory.GetInstance ().GetWayZ (iSwitchWay);

				this.transform.position = new Vector3 (this.transform.position.x, lIntercept.point.y + GroundOffset,
					Mathf.SmoothDamp (this.transform.position.z, lCurrWayZ, ref mCameraDampAngleV.z, 0.1F));

			} else {
				// With no ground under a running runner, it starts to fall.
				SetState (RunnerState.Fall);
			}
		} else if (iState == RunnerState.Jump) {
	
			
			iCurrWayTemp = iCurrWay;
			
			// During the falling half of a jump, the clip switches to Fall once. After 0.3 s the
			// state becomes JumpFall. If ground is hit first, the runner lands in Run with the
			// landing sound and effect.
			if (this.rigidbody.velocity.y <= 0) {
				iFallSkyTime -= Time.fixedDeltaTime;
				if(bFallSky)
				{SetAnimation (RunnerState.Fall);
					bFallSky = false;
				}

				if(iFallSkyTime<=0)
				{
					SetState (RunnerState.JumpFall);
				}


				if (IsGrounded (out lIntercept)) {
					print ("jumpPo");
					this.rigidbody.useGravity = false;
						this.transform.position = new Vector3 (this.transform.position.x, lIntercept.point.y + GroundOffset, this.transform.position.z);
				
						tSoundManagerCS.playSound (SoundManagerCS.CharacterSounds.Fall);
						JumpFire.SetActive (true);
						Invoke ("stopJumpFire", 0.3F);

						SetState (RunnerState.Run);

				
				}
			}
		} else if (iState == RunnerState.Fly) {
			iCurrWayTemp = iCurrWay;
			// The plane keeps climbing under the launch speed until FlyHigh.
			if(this.transform.position.y >=FlyHigh)
			{
				SetState(RunnerState.Flying);
			}
			

		} else if (iState == RunnerState.Flying) {
			iCurrWayTemp = iCurrWay;
			if (IsIntercept (out lIntercept)) {
				this.rigidbody.velocity = new Vector3 (0F, this.rigidbody.velocity.y, 0F);
			} else {
				// The start-of-run flight uses its own fixed forward speed instead of the
				// accelerating run speed.
				if(ToolData.bStartFeiXing){
					this.rigidbody.velocity = new Vector3 (ToolData.BaseStartFeiXingSpeed, this.rigidbody.velocity.y, 0F);
				}else{
				this.rigidbody.velocity = new Vector3 (CurrentSpeed, this.rigidbody.velocity.y, 0F);
				}
			}
		} else if (iState == RunnerState.FlyingSwitch) {
			
			float lCurrWayZ = PathFactory.GetInstance ().GetWayZ (iSwitchWay);
			// lIntercept is still the fresh zero hit here, so this only keeps y from going below
			// GroundOffset.
			if (this.transform.position.y < lIntercept.point.y + GroundOffset) {
				this.transform.position = new Vector3 (this.transform.position.x, lIntercept.point.y + GroundOffset, lCurrWayZ);
			}
			
			
			// Arrival means passing the target z in the direction of travel: z <= target when
			// moving to a lower index, z >= target when moving higher. The lane is then committed
			// and height decides between Flying and FlyFall. A queued direction is replayed last.
			if (((iSwitchWay < iCurrWay && this.transform.position.z <= lCurrWayZ) || (iSwitchWay > iCurrWay && this.transform.position.z >= lCurrWayZ))) {
				
				this.rigidbody.velocity = new Vector3 (this.rigidbody.velocity.x, this.rigidbody.velocity.y, 0);			
				
				iCurrWay = iSwitchWay;
				iCurrWayTemp = iSwitchWay;
				if (IsGrounded (out lIntercept)) {
					this.transform.position = new Vector3 (this.transform.position.x, lIntercept.point.y + GroundOffset, lCurrWayZ);
					if(this.transform.position.y >=FlyHigh)
					{
						SetState(RunnerState.Flying);
					}else{
						SetState (RunnerState.FlyFall);
					}
				} else {
					this.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, lCurrWayZ);
					if(this.transform.position.y >=FlyHigh)
					{
						SetState(RunnerState.Flying);
					}else{
						SetState (RunnerState.FlyFall);
					}
				}
				if (iSwitchCache != 0)
					ToSwitch (iSwitchCache);
			}
			
		} else if (iState == RunnerState.Roll) {
			// IsGrounded returns true in Roll, so y snaps to the hit point plus GroundOffset. With
			// no hit this gives GroundOffset. After iRollTime the run clip plays while
			// iRollWaitRunTime counts down. With 0.6 and 0.5, the state turns to Run after about
			// 1.1 s.
			this.rigidbody.velocity = new Vector3 (CurrentSpeed, this.rigidbody.velocity.y, 0F);
			
			
			// 检测脚底下是否有东西，以及坐标调整
			if (IsGrounded (out lIntercept)) {
				
				this.transform.position = new Vector3 (this.transform.position.x, lIntercept.point.y + GroundOffset, this.transform.position.z);
				
				iRollTime -= Time.fixedDeltaTime;
				if (iRollTime <= 0) {
					iRollWaitRunTime -= Time.fixedDeltaTime;
					SetAnimation (RunnerState.Run);
					if (iRollWaitRunTime <= 0) {
						SetState (RunnerState.Run);
					}
				}
			} else {
				print ("NiRollTime " + iRollTime);
				iRollTime = 0;
				print ("4444444422");
				SetState (RunnerState.Fall);
			}
			
		} else if (iState == RunnerState.Fall) {
			// Landing works on a brick ahead as well as on ground below. Either returns to Run,
			// and dropping under 0.1 puts the runner back at normalRunHigh.
			if (IsIntercept (out lIntercept)) {
				this.rigidbody.useGravity = false;
				
				this.transform.position = new Vector3 (this.transform.position.x, lIntercept.point.y + GroundOffset, this.transform.position.z);
				tSoundManagerCS.playSound (SoundManagerCS.CharacterSounds.Fall);
				JumpFire.SetActive (true);
				Invoke ("stopJumpFire", 0.3F);


				SetState (RunnerState.Run);
			}
			
			if (IsGrounded (out lIntercept)) {
				this.rigidbody.useGravity = false;
				
				this.transform.position = new Vector3 (this.transform.position.x, lIntercept.point.y + GroundOffset, this.transform.position.z);
				tSoundManagerCS.playSound (SoundManagerCS.CharacterSounds.Fall);
				JumpFire.SetActive (true);
				Invoke ("stopJumpFire", 0.3F);

				SetState (RunnerState.Run);
			}
			
			if (this.transform.position.y < 0.1F) {
				this.rigidbody.useGravity = false;
				SetState (RunnerState.Run);

				this.transform.position = new Vector3 (this.transform.position.x, normalRunHigh, this.transform.position.z);
			}
			
		} else if (iState == RunnerState.FlyFall) {
			
			iCurrWayTemp = iCurrWay;
			if (IsIntercept (out lIntercept)) {
				this.rigidbody.useGravity = false;
				
				this.transform.position = new Vector3 (this.transform.position.x, lIntercept.point.y + GroundOffset, this.transform.position.z);
				tSoundManagerCS.playSound (SoundManagerCS.CharacterSounds.Fall);
				JumpFire.SetActive (true);
				Invoke ("stopJumpFire", 0.3F);

				SetState (RunnerState.Run);
			}
			
			if (IsGrounded (out lIntercept)) {
				this.rigidbody.useGravity = false;
				
				this.transform.position = new Vector3 (this.transform.position.x, lIntercept.point.y + GroundOffset, this.transform.position.z);
				tSoundManagerCS.playSound (SoundManagerCS.CharacterSounds.Fall);
				JumpFire.SetActive (true);
				Invoke ("stopJumpFire", 0.3F);

				SetState (RunnerState.Run);
			}
			
			if (this.transform.position.y < 0.1F) {
				this.rigidbody.useGravity = false;
				SetState (RunnerState.Run);

				this.transform.position = new Vector3 (this.transform.position.x, normalRunHigh, this.transform.position.z);
			}
			
			// Here lIntercept holds the result of the IsGrounded call above, so y is held at or
			// above that surface.
			if (this.transform.position.y < lIntercept.point.y + GroundOffset) {
				this.transform.position = new Vector3 (this.transform.position.x, lIntercept.point.y + GroundOffset, this.transform.position.z) ;
				
			}
			
			
			
		} else if (iState == RunnerState.JumpFall) {
			iCurrWayTemp = iCurrWay;
			
				// Any of three contacts ends the fall: ground below, a brick ahead, or the
				// repeating ground flag. Each snaps y to the hit point plus GroundOffset and
				// switches to Run.
				if (IsGrounded (out lIntercept) || IsIntercept(out lIntercept) || isAtGround) {
					this.rigidbody.useGravity = false;
					
					this.transform.position = new Vector3 (this.transform.position.x, lIntercept.point.y + GroundOffset, this.transform.position.z);
					tSoundManagerCS.playSound (SoundManagerCS.CharacterSounds.Fall);
					JumpFire.SetActive (true);
					Invoke ("stopJumpFire", 0.3F);

					iFallGroudTime -= Time.fixedDeltaTime;
					// JumpFallOverHigh is set to -100 right away, so the hold below applies
					// only while it stays above -99.
					JumpFallOverHigh = this.transform.position.y;
					JumpFallOverHigh = -100;
					
					SetState (RunnerState.Run);
				
				// On the skateboard, landing plays MotorFall, and the run clip returns 1 s later.
				if(ToolData.bHuaBan){
				iUIRole.animation.CrossFade("MotorFall");
					Invoke("startRun", 1F);
				}
			}

			if (JumpFallOverHigh > -99) {
				this.transform.position = new Vector3 (this.transform.position.x, JumpFallOverHigh, this.transform.position.z);
			}

			if (this.transform.position.y < 0.1F) {
				this.rigidbody.useGravity = false;
				SetState (RunnerState.Run);

				this.transform.position = new Vector3 (this.transform.position.x, normalRunHigh, this.transform.position.z);
			}

			if (this.transform.position.y < lIntercept.point.y + GroundOffset) {
				this.transform.position = new Vector3 (this.transform.position.x, lIntercept.point.y + GroundOffset, this.transform.position.z) ;

			}
			
			
		} else if (iState == RunnerState.SwitchFall) {
			if (IsIntercept (out lIntercept)) {
				this.rigidbody.useGravity = false;
				
				this.transform.position = new Vector3 (this.transform.position.x, lIntercept.point.y + GroundOffset, this.transform.position.z);
				tSoundManagerCS.playSound (SoundManagerCS.CharacterSounds.Fall);
				JumpFire.SetActive (true);
				Invoke ("stopJumpFire", 0.3F);


				SetState (RunnerState.Run);
			}
			
			if (IsGrounded (out lIntercept)) {
				this.rigidbody.useGravity = false;
				
				this.transform.position = new Vector3 (this.transform.position.x, lIntercept.point.y + GroundOffset, this.transform.position.z);
				tSoundManagerCS.playSound (SoundManagerCS.CharacterSounds.Fall);
				JumpFire.SetActive (true);
				Invoke ("stopJumpFire", 0.3F);


				SetState (RunnerState.Run);
			}
			
			if (this.transform.position.y < 0.1F) {
				this.rigidbody.useGravity = false;
				SetState (RunnerState.Run);

				this.transform.position = new Vector3 (this.transform.position.x, normalRunHigh, this.transform.position.z);
			}
			
			if (this.transform.position.y < lIntercept.point.y + GroundOffset) {
				this.transform.position = new Vector3 (this.transform.position.x, lIntercept.point.y + GroundOffset, this.transform.position.z) ;
				
			}
		} else if (iState == RunnerState.Tread) {
			// The tread ends on its timer whether or not it has landed. It also cannot sink below
			// normalRunHigh.
			iRollTime -= Time.fixedDeltaTime;
			
			if (iRollTime <= 0) {
				
				SetState (RunnerState.Run);
				
			}
			
			
			if (this.transform.position.y < normalRunHigh) {
				this.rigidbody.useGravity = false;

				this.transform.position = new Vector3 (this.transform.position.x, normalRunHigh, this.transform.position.z);
			}
			
			// On contact, forward speed is restored and vertical speed zeroed. A jump buffered as
			// 3 fires 0.05 s later, and the method returns before the final clamp and
			// CheckAcceleration.
			if (IsIntercept (out lIntercept) || IsGrounded (out lIntercept)|| isAtGround) {
				this.rigidbody.useGravity = false;
				
				this.rigidbody.velocity = new Vector3 (CurrentSpeed, 0F, 0F);

				if(flagMoveMark == 3 ){
					flagMoveMark = 0;

					Invoke("ToJump",0.05F);

					return;
				}

			}
			
			if (this.transform.position.y < lIntercept.point.y + GroundOffset) {
				this.transform.position = new Vector3 (this.transform.position.x, lIntercept.point.y + GroundOffset, this.transform.position.z) ;
				
			}

			
		} else if (iState == RunnerState.FlyTread) {
			// FlyTread also ends on its timer. Contact snaps y to the surface and restores forward
			// speed, and normalRunHigh is the floor.
			iRollTime -= Time.fixedDeltaTime;
			
			if (iRollTime <= 0) {
				
				SetState (RunnerState.Run);
			}
			
			if (IsIntercept (out lIntercept) || IsGrounded (out lIntercept)) {
				this.rigidbody.useGravity = false;
				
				this.transform.position = new Vector3 (this.transform.position.x, lIntercept.point.y + GroundOffset, this.transform.position.z);
				
				this.rigidbody.velocity = new Vector3 (CurrentSpeed, this.rigidbody.velocity.y, 0F);
				
			}
			
			
			
			if (this.transform.position.y < normalRunHigh) {
				this.rigidbody.useGravity = false;

				this.transform.position = new Vector3 (this.transform.position.x, normalRunHigh, this.transform.position.z);
			}
			
		} else if (iState == RunnerState.Switch) {
			
			// The arrival rule is the same as FlyingSwitch. On arrival the runner goes to Run if
			// grounded, or to JumpFall with z snapped to the lane, and then any queued direction
			// is replayed.
			float lCurrWayZ = PathFactory.GetInstance ().GetWayZ (iSwitchWay);
			if (this.transform.position.y < lIntercept.point.y + GroundOffset) {
				this.transform.position = new Vector3 (this.transform.position.x, lIntercept.point.y + GroundOffset, lCurrWayZ);
			}
			
			
			if (((iSwitchWay < iCurrWay && this.transform.position.z <= lCurrWayZ) || (iSwitchWay > iCurrWay && this.transform.position.z >= lCurrWayZ))) {
				
				this.rigidbody.velocity = new Vector3 (this.rigidbody.velocity.x, this.rigidbody.velocity.y, 0);			
				
				iCurrWay = iSwitchWay;
				iCurrWayTemp = iSwitchWay;
				if (IsGrounded (out lIntercept)) {
					this.transform.position = new Vector3 (this.transform.position.x, lIntercept.point.y + GroundOffset, this.transform.position.z);
					SetState (RunnerState.Run);
				} else {
					this.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, lCurrWayZ);
					SetState (RunnerState.JumpFall);
				}
				if (iSwitchCache != 0)
					ToSwitch (iSwitchCache);
			}
		} else if (iState == RunnerState.JumpFallSwitch) {
			
			// This arrival test uses the sign of switchDirect instead of comparing lanes, and it
			// also ends when the ground flag is set. On landing z eases in over about 1 s instead
			// of 0.1 s.
			float lCurrWayZ = PathFactory.GetInstance ().GetWayZ (iSwitchWay);
			iCurrWayTemp = iSwitchWay;
			if (this.transform.position.y < lIntercept.point.y + GroundOffset) {
				this.transform.position = new Vector3 (this.transform.position.x, lIntercept.point.y + GroundOffset, lCurrWayZ);
			}



			if ((switchDirect<0&&this.transform.position.z <= lCurrWayZ) ||(switchDirect>0 && this.transform.position.z >= lCurrWayZ)|| isAtGround) {
				this.rigidbody.velocity = new Vector3 (this.rigidbody.velocity.x, 0, 0);			
				iCurrWay = iSwitchWay;
				iCurrWayTemp = iSwitchWay;

				if (IsGrounded (out lIntercept) || isAtGround) {
					this.transform.position = new Vector3 (this.transform.position.x, lIntercept.point.y + GroundOffset, 
						Mathf.SmoothDamp(this.transform.position.z, lCurrWayZ, ref mCameraDampAngleV.z, 1F));

					SetState (RunnerState.Run);

				} else {
					this.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, lCurrWayZ);
					SetState (RunnerState.JumpFall);
				}
				if (iSwitchCache != 0) {
					print("tttt");
					ToSwitch (iSwitchCache);
				}
			}
		} else if (iState == RunnerState.Death) {
			
			// Both branches set y to the hit point plus GroundOffset; with no hit this is
			// GroundOffset.
			this.rigidbody.velocity = new Vector3 (0F, 0F, 0F);
			
			if (IsGrounded (out lIntercept)) {
				
				this.transform.position = new Vector3 (this.transform.position.x, lIntercept.point.y + GroundOffset, this.transform.position.z) ;
				
			} else {
				this.transform.position = new Vector3 (this.transform.position.x, lIntercept.point.y + GroundOffset, this.transform.position.z) ;
			}
			
		} else if (iState == RunnerState.DeathMove) {
			
			// While the runner is more than 0.4 from the camera, y is pinned to 3.098422. z is set
			// for lanes 0 and 2, and lane 1 keeps its z. The runner then moves along its local
			// left at 6 units per second of frame time.
			if (Vector3.Distance(this.transform.position,iCameraContorl.transform.position)>0.4F) { 

				if (iCurrWay == 1) {
					this.transform.position = new Vector3 (this.transform.position.x, 3.098422F, this.transform.position.z);
				} else if (iCurrWay == 2) {
					this.transform.position = new Vector3 (this.transform.position.x, 3.098422F, 1.4F);
				} else if (iCurrWay == 0) {
					this.transform.position = new Vector3 (this.transform.position.x, 3.098422F, -1.605671F);
				}

				this.transform.Translate (Vector3.left * Time.deltaTime * 6, Space.Self);
			}
			
			
		} else if (iState == RunnerState.FallDeath) {

			// FallDeath drops until a ground ray hits, then snaps there and goes to Idle.
			if (this.transform.position.y < lIntercept.point.y + GroundOffset) {
				
				this.transform.position = new Vector3 (this.transform.position.x, lIntercept.point.y + GroundOffset, this.transform.position.z) ;
			}
			if (IsGrounded (out lIntercept)) {
				this.transform.position = new Vector3 (this.transform.position.x, lIntercept.point.y + GroundOffset, this.transform.position.z);
				SetState (RunnerState.Idle);
			}
			
		}
		
		CheckAcceleration ();
		
	}

	private void startRun()
	{
		// Changes only the clip; iState stays as it is.
		SetAnimation(RunnerState.Run);
	}

	public RaycastHit Collide (Vector3 afwd, float aDis)
	{
		// Starts from a default hit, so a missed ray returns a hit whose collider is null and
		// whose point is zero.
		RaycastHit lHitRay = new RaycastHit ();
		Physics.Raycast (this.transform.position, afwd, out lHitRay, aDis);
		return lHitRay;
	}
	
	public RaycastHit Collide (Vector3 aPos, Vector3 afwd, float aDis)
	{
		RaycastHit lHitRay = new RaycastHit ();
		Physics.Raycast (this.transform.position + aPos, afwd, out lHitRay, aDis);
		return lHitRay;
	}



	public bool IsGrounded (out RaycastHit aHit, bool aIsLengthening = false)
	{
		// The hit is always filled before any early return, so callers can use its point even when
		// isAtGround or Roll alone gave true.
		if (aIsLengthening) {
			aHit = Grounded (GroundCheckLengtheningDis);
		} else {
			aHit = Grounded (GroundCheckDis);
		}

		if (isAtGround) {
			return true;
		}

		// Roll always counts as grounded, so the Roll branch of CheckPhysics never starts a fall
		// on its own.
		if (iState == RunnerState.Roll) {
			return true;
		}

		if(aHit.collider != null)
		{
			if (aHit.collider.tag.Equals("Ground") || aHit.collider.tag.Equals("Brick"))
			{
				return true;
			}
		}

		return false;
	}
	
	private RaycastHit Grounded (float aDis)
	{
		// The ray points down in the runner's local space and is GroundOffset + aDis long: 0.25 +
		// 0.9 gives 1.15.
		Vector3 lfwd = transform.TransformDirection(Vector3.down);
		
		return Collide(lfwd, GroundOffset+aDis);
	}

	public bool IsIntercept (out RaycastHit aHit)
	{
		// Only objects tagged Brick count as an obstacle ahead; anything else in front is ignored.
		aHit = Intercept ();

		if (aHit.collider != null) {
			if(aHit.collider.tag == "Brick")
			{
				return true;
			}
		}
		return false;
	}
	
	private RaycastHit Intercept ()
	{
		// Two forward rays run along local right, from just inside the top and bottom of Range's
		// height, each half Range.x + 0.1 long. For Range (1, 2) they start 0.9 above and below
		// centre and reach 0.6.
		Vector3 lfwd = transform.TransformDirection(Vector3.right);
		
		RaycastHit lUpperHit = Collide(new Vector3(0, Range.y / 2F - 0.1F, 0), lfwd, Range.x / 2F + 0.1F);

		RaycastHit lLowerHit = Collide(new Vector3(0, -(Range.y / 2F - 0.1F), 0), lfwd, Range.x / 2F + 0.1F);

		// The lower hit is preferred; the upper one is returned only when the lower ray misses.
		if(lUpperHit.collider == lLowerHit.collider && lUpperHit.collider!=null)
		{
			return lLowerHit;
		}

		if (lLowerHit.collider != null) {
			return lLowerHit;
		}
	
		return lUpperHit;
	}

	/// <summary>
	/// 计算加速度
	/// </summary>
	public void CheckAcceleration ()
	{
		// Subtracts the x travelled since the last call from the distance left. When that reaches
		// zero, speed rises by BaseAcceleration and the distance resets to BaseAD. The first call
		// after start moves iCurrAD below zero, so speed jumps from 0 to at least BaseSpeed
		// through the clamping setter. Once at BaseSpeedMax no more checks run.
		if (iCurrAD >= 0 && this.NormalSpeed < BaseSpeedMax) {
			iCurrAD -= this.transform.position.x - iOP;
			iOP = this.transform.position.x; 
			
			if (iCurrAD <= 0) {
				
				this.NormalSpeed += BaseAcceleration;
				iCurrAD = BaseAD;
				if (this.NormalSpeed > BaseSpeedMax) {
					this.NormalSpeed = BaseSpeedMax;
				}
			} 
		}
	}

	public void OnTriggerEnter (Collider other)
	{
		if (other.tag == ConstData.GAME_TAG_GROUND)
		{
			
		} else if (other.tag == ConstData.GAME_TAG_BRICK)
		{
			// Works out the closest contact points with a brick in world and local space; nothing
			// else is done with them here.
			Vector3 lPoint = other.ClosestPointOnBounds(this.transform.position);
			Vector3 lContactPoint = this.collider.ClosestPointOnBounds(lPoint);
			
			
			Vector3 lLocalBrick = transform.InverseTransformPoint(other.transform.position);
			Vector3 lLocalContact = transform.InverseTransformPoint(lContactPoint);
		}
	}



	public bool RunnerToHome ()
	{
		// Ends a run and goes back to the menu. It stops input and camera follow, clears cached
		// path objects, hides every power-up object and switches the camera effects off. It always
		// returns false.
		bStart = false;
		CancelInvoke ("dieRound");
		iUIRole.animation.Stop ();
		ToIdle ();
		PathFactory.GetInstance().ClearCacheObjectOld();
		if(HuaBanObj.activeSelf){
			HuaBanObj.SetActive(false);
		}
		LTanTiaoXieObj.SetActive(false);
		RTanTiaoXieObj.SetActive(false);
		XiChenQiObj.SetActive(false);
		FeiJiObj.SetActive(false);
		getToolFire.SetActive(false);
		iCameraContorl.mIsFollow = false;

		mIsUpdate = false;
		manCamera.SendMessage ("noise0");
		iLiangQiang = 0;
		manCamera.gameObject.GetComponent<BlurEffect> ().enabled = false;
		return false;
	}

	public void RunnerToHomeRestart ()
	{
		// StartFive sets the same ToolData.iFive field to 5.
		ToolData.iFive = 1;
	}

	private void stopcaBianFire ()
	{
		caBianFireLeft.SetActive (false);
		caBianFireRight.SetActive (false);
	}




	/// <summary>
	/// Set on every SetState call and read by SetAnimation for clip variants.
	/// </summary>
	int randMove;
	/// <summary>
	/// 两次躲闪
	/// </summary>
	public bool liangQiang ()
	{

		// Cancels a lane change in progress by making the target the current lane. It shows the
		// side effect for iDirect and counts the call in iLiangQiang. It then returns to Run in
		// the current lane's z and always returns false.
		print ("iState " + iState + " iSwitchWay " + iSwitchWay + " iCurrWay " + iCurrWay);

		iSwitchWay = iCurrWay;


		if (iState == RunnerState.Death || iState == RunnerState.DeathMove || iState == RunnerState.Idle) {
			return false;
		}

		if (iDirect == 1) {
			caBianFireLeft.SetActive (true);
		} else {
			caBianFireRight.SetActive (true);
		}
		Invoke ("stopcaBianFire", 0.3F);
		iLiangQiang++;
		if (iLiangQiang == 1) {

			// The first count schedules disNoise, which zeroes the count 5 s later. A second call
			// within those 5 s cancels that reset. ToRun, die, Recover and RunnerToHome also zero
			// the count.
			Invoke ("disNoise", 5F);

		} else if (iLiangQiang == 2) {

			CancelInvoke ("disNoise");
		}

		iCameraContorl.Shake (0.3F, ConstData.GAME_UI_SHAKEBASE * 1);
		SetAnimation (RunnerState.liangqiang);
		SetState (RunnerState.Run);
		
		this.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, PathFactory.GetInstance ().GetWayZ (iCurrWay));

		ToolData.iZuoYouMove = iCurrWayTemp;

		return false;
	}

	/// <summary>
	/// 躲一次
	/// </summary>
	public bool liangQiang2 ()
	{
		// Like liangQiang, but the target lane and state stay as they are. Its caller ToSwitch has
		// already turned a side effect on, which this schedules to hide.
		print ("iState " + iState + " iSwitchWay " + iSwitchWay + " iCurrWay " + iCurrWay);
		if (iState == RunnerState.Death || iState == RunnerState.DeathMove || iState == RunnerState.Idle) {
			return false;
		}

		Invoke ("stopcaBianFire", 0.3F);
		iLiangQiang++;
		if (iLiangQiang == 1) {
			
			Invoke ("disNoise", 5F);
			
		} else if (iLiangQiang == 2) {
			
			CancelInvoke ("disNoise");
		}
		
		iCameraContorl.Shake (0.3F, ConstData.GAME_UI_SHAKEBASE * 1);
		SetAnimation (RunnerState.liangqiang);

		this.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, PathFactory.GetInstance ().GetWayZ (iCurrWay));
		
		return false;
	}

	private void disNoise ()
	{
		print ("disNoise");
		// Zeroing the count here is what lets a later first call schedule a new reset.
		iLiangQiang = 0;
		manCamera.SendMessage ("noise0");
		manCamera.gameObject.GetComponent<BlurEffect> ().enabled = false;
	}

	public void PauseGame ()
	{
		// The round is added to the totals only for this mission check. Unlike die, GameStatistics
		// itself is left unchanged.
		MissionId = CommonSingeData.GetMyMissionManager ().RefreshMission (CommonSingeData.GameStatistics + RoundStatistics, RoundStatistics);
		for (int s=0; s<MissionId.Length; s++) {
					print ("aa " + MissionId [s]);
		}
	}

	public bool die (bool ifMove)
	{
		
		// Buffered input is dropped even when the call is ignored because the runner is already
		// dead or idle.
		flagMoveMark = 0;
		if (iState == RunnerState.Death || iState == RunnerState.DeathMove || iState == RunnerState.Idle) {
			return false;
		}
		
		// Without the skateboard, the runner dies. Power-up objects are hidden and the state
		// becomes Death, or DeathMove with the game-over view 1.7 s later. The repeating checks
		// stop. With the skateboard, the hit only costs the skateboard and the run continues.
		if(!ToolData.bHuaBan){
			print("die");

		if(HuaBanObj.activeSelf){
			HuaBanObj.SetActive(false);
		}
		LTanTiaoXieObj.SetActive(false);
		RTanTiaoXieObj.SetActive(false);
		XiChenQiObj.SetActive(false);
		FeiJiObj.SetActive(false);
		getToolFire.SetActive(false);

			if (!ifMove) {
				SetState (RunnerState.Death);
			} else {
				SetState (RunnerState.DeathMove);
				Invoke("ShowgameOverView",1.7F);
			}
		
		CancelInvoke("FlashGoldScore");
		CancelInvoke("FlashCheckGround");

		bStart=false;
		manCamera.SendMessage ("noise0");
		iLiangQiang = 0;
		manCamera.gameObject.GetComponent<BlurEffect> ().enabled = false;
		
		// Round statistics are added to the totals, and missions are refreshed once per death.
		CommonSingeData.GameStatistics += RoundStatistics;
		MissionId = CommonSingeData.GetMyMissionManager ().RefreshMission (CommonSingeData.GameStatistics, RoundStatistics);
		
		tSoundManagerCS.playSound(SoundManagerCS.CharacterSounds.CrashDie);

		}else{
			print ("new die");
			ToolData.bHuaBan = false;
			ToolData.iHuaBanTime = 0;
			ToolData.bDouble = false;
			ToolData.iDoubleTime = 0; 

			// Resets nowDoubleNum from the first mission id, in steps of three: MissionId[0] = 7
			// gives floor(7 / 3) + 1 = 3.
			Statistics.nowDoubleNum = (int)(System.Math.Floor (MissionId[0] / 3d) + 1);
			ToolData.iShangMove = -1;
			PathFactory.GetInstance().ClearCacheObject(this.transform.position);
			if(HuaBanObj.activeSelf){
				HuaBanObj.SetActive(false);
			}
			LTanTiaoXieObj.SetActive(false);
			RTanTiaoXieObj.SetActive(false);
			XiChenQiObj.SetActive(false);
			FeiJiObj.SetActive(false);
			getToolFire.SetActive(false);
			// Turning the smoke off and on restarts it from the beginning.
			recoverSmokeFire.SetActive(false);
			recoverSmokeFire.SetActive(true);

			// Run is set before the colliders come back and before the lane is restored, so
			// ToSwitch below starts a normal Switch.
			SetState(RunnerState.Run);

			tFrontCollider.collider.enabled = true;
			tSidesCollider.collider.enabled = true;

			// If a lane change was under way, one step toward the target is started again; current
			// lane 1 with target 0 calls ToSwitch(-1).
			if (iSwitchWay < iCurrWay) {
				ToSwitch(-1);
			} else if(iSwitchWay > iCurrWay){
				ToSwitch(1);
			}
		}
		return false;
	}

	private void ShowgameOverView ()
	{
		// Raises the static flag on PlayerFrontCollider before going Idle, which stops input and
		// motion.
		PlayerFrontCollider.flag = 1;
		SetState(RunnerState.Idle);
	}

	private void OnApplicationQuit ()
	{
		print ("OnApplicationExitOnApplicationExitOnApplicationExit");
		// Saves the game data whenever the application quits.
		CommonData.Save (true, false, null);
		
	}

	private void OnApplicationPause ()
	{
		print ("OnApplicationPauseOnApplicationPauseOnApplicationPauseOnApplicationPause");
		// Also saves whenever the application is paused.
		CommonData.Save (true, false, null);
	}

	public bool HuaBan ()
	{
		print("HuaBan");
		// Starts the skateboard timer from its level table and sets Run so the Motor clips take
		// over. Item[0] counts skateboards. Item indices follow the order HuaBan 0, FeiXingQi 1,
		// TanTiaoXie 2, XiChenQi 3, Double 4, StartFeiXingQi 5, StartFive 6.
		ToolData.bHuaBan = true;
		ToolData.iHuaBanTime = ToolData.BaseHuaBanTime [ToolData.BaseHuaBanLevel];
		SetState(RunnerState.Run);
		HuaBanObj.SetActive (true);

		RoundStatistics.Item [0]++;

		tSoundManagerCS.playSound (SoundManagerCS.CharacterSounds.UseToll);

		return false;
	}

	public bool FeiXingQi ()
	{
		print("FeiXingQi");
		// The timer is reset before SetState(Fly), and bFeiXing is set after it, so FixedUpdate
		// starts counting down from the next step.
		ToolData.iFeiXingTime = ToolData.BaseFeiXingTime [ToolData.BaseFeiXingLevel];
		SetState(RunnerState.Fly);
		ToolData.bFeiXing = true;
		FeiJiObj.SetActive(true);

		getToolFire.SetActive (true);
		Invoke ("stopToolFire", 1);
		RoundStatistics.Item [1] ++;
		tSoundManagerCS.playSound (SoundManagerCS.CharacterSounds.UseToll);

		// Stopping before playing restarts the plane sound from the start when it was already
		// playing.
		FeiJiObj.audio.Stop ();
		FeiJiObj.audio.Play ();
		return false;
	}

	public bool StartFeiXingQi ()
	{
		print("FeiXingQi");
		// The start-of-run flight uses one fixed duration with no level table. While it lasts,
		// Flying moves at BaseStartFeiXingSpeed.
		ToolData.iStartFeiXingTime = ToolData.BaseStartFeiXingTime;
		SetState(RunnerState.Fly);
		ToolData.bStartFeiXing = true;
		FeiJiObj.SetActive(true);

		getToolFire.SetActive (true);
		Invoke ("stopToolFire", 1);
		RoundStatistics.Item [5] ++;
		tSoundManagerCS.playSound (SoundManagerCS.CharacterSounds.UseToll);

		FeiJiObj.audio.Stop ();
		FeiJiObj.audio.Play ();
		return false;
	}

	private void stopToolFire ()
	{
		getToolFire.SetActive (false);
	}

	public bool TanTiaoXie ()
	{
		print("TanTiaoXie");
		// Turns on the collider that FixedUpdate keeps below the runner, shows both shoe objects,
		// and sets Run so the lun* clips play.
		tXiChenJumpCollider.gameObject.SetActive(true);
		ToolData.iTanTiaoXieTime = ToolData.BaseTanTiaoXieTime [ToolData.BaseJumpDoubleLevel];
		ToolData.bTanTiaoXie = true;
		LTanTiaoXieObj.SetActive(true);
		RTanTiaoXieObj.SetActive(true);

		getToolFire.SetActive (true);
		Invoke ("stopToolFire", 1);
		RoundStatistics.Item [2] ++;
		tSoundManagerCS.playSound (SoundManagerCS.CharacterSounds.UseToll);
		SetState(RunnerState.Run);
		return false;
	}

	public bool XiChenQi ()
	{
		print("XiChenQi");
		// FixedUpdate keeps both colliders placed around the runner every step while bXiChenQi is
		// set.
		ToolData.iXiChenQiTime = ToolData.BaseXiChenQiTime [ToolData.BaseXiChenQiLevel];
		tXiChenQiCollider.gameObject.SetActive (true); 
		tXiChenInCollider.gameObject.SetActive (true); 
		ToolData.bXiChenQi = true;
		XiChenQiObj.SetActive(true);
		Invoke ("startXiaojiRound",1F);
		getToolFire.SetActive (true);
		Invoke ("stopToolFire", 1);

		RoundStatistics.Item [3] ++;
		tSoundManagerCS.playSound (SoundManagerCS.CharacterSounds.UseToll);
		return false;
	}

	private void startXiaojiRound ()
	{
	}

	public bool Double ()
	{
		print("Double");
		// Every pick-up restarts the timer, but the multiplier and the item count change only when
		// no doubler is active. nowDoubleNum 3 becomes 6, and a second pick-up keeps 6 with a
		// fresh timer.
		ToolData.iDoubleTime = ToolData.BaseDoubleTime [ToolData.BaseDoubleLevel];
		if (!ToolData.bDouble) {
			ToolData.bDouble = true;
			Statistics.nowDoubleNum *= 2;
			RoundStatistics.Item [4]++;
		}

		getToolFire.SetActive (true);
		Invoke ("stopToolFire", 1);

		tSoundManagerCS.playSound (SoundManagerCS.CharacterSounds.UseToll);
		return false;
	}

	public bool StartFive()
	{
		print("StartFive");
		// Adds 5 to nowDoubleNum on every call: 1 becomes 6.
		ToolData.iFive = 5;
		Statistics.nowDoubleNum += 5;
		
		getToolFire.SetActive (true);
		Invoke ("stopToolFire", 1);

		RoundStatistics.Item [6]++;

		tSoundManagerCS.playSound (SoundManagerCS.CharacterSounds.UseToll);
		return false;
	}

	public bool Recover ()
	{
		// Resumes a run after death. Input, power-ups, lane, the repeating score and ground
		// checks, camera follow and colliders all return, and the runner is placed at y 1 in its
		// current lane.
		print("Recover");
		CancelInvoke ("dieRound");
		iUIRole.animation.Stop ();

		bStart = true;
		ToolData.bTanTiaoXie = false;
		ToolData.bHuaBan = false;
		ToolData.iTanTiaoXieTime = 0;
		ToolData.iHuaBanTime = 0;
		ToolData.bFeiXing = false;
		ToolData.iFeiXingTime = 0;
		// A doubler still running at the crash gives its doubling back, as when it runs out.
		if (ToolData.bDouble) {
			Statistics.nowDoubleNum /= 2;
		}
		ToolData.bDouble = false;
		ToolData.iDoubleTime = 0;
		ToolData.bXiChenQi = false;
		ToolData.iXiChenQiTime = 0; 
		ToolData.iShangMove = -1;
		PathFactory.GetInstance().ClearCacheObject(this.transform.position);
		if (HuaBanObj.activeSelf) {
			HuaBanObj.SetActive (false);
		}
		LTanTiaoXieObj.SetActive (false);
		RTanTiaoXieObj.SetActive (false);
		XiChenQiObj.SetActive (false);
		FeiJiObj.SetActive (false);

		// Run is set before ToSwitch below, so a lane change that was cut off resumes as a normal
		// Switch.
		SetState (RunnerState.Run);
		iLiangQiang = 0;
		manCamera.gameObject.GetComponent<BlurEffect> ().enabled = false;
		manCamera.SendMessage ("noise0");

		print ("iCurrWay " + iCurrWay + " iZuoYouMove " + ToolData.iZuoYouMove );

		if (iSwitchWay < iCurrWay) {
			ToSwitch(-1);
		} else if(iSwitchWay > iCurrWay){
			ToSwitch(1);
		}

		// These were cancelled in die, so the score and ground checks need starting again here.
		InvokeRepeating ("FlashGoldScore", 0.1F, 0.1F);
		InvokeRepeating ("FlashCheckGround", 0.1F, 0.001F);

		recoverSmokeFire.SetActive(false);
		recoverSmokeFire.SetActive(true);
		// Effect chain: the smoke shows for 0.6 s, then the recover effect shows with its sound
		// and stopRecoverFire hides it after 1 s.
		Invoke ("stopRecoverSmokeFire", 0.6F);
		this.transform.position = new Vector3 (this.transform.position.x, 1, PathFactory.GetInstance ().GetWayZ (iCurrWay));
		iCameraContorl.mIsFollow = true;

		tFrontCollider.collider.enabled = true;
		tSidesCollider.collider.enabled = true;
		tSoundManagerCS.playSound (SoundManagerCS.CharacterSounds.Smoke);
		return false;
	}

	private void stopRecoverSmokeFire ()
	{
		recoverSmokeFire.SetActive(false);
		recoverFire.SetActive(true);
		Invoke ("stopRecoverFire",1);
		tSoundManagerCS.playSound (SoundManagerCS.CharacterSounds.Recover);
	}

	private void stopRecoverFire ()
	{
		recoverFire.SetActive(false);
	}

	private void startRoleFire ()
	{
		// Turning the object off and on restarts its effect.
		roleFire.SetActive (false);
		roleFire.SetActive (true);
	}

	private void startMotorFire ()
	{
	}




}
