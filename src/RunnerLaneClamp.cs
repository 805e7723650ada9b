using UnityEngine;

/// <summary>
/// Arrow keys call ToSwitchLeft and ToSwitchRight, and every frame the runner's z is clamped to
/// plus or minus 2.2.
/// </summary>
public class RunnerLaneClamp : MonoBehaviour
{
	
	float BaseSwitchSpeed;
	public GameObject runner;
	// Use this for initialization
	void Start ()
	{
		BaseSwitchSpeed = 8f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.LeftArrow))
		{
			ToSwitchLeft ();
		}
		else if (Input.GetKeyDown (KeyCode.RightArrow))
		{
			ToSwitchRight ();
		}
		// Holds the runner between z -2.2 and 2.2: past either edge it is stopped, pinned to the
		// edge and put back into the Run state.
		if (runner.transform.position.z < -2.2f)
		{
			print ("1111");
			runner.rigidbody.velocity = new Vector3 (0f, 0f, 0f);
			runner.transform.position = new Vector3 (runner.transform.position.x,runner.transform.position.y,  -2.2f);
			GameController.GetInstance ().Run.mRunner.iState = Runner.RunnerState.Run;
		}
		else if (runner.transform.position.z > 2.2f)
		{
			print ("2222");
			runner.rigidbody.velocity = new Vector3 (0f, 0f, 0f);
			runner.transform.position = new Vector3 (runner.transform.position.x, runner.transform.position.y, 2.2f);
			GameController.GetInstance ().Run.mRunner.iState = Runner.RunnerState.Run;
		}
	}
	void ToSwitchLeft ()
	{
		
	}
	void ToSwitchRight ()
	{
		
	}
	
}
