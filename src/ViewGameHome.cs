/*
 * Home menu. Awake wires the menu buttons. Most open a popup by activating it, playing its
 * rotation tween and fading in its own mask, while the task and close buttons call AndroidBinding
 * instead. Start refreshes missions once when ToolData.ifnewMission is set. Start, show and Open
 * toggle the Task button by whether IAP.bb equals the string "true". Update keeps AbsView's tweens
 * running, sends the Android back key to the same purchase call as the close button, and hides
 * PackBack while CommonData.RideTeach is set.
 */
using UnityEngine;

public class ViewGameHome : AbsView {
    public GameObject[] mShortcutModel;
    public CommandShortcutDelegate CommandShortcut;

    public GameObject Task;
    public GameObject Weeklytask;
    public GameObject EveryTask;
    public GameObject Discount;        
    public GameObject Shop;      
    public GameObject PackBack;        
    public GameObject Set;
    public GameObject Close;

    public GameObject GameTaskView;
    public GameObject GameWeeklyView;
    public GameObject GameEverydayView;
    public GameObject GameDiscountView;
    public GameObject GameStoreView;
    public GameObject GameNewView;
    public GameObject GameSetView;
    public GameObject GameExitView;
    /// <summary>
    /// Masks indexed per popup: 1 weekly, 2 daily, 3 discount, 4 store, 5 new pack, 6 settings.
    /// Index 0 is not used in this class.
    /// </summary>
    public GameObject[] zhezhao;

    public delegate void CommandShortcutDelegate(int aID);
	// Use this for initialization
	void Start () {
        // Clearing ifnewMission after the refresh keeps later Starts from repeating it until the
        // flag is set again. The same RoundStatistics object is passed as both arguments.
        if (ToolData.ifnewMission ==true)
        {
            print("sadasssssssssssssssssssssssssssssssssssssssssssssssssssss" + CommonData.RideTeach);
            CommonSingeData.GetMyMissionManager().RefreshMission(GameController.GetInstance().Run.mRunner.RoundStatistics, GameController.GetInstance().Run.mRunner.RoundStatistics);
           ToolData.ifnewMission =false;
        }
        if (IAP.bb == "true")
        {
            Task.SetActive(true);
        }
        else
        {
            Task.SetActive(false);
        }
        // show repeats the IAP.bb check one second after Start, so Task follows that value as it
        // stands then.
        Invoke("show", 1.0f);
            }

    void show()
    {
        if (IAP.bb == "true")
        {
            Task.SetActive(true);
        }
        else
        {
            Task.SetActive(false);
        }
    }
	void Awake(){
        UIEventListener.Get(Task).onClick = ActiveButonClick;
        UIEventListener.Get(Weeklytask).onClick = WeeklyButonClick;
        UIEventListener.Get(Close).onClick = ExitButonClick;
        UIEventListener.Get(EveryTask).onClick = EveryDayTaskButonClick;
        UIEventListener.Get(Discount).onClick = DiscountButonClick;
        UIEventListener.Get(Shop).onClick = StoreButonClick;
        UIEventListener.Get(Set).onClick = SetButonClick;
        UIEventListener.Get(PackBack).onClick = PackBackButonClick;
    }

    void Update(){
        UpdateTween();
        CheckState();
        // Escape is what the Android back key reports. On that platform it triggers the same
        // purchaseOperator(true) call as the close button.
        if (Application.platform == RuntimePlatform.Android &&
                        Input.GetKeyDown(KeyCode.Escape))
        {
            AndroidBinding.purchaseOperator(true);
            print("asssssss");
        }
        // PackBack is never reactivated anywhere in this class, so once RideTeach is true it stays
        // hidden on this object.
        if (CommonData.RideTeach==true)
        {
            PackBack.SetActive(false);
        }
      
    }
    public override void Open(bool aAnimation = true)
    {
        base.Open(aAnimation);
        for (int i = 0; i < mShortcutModel.Length; ++i)
        {
            if (mShortcutModel[i] != null)
            {
                UIEventListener.Get(mShortcutModel[i]).parameter = i;
                UIEventListener.Get(mShortcutModel[i]).onClick = ViewShortcut;
            }
        }
        print("qqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqq" + CommonData.RideTeach);
        // Unlike Start and show, Open can only activate Task and never hides it.
        if (IAP.bb == "true")
        {
            Task.SetActive(true);
        }
    }
    public void ViewShortcut(GameObject aSM)
    {
        if (CommandShortcut != null)
        {
            print("111");
            int id = (int)UIEventListener.Get(aSM).parameter;
            CommandShortcut(id);
        }
    }

    /// <summary>
    /// The Task button does not open GameTaskView; it hands off to AndroidBinding.netOperator.
    /// </summary>
    void ActiveButonClick(GameObject Task)
    {
        AndroidBinding.netOperator();

    }
    void WeeklyButonClick(GameObject WeeklyTask)
    {
        GameWeeklyView.SetActive(true);
        GameWeeklyView.GetComponent<TweenRotation>().PlayForward();
        zhezhao[1].SetActive(true);
        zhezhao[1].GetComponent<TweenAlpha>().PlayForward();
    }
    void EveryDayTaskButonClick(GameObject EveryTask)
    {
        GameEverydayView.SetActive(true);
        zhezhao[2].SetActive(true);
        GameEverydayView.GetComponent<TweenRotation>().PlayForward();
        zhezhao[2].GetComponent<TweenAlpha>().PlayForward();
    }
    void DiscountButonClick(GameObject Discount)
    {
        GameDiscountView.SetActive(true);
        zhezhao[3].SetActive(true);
        GameDiscountView.GetComponent<TweenRotation>().PlayForward();
        zhezhao[3].GetComponent<TweenAlpha>().PlayForward();
    }
    void StoreButonClick(GameObject Shop)
    {
        GameStoreView.SetActive(true);
        zhezhao[4].SetActive(true);
        GameStoreView.GetComponent<TweenRotation>().PlayForward();
        zhezhao[4].GetComponent<TweenAlpha>().PlayForward();
    }
    void ExitButonClick(GameObject Close)
    {
        AndroidBinding.purchaseOperator(true);
    }
    void PackBackButonClick(GameObject PackBack)
    {
        GameNewView.SetActive(true);
        zhezhao[5].SetActive(true);
        GameNewView.GetComponent<TweenRotation>().PlayForward();
        zhezhao[5].GetComponent<TweenAlpha>().PlayForward();
    }
    void SetButonClick(GameObject Set)
    {
        GameSetView.SetActive(true);
        zhezhao[6].SetActive(true);
        GameSetView.GetComponent<TweenRotation>().PlayForward();
        zhezhao[6].GetComponent<TweenAlpha>().PlayForward();
    }
}
