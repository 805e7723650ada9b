/*
 * Runs the in-game HUD. It refreshes score, gold and multiplier every physics step, handles pause
 * and resume, and handles three power-up buttons. It also shows a progress bar for each of five
 * timed effects. Effects are tracked through static flags on PlayerFrontCollider (Ttx, Bs, Xcq,
 * Hb, Fxq) and remaining times in ToolData. Update reads those flags into activationProGressrs,
 * fills sliders from curTimes/allTimes, and RefreshSlider stacks the visible bars into fixed
 * slots. FixedUpdate opens the game-over panel when PlayerFrontCollider.flag is 1 and clears
 * effect flags when the static fb is 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class ViewGameRun : AbsView {
	Runner mRunner;
    /// <summary>
    /// Static copy of the RestDis label, parsed as an int and refreshed every FixedUpdate.
    /// </summary>
    public static int OddDis = 0;
	public UILabel speed;
    public UILabel mDis;
    public UILabel RestDis;
    public UILabel gold;
    public GameObject pause;
    public GameObject pasueView;
    public GameObject resume;
    public GameObject gameOverView;
    public GameObject acceleration;
    public GameObject DoubleSorces;
    public GameObject Motorcycle;
    public UILabel Motorcycle_Label;
    /// <summary>
    /// Remaining uses of the Motorcycle button. It drops by one per accepted click and is shown in
    /// Motorcycle_Label.
    /// </summary>
    public int motuoNum=5;

    /// <summary>
    /// RefreshSlider puts the n-th visible bar at proGressrsPosition[n]. This gives two columns 480
    /// apart and rows 130 apart, filled left then right.
    /// </summary>
    public Vector3[] proGressrsPosition;
    public int[] activationProGressrs;
    public GameObject[] AllproGressrs;
    /// <summary>
    /// Bars currently shown, in the order they became active; that order decides which slot each
    /// bar takes.
    /// </summary>
    public List<GameObject> curProGressrs = new List<GameObject>();
    public GameObject[] jdt;
    /// <summary>
    /// When set to 1, the next FixedUpdate clears four effect flags and their bars, then resets
    /// this to 0.
    /// </summary>
    public static int fb;
    public UISprite[] ttx;
    public string[] picName;
    public int[] flags;
    /// <summary>
    /// curTimes is copied from ToolData every frame, while allTimes is read once in Start. Each
    /// slider therefore shows the remaining time as a fraction of the value read at start.
    /// </summary>
    private float[] curTimes;
    private float[] allTimes;
    public GameObject[] zhezhao;
    /// <summary>
    /// While true, Update keeps forcing the game-over panel hidden. Open turns it false one second
    /// later through stoptis.
    /// </summary>
    private bool tis = true;
    
	// Use this for initialization
	void Start () {
        flags = new int[5];
        flags[0] = PlayerFrontCollider.flagTtx;
        flags[1] = PlayerFrontCollider.flagBs;
        flags[2] = PlayerFrontCollider.flagXcq;
        flags[3] = PlayerFrontCollider.flagHb;
        flags[4] = PlayerFrontCollider.flagFxq;
        curTimes = new float[5];
        allTimes = new float[5];
        // Full durations are captured only here, so they set the scale for every later slider
        // fraction.
        allTimes[0] = ToolData.iTanTiaoXieTime;
        allTimes[1] = ToolData.iDoubleTime;
        allTimes[2] = ToolData.iXiChenQiTime;
        allTimes[3] = ToolData.iHuaBanTime;
        allTimes[4] = ToolData.iFeiXingTime;
        picName = new string[5];
        picName[0] = "ui_dj_1";
        picName[1] = "ui_icon_shuangbei";
        picName[2] = "ui_dj_2";
        picName[3] = "ui_dj_3";
        picName[4] = "ui_icon_feixingqi";
        activationProGressrs = new int[5];
        proGressrsPosition = new Vector3[5];
        proGressrsPosition[0] = new Vector3(0, 0, 0);
        proGressrsPosition[1] = new Vector3(480, 0, 0);
        proGressrsPosition[2] = new Vector3(0, 130, 0);
        proGressrsPosition[3] = new Vector3(480, 130, 0);
        proGressrsPosition[4] = new Vector3(0, 260, 0);
        Motorcycle_Label.text = motuoNum.ToString();
        pasueView.SetActive(false);
	}
    void Awake()
    {
        
        UIEventListener.Get(pause).onClick = ButtonClick;
        UIEventListener.Get(resume).onClick = ResumeButtonClick;
        UIEventListener.Get(acceleration).onClick = AccButtonClick;
        UIEventListener.Get(DoubleSorces).onClick = DouButtonClick;
        UIEventListener.Get(Motorcycle).onClick = MotorButtonClick;
        // Ten seconds after the view wakes, InvokeFal hides the acceleration and double-score
        // buttons, whether or not they were used.
        Invoke("InvokeFal", 10f);
    }
    void Update()
    {
        if (tis)
        {
            gameOverView.SetActive(false);
        }
        // Bar updates run only while at least one effect flag equals 1.
        if (PlayerFrontCollider.flagTtx == 1 || PlayerFrontCollider.flagBs == 1 || PlayerFrontCollider.flagXcq == 1 || PlayerFrontCollider.flagHb == 1 || PlayerFrontCollider.flagFxq == 1)
        {

            if (activationProGressrs.Length > 0)
            {
                for (int i = 0; i < activationProGressrs.Length; i++)
                {
                   
                    // activationProGressrs still holds the previous frame's flags at this point,
                    // because it is rewritten after this loop.
                    if (activationProGressrs[i] == 1)
                    {
                        
                        AllproGressrs[i].SetActive(true);
                        ttx[i].spriteName = picName[i];
                        // For example, curTimes[i] = 3 and allTimes[i] = 10 give a slider value of
                        // 0.3. curTimes holds the values copied at the end of the previous Update.
                        jdt[i].GetComponent<UISlider>().sliderValue = curTimes[i] / allTimes[i];
                        if (!curProGressrs.Contains(AllproGressrs[i]))
                        {
                            curProGressrs.Add(AllproGressrs[i]);
             
                        }
                        // When the effect's time has run out, the slider is reset to full, the bar
                        // is hidden and the matching PlayerFrontCollider flag is cleared. The next
                        // rebuild then marks the effect inactive.
                        if (curTimes[i] <= 0)
                        {
                            jdt[i].GetComponent<UISlider>().sliderValue = 1f;
                            flags[i] = 0; 
                            AllproGressrs[i].SetActive(false);
                            switch (i)
                            {
                                case 0: PlayerFrontCollider.flagTtx = 0; break;
                                case 1: PlayerFrontCollider.flagBs = 0; break;
                                case 2: PlayerFrontCollider.flagXcq = 0; break;
                                case 3: PlayerFrontCollider.flagHb = 0; break;
                                case 4: PlayerFrontCollider.flagFxq = 0; break;

                            }
                        }
                    }
                    else
                    {
                        // An inactive effect has its bar hidden and removed from curProGressrs, so
                        // RefreshSlider moves the remaining bars up a slot.
                        if (AllproGressrs[i].activeSelf)
                        {
                            AllproGressrs[i].SetActive(false);
                        }
                        if (curProGressrs.Contains(AllproGressrs[i]))
                        {
                            curProGressrs.Remove(AllproGressrs[i]);
                        }
                    }
                }

            }
            // Rebuilt from the current flags after the loop, so a flag raised this frame shows its
            // bar on the next frame.
            activationProGressrs[0] = PlayerFrontCollider.flagTtx == 1 ? 1 : 0;
            activationProGressrs[1] = PlayerFrontCollider.flagBs == 1 ? 1 : 0;
            activationProGressrs[2] = PlayerFrontCollider.flagXcq == 1 ? 1 : 0;
            activationProGressrs[3] = PlayerFrontCollider.flagHb == 1 ? 1 : 0;
            activationProGressrs[4] = PlayerFrontCollider.flagFxq == 1 ? 1 : 0;

            // Slots are reassigned after the list may have changed. For example, if Bs and then Hb
            // were added, Bs sits at (0,0,0) and Hb at (480,0,0).
            RefreshSlider();
            
        }

        curTimes[0] = ToolData.iTanTiaoXieTime;
        curTimes[1] = ToolData.iDoubleTime;
        curTimes[2] = ToolData.iXiChenQiTime;
        curTimes[3] = ToolData.iHuaBanTime;
        curTimes[4] = ToolData.iFeiXingTime;
    }



    private void RefreshSlider()
    {
        for (int i = 0; i < curProGressrs.Count; i++)
        {
            // An index past the end of proGressrsPosition throws, and the catch ends the loop,
            // leaving any later bars where they were.
            try
            {
                curProGressrs[i].transform.localPosition = proGressrsPosition[i];
            }
            catch (System.Exception)
            {
                break;
            }
        }
    }


	/// <summary>
	/// UpdateTween and CheckState come from AbsView; the HUD text is refreshed on every physics
	/// step.
	/// </summary>
	void FixedUpdate(){
        UpdateTween();
        CheckState();
        RefreshInfo();
        // A flag of 1 means game over. The panel and mask zhezhao[1] are shown and animated, then
        // flag is reset so this runs once per signal. flagTtx, flagBs, flagXcq and flagHb are
        // cleared as well.
        if (PlayerFrontCollider.flag == 1)
        {
            gameOverView.SetActive(true);
            zhezhao[1].SetActive(true);
            gameOverView.GetComponent<TweenRotation>().PlayForward();
            zhezhao[1].GetComponent<TweenAlpha>().PlayForward();
            PlayerFrontCollider.flag = 0;
            PlayerFrontCollider.flagTtx = 0;
            PlayerFrontCollider.flagBs = 0;
            PlayerFrontCollider.flagXcq = 0;
            PlayerFrontCollider.flagHb = 0;
        }
        if (fb == 1)
        {
            PlayerFrontCollider.flagTtx = 0;
            PlayerFrontCollider.flagBs = 0;
            PlayerFrontCollider.flagXcq = 0;
            PlayerFrontCollider.flagHb = 0;

            // Hides bars 0 to 3 and empties the list. AllproGressrs[4] and flagFxq are not touched
            // here.
            for (int i = 0; i < 4; i++)
            {
                AllproGressrs[i].SetActive(false);
                flags[i] = 0;
                curProGressrs.Clear();
                fb = 0;
            }
        }
    }



public override void Open(bool aAnimation = true)
    {
        base.Open(aAnimation);
        // Takes the runner from the game controller each time the view opens; the power-up
        // handlers use this reference.
        mRunner = GameController.GetInstance().Run.mRunner;
        // Keeps Update forcing the game-over panel hidden for the first second after opening.
        Invoke("stoptis",1.0f);
        gameOverView.SetActive(false);
	}
    void stoptis()
    {
        tis = false;
    }
	public override void Recover(bool aAnimation = true)
    {
        base.Recover(aAnimation);
       
    }
    //刷新数据
    public void RefreshInfo()
    {
        // D6 zero-pads the score to six digits; for example, 42 shows as 000042.
        mDis.text = Statistics.nowScore.ToString ("D6");
        gold.text = PlayerFrontCollider.gold.ToString("D");
        speed.text = Statistics.nowDoubleNum.ToString();
        // int.Parse throws on non-numeric text, which would skip the game-over and fb checks that
        // follow in FixedUpdate.
        ViewGameRun.OddDis =int.Parse(RestDis.text);
    }
    //点击暂停按钮
    public void ButtonClick(GameObject pause)
    {
        GameController.GetInstance().Run.mRunner.PauseGame();
        // A time scale of 0 freezes scaled time. FixedUpdate stops and Invoke timers wait until
        // ResumeButtonClick sets the scale back to 1.
        Time.timeScale = 0;
        pasueView.SetActive(true);
        zhezhao[0].SetActive(true);
        pasueView.GetComponent<TweenRotation>().PlayForward();
        zhezhao[0].GetComponent<TweenAlpha>().PlayForward();
    }
    public void ResumeButtonClick(GameObject resume)
    {
        // Restores time and hides the pause panel and its mask without reversing their tweens.
        Time.timeScale = 1;
        pasueView.SetActive(false);
        zhezhao[0].SetActive(false);
    }
    public void AccButtonClick(GameObject acceleration)
    {
        // Starts the flying effect and hides both the acceleration and motorcycle buttons.
        // MotorShow brings the motorcycle button back after 11 seconds of scaled time.
        mRunner.StartFeiXingQi();
        acceleration.SetActive(false);
        Motorcycle.SetActive(false);
        Invoke("MotorShow", 11f);
    }
   public void DouButtonClick(GameObject DoubleSorces)
    {
        // After calling the runner's StartFive, the button hides itself, so it can be used once.
        mRunner.StartFive();
        DoubleSorces.SetActive(false);
       
    }
   public void InvokeFal()
    {
        acceleration.SetActive(false);
        DoubleSorces.SetActive(false);
    }
   public void MotorButtonClick(GameObject Motorcycle)
   {
       // A click is accepted only when no HuaBan effect is running and a use remains; for example,
       // motuoNum goes 5 → 4. Setting flagHb here makes further clicks during the effect do
       // nothing, and lets Update show the bar.
       if (PlayerFrontCollider.flagHb == 0 && motuoNum >= 1)
       {
           
           mRunner.HuaBan();
           PlayerFrontCollider.flagHb = 1;
           motuoNum--;
           Motorcycle_Label.text = motuoNum.ToString();
           if (motuoNum <= 0)
           {
               motuoNum = 0;
           }
       }
   }
   private void MotorShow()
   {
       Motorcycle.SetActive(true);
   }
}
