/*
 * Drives a store panel that shows the gold total. Two tab buttons swap between the gold and item
 * lists, and four purchase buttons each call AndroidBinding.purchaseOperatorSimple with fixed
 * arguments. The gold label is refreshed from ToolData.goldAll on enable and every frame. Closing
 * reverses the panel tween and deactivates the panel one second later.
 */
using UnityEngine;

public class ViewGameStore : MonoBehaviour {

    public GameObject Close;
    public GameObject GameStoreView;
    public GameObject zhezhao;
    public UILabel GoldNum;
    //购买金币道具按钮选择
    public GameObject But1;
    public GameObject But2;
    public UILabel label1;
    public UILabel label2;
    public GameObject show1;
    public GameObject show2;
    public GameObject[] btn;
	// Use this for initialization
	void Start () {
        UIEventListener.Get(Close).onClick = CloseButonClick;
        UIEventListener.Get(But1).onClick = Buton1Click;
        UIEventListener.Get(But2).onClick = Buton2Click;
        foreach (var item in btn)
        {
            UIEventListener.Get(item).onClick = btnClick;
        }
	}
    void btnClick(GameObject b)
    {
        // Each click compares the clicked object's name with btn[0] to btn[3] in turn; if btn has
        // fewer than four entries, the missing index throws.
        if (b.name == btn[0].name)
        {
          AndroidBinding.purchaseOperatorSimple("2", "200", "1000", "金币");
          print("das");
        }
        if (b.name == btn[1].name)
        {
            AndroidBinding.purchaseOperatorSimple("3", "600", "5000", "金币"); 
            print("daass");
        }
        if (b.name == btn[2].name)
        {
            AndroidBinding.purchaseOperatorSimple("4", "1200", "12000", "金币"); 
            print("daafdsfs"); 
        }
        if (b.name == btn[3].name)
        {
            AndroidBinding.purchaseOperatorSimple("5", "3000", "50000", "金币"); 
            print("dadsfasdfasfas"); 
        }

    }
    void suc(int i, string a)
    {
    
    }
     void OnEnable()
    {
         GoldNum.text = ToolData.goldAll.ToString();
    }
	void Update()
	{
        GoldNum.text = ToolData.goldAll.ToString();
	}
    /// <summary>
    /// 关闭按钮点击事件
    /// </summary>
    private void CloseButonClick(GameObject Close)
    {
        GameStoreView.GetComponent<TweenRotation>().PlayReverse();
        zhezhao.GetComponent<UISprite>().alpha = 0;
        zhezhao.SetActive(false);
        Invoke("ClosView", 1);
    }
    private void ClosView()
    {
        
        GameStoreView.SetActive(false);
    }
    /// <summary>
    /// 购买金币道具按钮选择
    /// </summary>
    private void Buton1Click(GameObject but1)
    {
      
    }
    private void Buton2Click(GameObject but2)
    {
        // The second tab's label holds the state. When it reads the item text, the tabs swap
        // places and show1 appears; otherwise they swap back and show2 appears, so each click
        // toggles.
        if (label2.text=="道具")
        {

            But1.transform.localPosition = new Vector3(108f, 378f, 0f);
            But2.transform.localPosition = new Vector3(-152, 378, 0);
            label1.text = "道具";
            label2.text = "金币";
            show1.SetActive(true);
            show2.SetActive(false);
        }
        else
        {
            
            But1.transform.localPosition = new Vector3(-190f, 378f, 0f);
            But2.transform.localPosition = new Vector3(145, 378, 0);
            label1.text = "金币";
            label2.text = "道具";
            show1.SetActive(false);
            show2.SetActive(true);
        }
    }
}
