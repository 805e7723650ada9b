/// <summary>
/// Reacts to hits on the runner's side collider. It ignores tunnel markers, parents with names of
/// 13 characters or fewer, Collect objects, and Brick7, Item and Ground parents. Any other hit
/// turns off both this collider and the front collider, calls the runner's liangQiang, and turns
/// both back on after 0.2 seconds. CancelInvoke before Invoke keeps repeated hits to a single
/// pending re-enable. The front collider turns this collider off on a death and calls
/// activateCollider 20 seconds later.
/// </summary>
public class PlayerSidesColliderSc : UnityEngine.MonoBehaviour {
	Runner hRunnerScriptCS;
	
	PlayerFrontCollider hPlayerFrontColliderScriptCS;
	// Use this for initialization
	void Start ()
	{
		hRunnerScriptCS = (Runner)UnityEngine.GameObject.Find ("Runner").GetComponent (typeof(Runner));
		
		hPlayerFrontColliderScriptCS = (PlayerFrontCollider)UnityEngine.GameObject.Find ("PlayerFrontCollider").GetComponent (typeof(PlayerFrontCollider));
	}	
	
	void OnCollisionEnter (UnityEngine.Collision collision)
	{		
		if (collision.transform.parent != null) {
			if (collision.gameObject.name == "TunnelFront") {
				return;
			} else if (collision.gameObject.name == "TunnelBack") {
				return;
			} else if (collision.transform.parent.gameObject.name.Length <= 13) {
				return;
			}
			if (collision.gameObject.name != "Collect" && collision.transform.parent.gameObject.name.Substring (0, 13) != "Brick7(Clone)" && collision.transform.parent.gameObject.name.Substring (0, 4) != "Item" && collision.transform.parent.gameObject.name.Substring (0, 6) != "Ground") {
				hPlayerFrontColliderScriptCS.deactivateCollider ();
				deactivateCollider ();
				UnityEngine.MonoBehaviour.print ("liangqiang2");
				hRunnerScriptCS.liangQiang ();
				CancelInvoke ("activateFrontCollider");
				Invoke ("activateFrontCollider", 0.2f);
			}
		}
	}
	
	void activateFrontCollider ()
	{
		hPlayerFrontColliderScriptCS.activateCollider ();
		activateCollider ();
	}

	public bool isColliderActive ()
	{
		return collider.enabled;
	}

	public void activateCollider ()
	{
		collider.enabled = true;
	}

	public void deactivateCollider ()
	{
		collider.enabled = false;
	}
}
