/*
 * Daily-challenge popup. OnEnable picks one of two layouts from the sprite name of the third hat,
 * and Update writes a countdown to local midnight into three labels every frame. The close button
 * reverses the popup's rotation tween, hides the mask and deactivates the view 0.3 s later.
 */
using UnityEngine;
using System;

public class ViewGameEveryDay : MonoBehaviour {
    public GameObject Close;
    public GameObject GameEverydayView;
    public GameObject zhezhao;
    public UILabel shi;
    public UILabel fen;
    public UILabel miao;
    public GameObject show;
    public GameObject shijian;
    public GameObject jiangli;
    public UILabel label;
    public UISprite maozi1;
    public UISprite maozi2;
    public UISprite maozi3;
    // Use this for initialization
    void Start () {
        UIEventListener.Get(Close).onClick = CloseButonClick;
    }
    void OnEnable()
    {
     // The layout depends only on maozi3's sprite name. With ui_icon_maozihui, the label reads
     // "time left until the next challenge", show is hidden, the time block moves to (-60,183) and
     // the reward object appears. Any other name gives the plain remaining-time form at (-22,-22)
     // with no reward object.
     if (maozi3.spriteName == "ui_icon_maozihui")
        {
            label.text = "距离下次挑战剩余时间";
            show.SetActive(false);
            shijian.transform.localPosition = new Vector3(-60,183,0);
            jiangli.SetActive(true);
        }
     else
        {
            label.text = "   剩余时间";
            show.SetActive(true);
            shijian.transform.localPosition = new Vector3(-22, -22, 0);
            jiangli.SetActive(false);
        }
    }
    // Update is called once per frame
    void Update () {
        // Counts down to local midnight; at 10:15:20 this shows 13, 44, 39.
        shi.text = (23 - System.DateTime.Now.Hour).ToString();
        fen.text = (59 - System.DateTime.Now.Minute).ToString();
        miao.text = (59 - System.DateTime.Now.Second).ToString();
    }
    private void CloseButonClick(GameObject Close)
    {
        GameEverydayView.GetComponent<TweenRotation>().PlayReverse();
        zhezhao.GetComponent<UISprite>().alpha = 0;
        zhezhao.SetActive(false);
        // The view is deactivated in ClosView after 0.3 s instead of here, which leaves the
        // reversed rotation tween time to play.
        Invoke("ClosView", 0.3f);
    }
    private void ClosView()
    {
        GameEverydayView.SetActive(false);
    }
}
