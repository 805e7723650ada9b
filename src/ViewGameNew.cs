/*
 * Pack popup. Close reverses the rotation tween, hides the mask and deactivates the object 0.3 s
 * later, and buy starts a coin purchase through AndroidBinding. Setting the static t from
 * elsewhere closes the view at once on its next frame.
 */
using UnityEngine;

public class ViewGameNew : MonoBehaviour {
    public GameObject Close;
    public GameObject GameNewView;
    public GameObject zhezhao;
    public static bool t = false;
    public GameObject buy;
	// Use this for initialization
	void Start () {
        UIEventListener.Get(Close).onClick = CloseButonClick;
        UIEventListener.Get(buy).onClick = buyButonClick;
	}

    // Update is called once per frame
    void Update()
    {
        // Since t is static, any class can request a close. It is cleared after one use, and only
        // an active instance's Update sees it.
        if (t==true)
        {
            ClosView();
            t = false;
        }
    }

    private void CloseButonClick(GameObject Close)
    {
        GameNewView.GetComponent<TweenRotation>().PlayReverse();
        zhezhao.GetComponent<UISprite>().alpha = 0;
        zhezhao.SetActive(false);
        Invoke("ClosView", 0.3f);
    }
    private void ClosView()
    {
        this.gameObject.SetActive(false);
    }
    private void buyButonClick(GameObject btn)
    {
        AndroidBinding.purchaseOperatorSimple("1", "10", "1000", "金币");
    }
}
