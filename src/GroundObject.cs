using UnityEngine;

/// <summary>
/// Pooled ground piece; spawning and despawning need no extra work here.
/// </summary>
public class GroundObject : AbsPoolObject {

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}
	#region Impletementation of AbsPoolObject

	public override void Spawn ()
	{
	}

	public override void Despawn ()
	{
	}

	#endregion

}
