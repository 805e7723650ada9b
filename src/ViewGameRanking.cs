/*
 * Ranking popup. Each enable requests ranking 0, and a second later Gengx copies GameController's
 * rank array into two 25-row boards and puts the last entry into the Myname, Myscore and MyNumber
 * labels. Update writes a countdown to the end of the week into four labels. Picking a city in the
 * drop-down clears the first board, requests that city's ranking, refreshes after one second and
 * closes the list. But2 swaps which board is shown.
 */
using UnityEngine;
using System;

public class ViewGameRanking : MonoBehaviour {
    public GameObject Close;
    public GameObject GameRanking;
    public GameObject zhezhao;
    public GameObject But1;
    public GameObject But2;

    public UILabel[] Name_j;
    public UILabel[] Score_j;
    public UILabel[] Name_z;
    public UILabel[] Score_z;
    public UILabel Myname;
    public UILabel Myscore;
    public UILabel MyNumber;
    
    public UILabel labelt;
    public UILabel labels;
    public UILabel labelf;
    public UILabel labelm;

    public GameObject show1;
    public GameObject show2;

    public UILabel label1;
    public UILabel label2;

    public GameObject xiala;
    public GameObject xialakuang;

    public GameObject[] CityChange;

    /// <summary>
    /// True while the drop-down is closed. xlClick toggles it, and ChClick sets it back after
    /// closing the list.
    /// </summary>
    bool open = true;

	// Use this for initialization
	void Awake () {
        UIEventListener.Get(Close).onClick = CloseButonClick;
        UIEventListener.Get(xiala).onClick = xlClick;
        UIEventListener.Get(But2).onClick = Buton2Click;
        for (int i = 0; i <CityChange.Length; i++)
        {
            UIEventListener.Get(CityChange[i]).onClick = ChClick;
        }

	}

    // Update is called once per frame
    void Update()
    {
        // With Sunday as 0, Saturday counts down to 0 days; the hour, minute and second labels
        // work like the daily countdown.
        labelt.text = (6 - (int)DateTime.Now.DayOfWeek).ToString();
        labels.text = (23 - DateTime.Now.Hour).ToString();
        labelf.text = (59 - DateTime.Now.Minute).ToString();
        labelm.text = (59 - DateTime.Now.Second).ToString();
    }
    void OnEnable()
    {
        GameController.GetInstance().NetRank(0);
        // Gengx reads rank one second after the request and uses whatever array GameController
        // holds at that moment.
        Invoke("Gengx", 1.0f);
    }
    void Gengx()
    {
        // Clears the 25 rows of both boards first so a shorter list leaves no old names behind.
        for (int i = 0; i < 25; i++)
        {
            Name_j[i].text = "待定";
            Score_j[i].text = "0";
            Name_z[i].text = "待定";
            Score_z[i].text = "0";
        }
        print(GameController.GetInstance().rank.Length);
        // An empty rank array makes this index -1 and throws, leaving both boards cleared but
        // unfilled. The same last entry is also copied into the boards by the loops below.
        Myname.text = GameController.GetInstance().rank[GameController.GetInstance().rank.Length - 1].Name;
        Myscore.text = GameController.GetInstance().rank[GameController.GetInstance().rank.Length - 1].Score;
        MyNumber.text = GameController.GetInstance().rank[GameController.GetInstance().rank.Length - 1].Rank;

        // Both boards get identical rows, one per rank entry. The row count follows rank.Length,
        // so each label array needs at least as many labels as there are entries, and at least 25
        // for the clearing loop.
        for (int i = 0; i < GameController.GetInstance().rank.Length; i++)
        {
            Name_j[i].text = GameController.GetInstance().rank[i].Name;
            Score_j[i].text = GameController.GetInstance().rank[i].Score;
        }
        for (int i = 0; i < GameController.GetInstance().rank.Length; i++)
        {
            Name_z[i].text = GameController.GetInstance().rank[i].Name;
            Score_z[i].text = GameController.GetInstance().rank[i].Score;
        }
    }
    private void CloseButonClick(GameObject Close)
    {
        // Resets label1 to 郑州站, which matches ranking 0 requested again by OnEnable at the next
        // opening.
        label1.text = "郑州站";
        GameRanking.GetComponent<TweenRotation>().PlayReverse();
        zhezhao.GetComponent<UISprite>().alpha = 0;
        zhezhao.SetActive(false);
       Invoke("ClosView",0.3f);
    }
    private void ClosView()
    {
        GameRanking.SetActive(false);
    }

    private void Buton1Click(GameObject But)
    {
    }
    private void Buton2Click(GameObject But)
    {
        // But2 toggles on its own text. When it reads 周总榜 (weekly total), show1 is shown, label1
        // becomes 周总榜 and But2 is relabelled 劲敌榜 (rivals); otherwise the reverse happens. The two
        // buttons trade x positions on each switch.
        if (label2.text=="周总榜")
        {
            But1.transform.localPosition = new Vector3(165, 455, 0);
            But2.transform.localPosition = new Vector3(-140, 451, 0);
            label1.text = "周总榜";
            label2.text = "劲敌榜";
            show1.SetActive(true);
            show2.SetActive(false);
            
        }
        else
        {
            But1.transform.localPosition = new Vector3(-130, 455, 0);
            But2.transform.localPosition = new Vector3(165, 451, 0);
            label1.text = "劲敌榜";
            label2.text = "周总榜";
            show1.SetActive(false);
            show2.SetActive(true);
        }
    }
    void xlClick(GameObject xiala)
    {
         // Opening activates the list before playing its tween forward. Closing here only plays
         // the tween backwards and leaves the list active.
         if (open==true)
        {
            open = false;
            xialakuang.SetActive(true);
            xialakuang.GetComponent<TweenPosition>().PlayForward();
            print("das");
        }
         else
        {
            open = true;
            xialakuang.GetComponent<TweenPosition>().PlayReverse();
            print("das");  
         }

    }
    void ChClick(GameObject Ch)
    {
        // Only the first board is cleared here. Gengx clears both again before refilling.
        for (int i = 0; i < 25 ; i++)
        {
            Name_j[i].text = "待定";
            Score_j[i].text = "0";
    }
        // Buttons are matched by name, and the ranking id equals the CityChange index: the fourth
        // button requests ranking 3. This differs from the level screen's city-to-id mapping.
        if (Ch.name==CityChange[0].name)
        {
            GameController.GetInstance().NetRank(0);
            Invoke("Gengx", 1.0f);
        }
        if (Ch.name == CityChange[1].name)
        {
            GameController.GetInstance().NetRank(1);
            Invoke("Gengx", 1.0f);
        }
        if (Ch.name == CityChange[2].name)
        {
            GameController.GetInstance().NetRank(2);
            Invoke("Gengx", 1.0f);
        }
        if (Ch.name == CityChange[3].name)
        {
            GameController.GetInstance().NetRank(3);
            Invoke("Gengx", 1.0f);
        }
        if (Ch.name == CityChange[4].name)
        {
            GameController.GetInstance().NetRank(4);
            Invoke("Gengx", 1.0f);
        }
        if (Ch.name == CityChange[5].name)
        {
            GameController.GetInstance().NetRank(5);
            Invoke("Gengx", 1.0f);
        }
        if (Ch.name == CityChange[6].name)
        {
            GameController.GetInstance().NetRank(6);
            Invoke("Gengx", 1.0f);
        }
        if (Ch.name == CityChange[7].name)
        {
            GameController.GetInstance().NetRank(7);
            Invoke("Gengx", 1.0f);
        }
        if (Ch.name == CityChange[8].name)
        {
            GameController.GetInstance().NetRank(8);
            Invoke("Gengx", 1.0f);
        }
        xialakuang.GetComponent<TweenPosition>().PlayReverse();
        open = true;
        // The list is deactivated 0.5 s later so the reverse tween can play. label1 then takes the
        // text of the chosen button's child named Label.
        Invoke("close", 0.5f);
        label1.text = Ch.transform.Find("Label").GetComponent<UILabel>().text;

    }
    void close()
    {
        xialakuang.SetActive(false);
        
    }
}
