using UnityEngine;

/// <summary>
/// The pop-up holder a controller refers to (AbsController.Pop).
/// </summary>
public class UIPop : MonoBehaviour
{
}
