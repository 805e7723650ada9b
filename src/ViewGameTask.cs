/*
 * Shows the player's current missions. On each enable it asks the mission manager to refresh from
 * the game statistics and this instance's own Statistics object. It then fills the Show labels
 * from the returned ids. Element 0 of the result drives the two counter labels, and the elements
 * after it are mission ids. Closing reverses the panel tween, then stops this view's music and
 * unmutes the background source if the music was playing.
 */
using UnityEngine;


public class ViewGameTask : AbsView {
    public GameObject Close;
    public GameObject GameTaskView;
    //任务金币里程label
    public UILabel Beishu_Label;
    public UILabel Next_label;
    //当前任务之一label
    public UILabel[] Show;
    //任务类型与数量
    int[] MissionId;
    int[] LevelId;
    public GameObject[] Button;
    public GameObject[] WCSpr;
    public GameObject[] NumLab;
    //木门遮罩
    public GameObject zhezhao;
    public AudioSource music;
    Statistics iRoundStatistics=new Statistics();
	// Use this for initialization
    void OnEnable()
    {
        MissionId = CommonSingeData.GetMyMissionManager().RefreshMission(CommonSingeData.GameStatistics, iRoundStatistics);
        for (int i = 0; i < Show.Length; i++)
        {
            // Show[i] reads MissionId[i + 1], so the result must hold one more entry than Show. An
            // id with no matching template leaves the label empty.
            MissionTemplate lM = System.Array.Find(CommonSingeData.GetMyMissionManager().mMission, m => m.ID == MissionId[i + 1]);
            Show[i].text = lM != null ? lM.Info : "";
        }
        // With MissionId[0] = 7, Beishu shows 7 / 3 + 1 = 3 and Next shows 3 - 7 % 3 = 2.
        Beishu_Label.text = (MissionId[0] / 3 + 1).ToString();
        Next_label.text = (3 - MissionId[0] % 3).ToString();
    }
	void Awake () {
        UIEventListener.Get(Close).onClick = CloseButonClick;
	}
    private void CloseButonClick(GameObject Close)
    {
        GameTaskView.GetComponent<TweenRotation>().PlayReverse();
        zhezhao.GetComponent<UISprite>().alpha = 0;
        zhezhao.SetActive(false);
        Invoke("ClosView", 0.3f);
    }
    private void ClosView()
    {

        // The background source is unmuted only if this music was playing, undoing the mute that
        // MusciClick applies when it starts the music.
        if (music.isPlaying)
        {
            music.Stop();
            GameController.GetInstance().iBMAS.mute = false;
        }
        GameTaskView.SetActive(false);
    }
    void MusciClick(GameObject btn)
    {
        // Mutes the background source and starts this music only when the music is not already
        // playing.
        if (!music.isPlaying)
        {
          GameController.GetInstance().iBMAS.mute=true;
            music.Play();
            music.volume = 20;
        }
    }
}
