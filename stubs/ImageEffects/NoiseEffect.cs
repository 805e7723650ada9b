// Image effects stand-in: NoiseEffect, the camera noise; it receives the "noise0" message that turns it off.
using UnityEngine;

public class NoiseEffect : MonoBehaviour
{
	void noise0()
	{
		enabled = false;
	}
}
