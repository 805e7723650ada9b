// Image effects stand-in: BlurEffect, the camera blur that scripts switch on and off with `enabled`.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
}
