/*
 * Game-over popup. OnEnable shows the distance from ViewGameRun.OddDis and the portrait for
 * ViewGameRoleChange.cr (1 or 2; any other value shows neither). The continue button starts a
 * revive purchase, and once the static pay flag is set, Update runs Goon to resume play. Close
 * submits the score, then moves to the end view or, when ToolData.bTreasureBox is set, to the box
 * view. Level opens the upgrade panel.
 */
using UnityEngine;

public class ViewGameOver : AbsView {
    public GameObject goon;
    public GameObject gameOverView;
    public GameObject close;
    public GameObject endGameView;
    public GameObject Level;
    public GameObject GameUpgrade;
    public GameObject GameViewBox;
    public GameObject zhezhao;
    public GameObject[] zhezhao1;
    public GameObject tiexiao;
  
    public GameObject rol1;
    public GameObject rol2;
    public UILabel dis;
    /// <summary>
    /// Set outside this class. Update polls it every frame and Goon clears it, so each set triggers
    /// one revive.
    /// </summary>
    public static bool pay = false;
    void Awake()
    {
        UIEventListener.Get(goon).onClick = ButtonClick;
        UIEventListener.Get(close).onClick = CloseButtonClick;
        UIEventListener.Get(Level).onClick = LevelButtonClick;
    }
    void OnEnable()
    {
        dis.text = ViewGameRun.OddDis.ToString();
        // Both portraits are hidden first so that only the one matching cr is shown.
        rol1.SetActive(false);
        rol2.SetActive(false);
        if (ViewGameRoleChange.cr==1)
        {
            rol1.SetActive(true);
        }
        if (ViewGameRoleChange.cr == 2)
        {
            rol2.SetActive(true);
        }
    }

    void Update()
    {
        UpdateTween();
        CheckState();
        if (pay==true)
        {
            Goon();
        }
    }
    private void Goon()
    {
        rol1.SetActive(false);
        rol2.SetActive(false);
        // Goon restores time scale 1, resets PlayerFrontCollider.flag and ViewGameRun.fb, and
        // revives the runner before reversing the popup tween. tiexiao stays on for 1.5 s until
        // ClosView hides it together with the popup.
        Time.timeScale = 1.0f;
        PlayerFrontCollider.flag = 0;
        ViewGameRun.fb = 1;
        GameController.GetInstance().Run.mRunner.Recover();
        gameOverView.GetComponent<TweenRotation>().PlayReverse();
        zhezhao.GetComponent<UISprite>().alpha = 0;
        zhezhao.SetActive(false);
        Invoke("ClosView", 1.5f);
        tiexiao.SetActive(true);
       pay = false;
    }
    public override void Open(bool aAnimation = true)
    {
        base.Open(aAnimation);
    }

    public override void Recover(bool aAnimation = true)
    {
        base.Recover(aAnimation);
    }
  
    private void ButtonClick(GameObject goon)
    {
        AndroidBinding.purchaseOperatorSimple("7", "200", string.Empty, "复活");
    }
    private void ClosView()
    {
        tiexiao.SetActive(false);
        gameOverView.SetActive(false);
    }
    private void CloseButtonClick(GameObject close)
    {
        // The score is submitted before the branch, so it is sent whether or not a treasure box
        // follows. Both branches freeze the game with timeScale 0.
        GameController.GetInstance().NetNewScore(Statistics.nowScore, 1419929130536L, CommonSingeData.iCityid);
        if (ToolData.bTreasureBox == false)
        {
            Time.timeScale = 0;
            PlayerFrontCollider.flag = 0;
            ViewGameRun.fb = 1;
            GameController.GetInstance().Run.mRunner.Recover();
            GameController.GetInstance().Run.mRunner.RunnerToHomeRestart();
            endGameView.SetActive(true);
            zhezhao1[1].SetActive(true);
            gameOverView.SetActive(false);
            endGameView.GetComponent<TweenRotation>().PlayForward();
            zhezhao1[1].GetComponent<TweenAlpha>().PlayForward();
        }
        if (ToolData.bTreasureBox == true)
        {
            Time.timeScale = 0;
            gameOverView.SetActive(false);
            GameViewBox.SetActive(true);
          }
    }
    private void LevelButtonClick(GameObject Level)
    {
        GameUpgrade.SetActive(true);
        zhezhao1[0].SetActive(true);
        GameUpgrade.GetComponent<TweenRotation>().PlayForward();
        zhezhao1[0].GetComponent<TweenAlpha>().PlayForward();
    }
}
