using UnityEngine;

public class GoldXi : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Prints the name of whatever this object collides with.
	/// </summary>
	void OnCollisionEnter (Collision collision)
	{
		print (collision.gameObject.name);
	}
}
