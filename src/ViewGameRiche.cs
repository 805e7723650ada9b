/*
 * Popup whose close button reverses its rotation tween, hides the mask, and 0.3 s later
 * deactivates the popup and reactivates the iUIRole object of the Runner component on the scene
 * object named Runner.
 */
using UnityEngine;

public class ViewGameRiche : MonoBehaviour {
    public GameObject Close;
    public GameObject GameNewRiche;
    public GameObject zhezhao;
	// Use this for initialization
	void Start () {
        UIEventListener.Get(Close).onClick = CloseButonClick;
	}
	
	// Update is called once per frame
	void Update () {
	}

    private void CloseButonClick(GameObject Close)
    {
        GameNewRiche.GetComponent<TweenRotation>().PlayReverse();
        zhezhao.GetComponent<UISprite>().alpha = 0;
        zhezhao.SetActive(false);
        Invoke("ClosView", 0.3f);
    }
    private void ClosView()
    {
        GameNewRiche.SetActive(false);
        // Runner is looked up by name at close time. If no such object exists, Find returns null
        // and this line throws before iUIRole is shown.
        GameObject.Find("Runner").GetComponent<Runner>().iUIRole.SetActive(true);
    }
}
