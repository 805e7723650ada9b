/*
 * Closes a sign-in panel. The button plays the panel's rotation tween in reverse, hides its mask
 * at once, and deactivates the panel 0.3 seconds later so the tween can finish.
 */
using UnityEngine;

public class ViewGameSign : MonoBehaviour {
    public static int i = 0;
    public GameObject GameSignView;
    public GameObject zhezhao;
    public GameObject Button;
    public GameObject[] sprites;
	// Use this for initialization
	
	void Awake()
    {
	    UIEventListener.Get(Button).onClick = ButtononClick;
	}
    private void ButtononClick(GameObject Close)
    {
        GameSignView.GetComponent<TweenRotation>().PlayReverse();
        zhezhao.GetComponent<UISprite>().alpha = 0;
        zhezhao.SetActive(false);
        Invoke("ClosView", 0.3f);
    }
    private void ClosView()
    {
        
        GameSignView.SetActive(false);
    }
}
