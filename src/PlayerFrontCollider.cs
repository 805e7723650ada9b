/*
 * Reacts to hits on the runner's front collider, sorting them by the hit object's name and its
 * parent's name. Tunnel markers set ToolData.iShangMove. Pickups named Item0 to Item5 are
 * despawned through PathFactory and give the Runner a power-up, and a pickup effect shows for one
 * second. Other obstacles whose parent name is longer than 13 characters kill the runner: moving
 * bricks call die(true), and other obstacles that are not exempt call die(false). A death turns
 * off both this collider and the side collider for 20 seconds.
 */
using UnityEngine;

public class PlayerFrontCollider : MonoBehaviour
{

	public static float TranslateSpeed = 1;
	Runner hRunnerScriptCS;
	
	GameObject MoveObj;
	/// <summary>
	/// The pickup flags are static, set to 1 here and never reset by this class.
	/// </summary>
	public static int gold;
	public static int flag;
	public static int flagTtx;
	public static int flagHb;
	public static int flagXcq;
	public static int flagBs;
	public static int flagFxq;
	
	PlayerSidesColliderSc hPlayerSidesColliderScriptCS;
	Transform daojutexiao;//sleep 1s close
	// Use this for initialization
	void Start ()
	{
		// Start needs scene objects named "Runner" and "PlayerSidesCollider"; the effect is the
		// Runner's child "effect_021".
		daojutexiao = CommonFunction.FindChild (GameObject.Find ("Runner").transform, "effect_021");
		hRunnerScriptCS = (Runner)GameObject.Find ("Runner").GetComponent (typeof(Runner));
		
		hPlayerSidesColliderScriptCS = (PlayerSidesColliderSc)GameObject.Find ("PlayerSidesCollider").GetComponent (typeof(PlayerSidesColliderSc));
	}
	
	
	void OnCollisionEnter (Collision collision)
	{		
		// Hits without a parent are ignored; all item and obstacle checks below use the parent's
		// name.
		if (collision.transform.parent != null) {
			if (collision.gameObject.name == "TunnelFront") {
				ToolData.iShangMove = 1;
			} else if (collision.gameObject.name == "TunnelBack") {
				ToolData.iShangMove = 0;
			} else if (collision.transform.parent.gameObject.name.Substring (0, 5) == "Item0") {
				PathFactory.GetInstance ().DespawnPoolObject (collision.transform.parent.gameObject);
				hRunnerScriptCS.HuaBan ();
				flagHb = 1;
				daojutexiao.gameObject.SetActive (true);
				Invoke ("tedxiaofla", 1f);
			} else if (collision.transform.parent.gameObject.name.Substring (0, 5) == "Item1") {
				PathFactory.GetInstance ().DespawnPoolObject (collision.transform.parent.gameObject);
				hRunnerScriptCS.HuaBan ();
				flagHb = 1;
				daojutexiao.gameObject.SetActive (true);
				Invoke ("tedxiaofla", 1f);
			} else if (collision.transform.parent.gameObject.name.Substring (0, 5) == "Item2") {
				PathFactory.GetInstance ().DespawnPoolObject (collision.transform.parent.gameObject);
				hRunnerScriptCS.TanTiaoXie ();
				flagTtx = 1;
				daojutexiao.gameObject.SetActive (true);
				Invoke ("tedxiaofla", 1f);
			} else if (collision.transform.parent.gameObject.name.Substring (0, 5) == "Item3") {
				PathFactory.GetInstance ().DespawnPoolObject (collision.transform.parent.gameObject);
				hRunnerScriptCS.XiChenQi ();
				flagXcq = 1;
				daojutexiao.gameObject.SetActive (true);
				Invoke ("tedxiaofla", 1f);
			} else if (collision.transform.parent.gameObject.name.Substring (0, 5) == "Item4") {
				PathFactory.GetInstance ().DespawnPoolObject (collision.transform.parent.gameObject);
				hRunnerScriptCS.Double ();
				flagBs = 1;
				daojutexiao.gameObject.SetActive (true);
				Invoke ("tedxiaofla", 1f);
			} else if (collision.transform.parent.gameObject.name.Substring (0, 5) == "Item5") {
				PathFactory.GetInstance ().DespawnPoolObject (collision.transform.parent.gameObject);
				// Item5 sets no pickup flag; it only marks ToolData.bTreasureBox.
				ToolData.bTreasureBox = true;
				daojutexiao.gameObject.SetActive (true);
				Invoke ("tedxiaofla", 1f);
			} else if (collision.transform.parent.gameObject.name.Length <= 13) {
				return;
			} else {
			
			
				if (ifInMove (collision) && collision.gameObject.name != "Collect") {
					// Key_move on the sibling "Collect" train is set to 0, which halts the moving
					// brick as the runner dies.
					collision.transform.parent.Find ("Collect").GetComponent<train> ().Key_move = 0;
					hPlayerSidesColliderScriptCS.deactivateCollider ();
					// Cancelling first keeps only one pending re-enable per collider, so repeated
					// hits can't bring the colliders back early.
					CancelInvoke ("activateSideCollider");
					CancelInvoke ("activateCollider");
					Invoke ("activateSideCollider", 20.0f);
					deactivateCollider ();
					Invoke ("activateCollider", 20.0f);
					hRunnerScriptCS.die (true);
				} else if (collision.transform.parent.gameObject.name.Substring (0, 13) != "Brick1(Clone)" && collision.gameObject.name != "Collect" && collision.transform.parent.gameObject.name.Substring (0, 13) != "Brick7(Clone)" && collision.transform.parent.gameObject.name.Substring (0, 4) != "Item" && collision.transform.parent.gameObject.name.Substring (0, 6) != "Ground"  && !ifInMove (collision)) {
					if (!ToolData.bHuaBan) {
						flag = 1;
					}
					hPlayerSidesColliderScriptCS.deactivateCollider ();
					CancelInvoke ("activateSideCollider");
					CancelInvoke ("activateCollider");
					Invoke ("activateSideCollider", 20.0f);
					deactivateCollider ();
					Invoke ("activateCollider", 20.0f);
					hRunnerScriptCS.die (false);
				}
			}
		}
	}

	/// <summary>
	/// Matches the first 14 characters: "Brick12(Clone)3" gives "Brick12(Clone)" and returns true,
	/// while "Brick1(Clone)x" matches none.
	/// </summary>
	bool ifInMove (Collision collision)
	{
		if (collision.transform.parent.gameObject.name.Substring (0, 14) == "Brick11(Clone)" || collision.transform.parent.gameObject.name.Substring (0, 14) == "Brick12(Clone)" || collision.transform.parent.gameObject.name.Substring (0, 14) == "Brick15(Clone)" || collision.transform.parent.gameObject.name.Substring (0, 14) == "Brick16(Clone)" || collision.transform.parent.gameObject.name.Substring (0, 14) == "Brick17(Clone)") {
			return true;
		}
		return false;
	}
	
	void activateSideCollider ()
	{
		hPlayerSidesColliderScriptCS.activateCollider ();
	}

	public	bool isColliderActive ()
	{
		return collider.enabled;
	}

	public	void activateCollider ()
	{
		collider.enabled = true;
	}

	public	void deactivateCollider ()
	{
		collider.enabled = false;
	}

	/// <summary>
	/// Called one second after a pickup to hide the effect again.
	/// </summary>
	void tedxiaofla ()
	{
		daojutexiao.gameObject.SetActive (false);
	}
}
