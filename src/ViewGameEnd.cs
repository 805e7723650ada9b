/*
 * Runs the end-of-run screen. Awake shows the score and the run's gold, adds that gold to
 * ToolData.goldAll and wires the retry and upgrade buttons; Start wires the double button. Update
 * drives the base tweens and CheckState, and on Android saves data when Home is pressed. Open is
 * overridden empty. Retry resets audio, gold and poses, then returns to the RoleChange model.
 */
using UnityEngine;

public class ViewGameEnd : AbsView 
{
    public UILabel sorce;
    public UILabel gold;
    public GameObject agin;
    public GameObject Up;
    public GameObject zhezhao;
    public GameObject GameUpView;
    public GameObject GameOverView;
    public GameObject GameEndView;
    public GameObject Role;
    public UILabel myNum;
    public UILabel myScore;
    public GameObject Double;
  
    private Runner mRunner;

	// Use this for initialization
    void Start()
    {
        UIEventListener.Get(Double).onClick = ButonClick;
    }

	public void Awake() 
    {
        mRunner = GameController.GetInstance().Run.mRunner;
        sorce.text = Statistics.nowScore.ToString();
        gold.text = PlayerFrontCollider.gold.ToString();
        // The gold is credited once for each instance of this view; retry sets
        // PlayerFrontCollider.gold back to 0, so the next run's total starts fresh.
        ToolData.goldAll += PlayerFrontCollider.gold;
        UIEventListener.Get(agin).onClick = aginButtonClick;
        UIEventListener.Get(Up).onClick = UpButtonClick;

    }

    // Update is called once per frame
	void Update () 
    {
        // AbsView's own Update is empty, so tweens and the clip-finished check advance only
        // because they are called here.
        UpdateTween();
        CheckState();

        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Home))
            {
                CommonData.Save(true);
            }
        }
	}
    /// <summary>
    /// Without base.Open, mVS stays None, the object is not activated by this call and no return
    /// button is wired.
    /// </summary>
    public override void Open(bool aAnimation = true)
    {
    }
    public override void Recover(bool aAnimation = true)
    {
        base.Recover(aAnimation);
    }
    private void ButonClick(GameObject Double)
    {
        // Only a value of 1 becomes 2; clicking again or any other value leaves it unchanged.
        if (ToolData.BaseGoldDouble ==1)
        {
            ToolData.BaseGoldDouble =2;
        }
    }

    private void UpButtonClick(GameObject Up)
    {
        GameUpView.SetActive(true);
        zhezhao.SetActive(true);
        GameUpView.GetComponent<TweenRotation>().PlayForward();
        zhezhao.GetComponent<TweenAlpha>().PlayForward();
    }
    private void aginButtonClick(GameObject agin)
    {
        // Undoes GoRun's audio settings: iEMAS[0] is stopped and iEMAS[1] unmuted.
        GameController.GetInstance().iEMAS[0].Stop();
        GameController.GetInstance().iEMAS[1].mute = false;    
        PlayerFrontCollider.gold = 0;
        ViewGameRun.fb = 1;

        GameEndView.SetActive(false);
        GameObject runner = GameObject.Find("Runner");
        runner.GetComponent<Runner>().RunnerToHome();
        GameObject mainCamera = GameObject.Find("RunCamera");
        
        // The camera is placed relative to its parent, while the runner is placed in world
        // coordinates.
        mainCamera.transform.localPosition = new Vector3(-51.29f, 0.44f, 2.1f);
        mainCamera.transform.localEulerAngles = new Vector3(5, 65, 0);
        runner.transform.position = new Vector3(-50, 0.1f, 3f);
        runner.transform.eulerAngles = new Vector3(0, 155, 0);
        
        Destroy(PathFactory.oldpool);
        // Time is restored before the model switch; RoleChangeModel.Open sets it to 1 again as
        // well.
        Time.timeScale = 1;
        GameController.GetInstance().SetModel(GameController.GetInstance().RoleChange);
    }
}
