/*
 * Runs a discount popup. Each time it is enabled, it shows one of three labels chosen by comparing
 * IAP.aa with fixed id strings. Closing rotates the panel back, hides the mask at once and
 * deactivates the panel after 0.3 s.
 */
using UnityEngine;

public class ViewGameDiscount : MonoBehaviour 
{
    public GameObject Close;
    public GameObject GameDiscountView;
    public GameObject zhezhao;

    public GameObject lable1;
    public GameObject lable2;
    public GameObject lable3;

	// Use this for initialization
	void Start () 
    {
        UIEventListener.Get(Close).onClick = CloseButonClick;
	}

    void OnEnable()
    { 
         shuchu();
    }

    void shuchu()
    {
        print(IAP.aa);
        // The ids are distinct, so at most one branch applies. If none matches, the labels keep
        // whatever active states they had before.
        if (IAP.aa=="10006244")
        {
            lable1.SetActive(false);
            lable2.SetActive(false);
            lable3.SetActive(true);
        }
        if (IAP.aa=="10006245")
        {
            lable1.SetActive(true);
            lable2.SetActive(false);
            lable3.SetActive(false);
        }
        if (IAP.aa=="10006246")
        {
            lable1.SetActive(false);
            lable2.SetActive(true);
            lable3.SetActive(false);
        }
        // A match on this id only prints; it changes no label.
        if (IAP.aa == "10002641")
        {
            print("hahhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhhh");
        }
    }
    private void CloseButonClick(GameObject Close)
    {
        GameDiscountView.GetComponent<TweenRotation>().PlayReverse();
        zhezhao.GetComponent<UISprite>().alpha = 0;
        zhezhao.SetActive(false);
        // The mask is hidden at once, while the panel stays up 0.3 s so its reverse rotation can
        // be seen.
        Invoke("ClosView", 0.3f);
    }
    void ClosView()
    {
        GameDiscountView.SetActive(false);
    }
}
