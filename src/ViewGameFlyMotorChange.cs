/*
 * Level-select screen. Awake wires the city buttons, the ranking button and two scroll arrows, and
 * Open shows the gold total and tags each shortcut model with its index. Clicking a city opens the
 * upgrade panel with its mask, requests that city's ranking through NetRank, stores the city id in
 * CommonSingeData.iCityid and shows the city name. After 0.3 s, jiazai shows the last rank entry's
 * score and loads that city's path data. selectedLevel carries the clicked button from
 * LevelonClick to jiazai, so jiazai depends on a preceding click.
 */
using UnityEngine;
using System;

public class ViewGameFlyMotorChange : AbsView
{
    /// <summary>
    /// Shortcut buttons. Open stores each one's array index as its listener parameter, and
    /// ViewShortcut passes that index to CommandShortcut.
    /// </summary>
    public GameObject[] mShortcutModel;
    public CommandShortcutDelegate CommandShortcut;

    public GameObject Next;
    public GameObject Back;
    public GameObject[] Level;
    public GameObject Ranking;
    public GameObject GameRanking;
    public GameObject GameUpgrade;

    public GameObject Item0;
    public GameObject Item1;
    public GameObject Item2;
    public GameObject Item3;

    public UISprite[] xz;
    public GameObject[] FlyMotorModel;
    public GameObject FlyMotor;
    public GameObject runObj;
    public Transform HuaBanParent;
    public GameObject moveleft;
    public GameObject moveright;
    public GameObject scrollview;
    public GameObject[] zhezhao;
    public UILabel GoldNum;
    public GameObject Motuo;

    private Transform[] caizhi;
    public Transform texiao;
    private int flagMoto = -1;
    private GameObject tempObj;
    private bool flayX = false;
    public UILabel CityName;
    /// <summary>
    /// Button from the latest LevelonClick. jiazai compares its name with the Level entries to
    /// choose the path resource.
    /// </summary>
    private GameObject selectedLevel;
    public UILabel maxScore;

    public delegate void CommandShortcutDelegate(int aID);

	/// <summary>
	/// Finds the scene object named Runner and keeps its Bip01 child, located through
	/// CommonFunction.FindChild, as HuaBanParent.
	/// </summary>
	void Start () {
        caizhi = new Transform[3];
        runObj = GameObject.Find("Runner");
        tempObj = runObj;
        HuaBanParent = CommonFunction.FindChild(runObj.transform, "Bip01");
    }

    void Awake()
    {
        // Every level button shares LevelonClick, and the clicked object's name tells them apart.
        for (int i = 0; i < Level.Length; i++)
        {
            UIEventListener.Get(Level[i]).onClick = LevelonClick;
        }
        UIEventListener.Get(Ranking).onClick = RankingonClick;
        UIEventListener.Get(moveleft).onClick = MoveleftButtononClick;
        UIEventListener.Get(moveright).onClick = MoverightButtononClick;
    }

    public override void Open(bool aAnimation = true)
    {
        base.Open(aAnimation);
        GoldNum.text = ToolData.goldAll.ToString();
        // Open runs on every opening and reassigns the same index and handler each time. Null
        // slots are skipped and get no handler.
        for (int i = 0; i < mShortcutModel.Length; ++i)
        {
            if (mShortcutModel[i] != null)
            {
                UIEventListener.Get(mShortcutModel[i]).parameter = i;
                UIEventListener.Get(mShortcutModel[i]).onClick = ViewShortcut;
            }
        }
    }

    public void ViewShortcut(GameObject aSM)
    {
        if (CommandShortcut != null)
        {
            // The parameter is stored as object, so this unboxing cast relies on Open having set
            // it to an int.
            int id = (int)UIEventListener.Get(aSM).parameter;
            CommandShortcut(id);
        }
    }

    public override void Recover(bool aAnimation = true)
    {
        base.Recover(aAnimation);
    }
    /// <summary>
    /// Cities are matched by button name, not by reference. The ranking id stored in iCityid
    /// differs from the Level index: Level[0] gives 3 (北京) and Level[7] gives 0 (郑州). Every if is
    /// tested, so two buttons with the same name would both match, and the later block would win.
    /// </summary>
    public void LevelonClick(GameObject levelButton)
    {
        GameUpgrade.SetActive(true);
        zhezhao[0].SetActive(true);
        GameUpgrade.GetComponent<TweenRotation>().PlayForward();
        zhezhao[0].GetComponent<TweenAlpha>().PlayForward();
        // jiazai runs 0.3 s after the panel tween starts. selectedLevel is assigned just below,
        // well before that delay ends.
        Invoke("jiazai", 0.3f);
        selectedLevel = levelButton;

        if (selectedLevel.name==Level[0].name)
        {
            GameController.GetInstance().NetRank(3);
            CommonSingeData.iCityid = 3;
            CityName.text = "北京";
          
        }
        if (selectedLevel.name == Level[1].name)
        {
            GameController.GetInstance().NetRank(5);//5
            CommonSingeData.iCityid = 5;
            CityName.text = "成都";
          
        }
        if (selectedLevel.name == Level[2].name)
        {
            GameController.GetInstance().NetRank(1);
            CommonSingeData.iCityid = 1;
            CityName.text = "重庆";
          
        }
        if (selectedLevel.name == Level[3].name)
        {
            GameController.GetInstance().NetRank(8);
            CommonSingeData.iCityid = 8;
            CityName.text = "广州";
           
        }
        if (selectedLevel.name == Level[4].name)
        {
            GameController.GetInstance().NetRank(7);
            CommonSingeData.iCityid = 7;
            CityName.text = "南京";
            
        }
        if (selectedLevel.name == Level[5].name)
        {
            GameController.GetInstance().NetRank(2);
            CommonSingeData.iCityid = 2;
            CityName.text = "宁波";
           
        }
        if (selectedLevel.name == Level[6].name)
        {
            GameController.GetInstance().NetRank(4);
            CommonSingeData.iCityid = 4;
            CityName.text = "西安";
            
        }
        if (selectedLevel.name == Level[7].name)
        {
            GameController.GetInstance().NetRank(0);
            CommonSingeData.iCityid = 0;
            CityName.text = "郑州";
          
        }
        if (selectedLevel.name == Level[8].name)
        {
            GameController.GetInstance().NetRank(6);
            CommonSingeData.iCityid = 6;
            CityName.text = "武汉";
          
        }
    }
    /// <summary>
    /// Runs 0.3 s after a city click. It first shows the Score of the last element of
    /// GameController's rank array. If that lookup throws, for example because the array is empty
    /// (index -1) or null, the exception is swallowed and maxScore keeps its old text.
    /// </summary>
    private void jiazai()
    {
        try
        {
            maxScore.text = GameController.GetInstance().rank[GameController.GetInstance().rank.Length-1].Score;
        }
        catch (Exception) { }
        // Unlike the ranking ids in LevelonClick, the number in each path resource name equals the
        // Level index: Level[3] loads pathdata3广州. Each branch initialises PathFactory and then
        // builds a path with arguments 0 and 12345.
        if (selectedLevel.name == Level[0].name)
        {
            PathFactory.GetInstance().Init("Data/pathdata0北京");
            print("dasdas");
            PathFactory.GetInstance().CreatPath(0, 12345);
        }
        if (selectedLevel.name == Level[1].name)
        {
            PathFactory.GetInstance().Init("Data/pathdata1成都");
            print("dasdas");
            PathFactory.GetInstance().CreatPath(0, 12345);
        }
        if (selectedLevel.name == Level[2].name)
        {
            PathFactory.GetInstance().Init("Data/pathdata2重庆");
            print("dasdas");
            PathFactory.GetInstance().CreatPath(0, 12345);
        }
        if (selectedLevel.name == Level[3].name)
        {
            PathFactory.GetInstance().Init("Data/pathdata3广州");
            print("dasdas");
            PathFactory.GetInstance().CreatPath(0, 12345);
        }
        if (selectedLevel.name == Level[4].name)
        {
            PathFactory.GetInstance().Init("Data/pathdata4南京");
            print("dasdas");
            PathFactory.GetInstance().CreatPath(0, 12345);
        }
        if (selectedLevel.name == Level[5].name)
        {
            PathFactory.GetInstance().Init("Data/pathdata5宁波");
            print("dasdas");
            PathFactory.GetInstance().CreatPath(0, 12345);
        }
        if (selectedLevel.name == Level[6].name)
        {
            PathFactory.GetInstance().Init("Data/pathdata6西安");
            PathFactory.GetInstance().CreatPath(0, 12345);
        }
        if (selectedLevel.name == Level[7].name)
        {
            PathFactory.GetInstance().Init("Data/pathdata7郑州");
            PathFactory.GetInstance().CreatPath(0, 12345);
        }
        if (selectedLevel.name == Level[8].name)
        {
            PathFactory.GetInstance().Init("Data/pathdata8武汉");
            PathFactory.GetInstance().CreatPath(0, 12345);
        }
    }
    /// <summary>
    /// Opens the ranking panel with the second mask. Both tweens play forward from their current
    /// state.
    /// </summary>
    public void RankingonClick(GameObject Ranking)
    {
        GameRanking.SetActive(true);
        zhezhao[1].SetActive(true);
        GameRanking.GetComponent<TweenRotation>().PlayForward();
        zhezhao[1].GetComponent<TweenAlpha>().PlayForward();
    }
    public void MoveleftButtononClick(GameObject Moveleft)
    {
        // The scroll view moves in steps of 165. The left arrow moves only while x is above -330,
        // so starting from 0 it allows two clicks: 0 → -165 → -330, after which -330 fails the
        // test.
        if (scrollview.transform.localPosition.x > -330)
        {
            scrollview.GetComponent<UIScrollView>().MoveRelative(new Vector3(-165, 0.0f, 0.0f));
        }
    }
    public void MoverightButtononClick(GameObject Moveright)
    {
        // Mirrors the left arrow with an upper bound of 130. From 0, one click reaches 165, and
        // further clicks are ignored because 165 is not below 130.
        if (scrollview.transform.localPosition.x < 130)
        {
            scrollview.GetComponent<UIScrollView>().MoveRelative(new Vector3(165, 0.0f, 0.0f));
        }
    }
}
