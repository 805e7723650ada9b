/*
 * Pooled object that, once given a target, moves each physics step to the target's position plus a
 * fixed offset; with no target it stays where it is.
 */
using UnityEngine;

public abstract class AbsLinkObject : AbsPoolObject
{
	private Transform Target;
	private Vector3 RelativePos = Vector3.one;

	private void Start ()
	{
	}

	private void FixedUpdate ()
	{
		LinkTarget ();
	}

	private void Update ()
	{
	}

	public void SetTarget (Transform aTarget, Vector3 aRelativePosition)
	{
		Target = aTarget;
		RelativePos = aRelativePosition;
	}

	private void LinkTarget ()
	{
		if (Target != null) {
			transform.position = Target.position + RelativePos;
		}
	}
}
