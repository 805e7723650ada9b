using UnityEngine;

public class ViewLoadScene : AbsView 
{
    public UILabel iProgressNumber;
    public UISlider iProgress;


	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public override void Open(bool aAnimation = true)
    {
        // Set after base.Open, because its tween branch clears both fields before playing.
        base.Open(aAnimation);

        eventReceiver = LoadSceneManager.getInstance().gameObject;
        callWhenFinished = "ToLoadScene";
    }
}
