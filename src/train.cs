using UnityEngine;

/// <summary>
/// On the Collect part of a moving brick: once the runner's front collider enters it, the brick
/// moves along -x toward the runner until PlayerFrontCollider sets Key_move back to 0 on a crash.
/// </summary>
public class train : MonoBehaviour
{
	public int Key_move;
	public float speed = 10f;
	private Vector3 oldPo;

	private void Awake ()
	{
		oldPo = transform.parent.localPosition;
	}

	/// <summary>
	/// A brick reused from the pool starts still, back at its first local position.
	/// </summary>
	private void OnEnable ()
	{
		Key_move = 0;
		transform.parent.localPosition = oldPo;
	}

	private void Update ()
	{
		if (Key_move == 1) {
			transform.parent.position += new Vector3 (-speed * Time.deltaTime, 0f, 0f);
		}
	}

	private void OnCollisionEnter (Collision collision)
	{
		if (collision.gameObject.name == "PlayerFrontCollider") {
			Key_move = 1;
		}
	}
}
