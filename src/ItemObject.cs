using UnityEngine;

public class ItemObject : AbsLinkObject
{
    public GameObject feijiObj;
	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update () {

        // Spins feijiObj about its own up axis at 105 degrees per second.
        feijiObj.transform.Rotate(Vector3.up * 105 * Time.deltaTime);
	}

	#region Impletementation of AbsPoolObject

	public override void Spawn ()
	{
	}

	public override void Despawn ()
	{
		SetTarget (null, Vector3.zero);
	}

	#endregion
}
