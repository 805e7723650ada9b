/*
 * Brick that can move: Move sets its rigidbody velocity to Direct times Speed, and IsMove reports
 * any nonzero velocity.
 */
using UnityEngine;

public class BrickMoblieObject : BrickObject
{
	public Vector3 Direct;
	private float iSpeed;
	private float iDis;

	public float Speed {
		get { return iSpeed; }
		set { iSpeed = value; }
	}

	public float StartDistance {
		get { return iDis; }
		set { iDis = value; }
	}

	private void Start ()
	{
	}

	private void Update ()
	{
	}

	public bool CheckDistance (GameObject aGO)
	{
		// The result depends on StartDistance alone: true when it is zero or less.
		if (StartDistance <= 0f) {
			return true;
		}
		return false;
	}

	public void Move ()
	{
		rigidbody.velocity = Direct * Speed;
	}

	public bool IsMove ()
	{
		if (rigidbody.velocity != Vector3.zero) {
			return true;
		}
		return false;
	}
}
