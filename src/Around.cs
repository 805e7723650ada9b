/*
 * Drives a collectible coin: while idle it spins its parent, and on touching the runner or the
 * magnet it adds money, shows an effect and later returns to its saved pose. Key_move 0 means
 * spinning and 1 means flying toward the object named xiaojiObj. Timed Invoke calls end each
 * phase, and stopGoldDes hands the coin's grandparent back to the pool when it has no parent.
 */
using UnityEngine;

public class Around : MonoBehaviour
{
	public int Key_move;
	public GameObject runObj;
	public Vector3 oldPo;
	public Vector3 oldEmu;
	public GameObject CoinTeXiao;
	public GameObject CoinRender;
	private int AngleD;
	public int[] AngleY = new int[8];

	private void Start ()
	{
		Key_move = 0;
		runObj = GameObject.Find ("xiaojiObj");
		// The parent's yaw is set to one of eight fixed angles, plus or minus 20 to 80 in steps of
		// 20; for example index 5 gives -40.
		AngleD = Random.Range (0, 8);
		AngleY[0] = 20;
		AngleY[1] = 40;
		AngleY[2] = 60;
		AngleY[3] = 80;
		AngleY[4] = -20;
		AngleY[5] = -40;
		AngleY[6] = -60;
		AngleY[7] = -80;
		transform.parent.eulerAngles = new Vector3 (0f, AngleY[AngleD], 0f);
		oldPo = transform.parent.parent.localPosition;
		oldEmu = transform.parent.parent.localEulerAngles;
	}

	private void OnEnable ()
	{
		CoinTeXiao.SetActive (false);
		// Each enable saves the grandparent's local pose for the later reset and rerolls the angle
		// after 2.11 seconds.
		Invoke ("changeAngle", 2.11f);
		oldPo = transform.parent.parent.localPosition;
		oldEmu = transform.parent.parent.localEulerAngles;
	}

	private void changeAngle ()
	{
		AngleD = Random.Range (0, 8);
		AngleY[0] = 20;
		AngleY[1] = 40;
		AngleY[2] = 60;
		AngleY[3] = 80;
		AngleY[4] = -20;
		AngleY[5] = -40;
		AngleY[6] = -60;
		AngleY[7] = -80;
		transform.parent.eulerAngles = new Vector3 (0f, AngleY[AngleD], 0f);
	}

	private void Update ()
	{
		if (Key_move == 0) {
			transform.parent.Rotate (Vector3.up * 205f * Time.deltaTime, Space.World);
		} else if (Key_move == 1) {
			// In state 1 the grandparent turns to face the runner every frame and moves 20 units
			// per second toward it.
			transform.parent.parent.LookAt (runObj.transform.position);
			transform.parent.parent.Translate (Vector3.forward * Time.deltaTime * 20f);
		}
	}

	private void OnCollisionEnter (Collision collision)
	{
		if (collision.gameObject.name == "XiChenQi") {
			// Money gained is 1 × BaseGoldDouble per coin.
			PlayerFrontCollider.gold++;
			CommonSingeData.SetMoney (CommonSingeData.Money () + 1 * ToolData.BaseGoldDouble);
			transform.parent.parent.LookAt (runObj.transform.position);
			Key_move = 1;
			// The flight ends after 0.8 seconds and the pose is restored at 4.1 seconds.
			Invoke ("stopGold", 0.8f);
			Invoke ("stopGoldDes", 4.1f);
		} else if (Key_move == 0 && (collision.gameObject.name == "PlayerFrontCollider" || collision.gameObject.name == "Runner" || collision.gameObject.name == "XiChenJump")) {
			// A coin the magnet already counted (Key_move 1) is not counted again when it reaches
			// the runner.
			Key_move = 0;
			CoinTeXiao.SetActive (true);
			CoinRender.SetActive (false);
			PlayerFrontCollider.gold++;
			CommonSingeData.SetMoney (CommonSingeData.Money () + 1 * ToolData.BaseGoldDouble);
			Invoke ("stopGoldDes", 2.1f);
			if (transform.parent.parent.audio != null) {
				transform.parent.parent.audio.Play ();
			}
		} else if (collision.gameObject.name == "XiChenIn") {
			Key_move = 0;
			CoinTeXiao.SetActive (true);
			CoinRender.SetActive (false);
			Invoke ("stopGoldDes", 2.1f);
		}
	}

	private void stopGold ()
	{
		Key_move = 0;
		CoinTeXiao.SetActive (true);
		CoinRender.SetActive (false);
	}

	private void stopGoldDes ()
	{
		Key_move = 0;
		transform.parent.parent.localPosition = oldPo;
		transform.parent.parent.localEulerAngles = oldEmu;
		CoinTeXiao.SetActive (false);
		CoinRender.SetActive (true);
		// Only a grandparent with no parent of its own goes back to the pool.
		if (transform.parent.parent.parent == null) {
			PathFactory.GetInstance ().DespawnPoolObject (transform.parent.parent.gameObject);
		}
	}
}
