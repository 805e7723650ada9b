/*
 * Runs the treasure box prize screen. Pressing Button hides the prizes, resumes time, plays the
 * lid tweens after 1 s (OpenDH) and calls Roll 1 s after that. Roll reverses the lids, draws a
 * prize with ToolData.randBox, credits it by name and shows the matching Jiangpin icon with scale
 * and rotation tweens. Pressing Open rolls at once while Button is hidden, or hands over to the
 * end-game view when Button is shown. OnEnable shows the total gold each time the screen appears.
 */
using UnityEngine;

public class ViewGameBox : MonoBehaviour 
{

    public GameObject Sprite_jn;
    public GameObject label_Open;
    public GameObject Open;
    public GameObject Label_rywz;
    public GameObject Button;
    public GameObject label_name;
    public GameObject GameBoxView;
    public GameObject endGameView;
    public GameObject zhezhao;
    public GameObject JNup;
    public GameObject JNdown;
    public UILabel GoldNum;
    public GameObject[] Jiangpin;
    static System.Collections.Generic.Dictionary<string, int> bv;

	// Use this for initialization
	void Awake () 
    {
        UIEventListener.Get(Open).onClick = OpenonClike;
        UIEventListener.Get(Button).onClick = ButtononClike;
	}
    void OnEnable()
    {
        // ToolData.goldAll is raised by ViewGameEnd.Awake, so this reflects gold up to the last
        // finished run.
        GoldNum.text = ToolData.goldAll.ToString();
    }
    public void OpenonClike(GameObject Open)
    {
        // Button is hidden from ButtononClike until Roll shows it again, so its state tells which
        // phase the box is in.
        if (!Button.activeSelf)
        {
            Roll();
            print("22222222222222222222222222");
        }
        else if (Button.activeSelf)
        {
            // After a prize has been shown, Open closes the box and brings in the end-game view
            // with a rotation, and its mask with a fade.
            GameBoxView.SetActive(false);
            endGameView.SetActive(true);
            zhezhao.SetActive(true);
            endGameView.GetComponent<TweenRotation>().PlayForward();
            zhezhao.GetComponent<TweenAlpha>().PlayForward();
        }
        // The flag is cleared in both branches.
        ToolData.bTreasureBox = false;
    }

    public void ButtononClike(GameObject Button)
    {


        Sprite_jn.SetActive(true);
        Jiangpin[0].SetActive(false);
        Jiangpin[1].SetActive(false);
        Jiangpin[2].SetActive(false);
        Jiangpin[3].SetActive(false);
        Jiangpin[4].SetActive(false);
        Label_rywz.SetActive(false);
        // Button here is the handler's parameter, which hides the field; it is the clicked object
        // that Awake registered.
        Button.SetActive(false);
        label_name.SetActive(false);
        label_Open.SetActive(true);
        // The game over view froze time before showing the box; the invokes need it running.
        Time.timeScale = 1;
        // OpenDH runs 1 s from now and then schedules Roll for 1 s later, so the prize appears
        // about 2 s after the click.
        Invoke("OpenDH", 1f);
    }

    private void OpenDH()
    {
        print("1111111111111111111111111");
        // Roll plays these same two tweens in reverse.
        JNdown.GetComponent<TweenPosition>().PlayForward();
        JNup.GetComponent<TweenPosition>().PlayForward();
        Invoke("Roll", 1);
    }

    private void Roll()
    {
        Label_rywz.SetActive(true);
        Button.SetActive(true);
        label_name.SetActive(true);
        label_Open.SetActive(false);
        Sprite_jn.SetActive(false);
        JNdown.GetComponent<TweenPosition>().PlayReverse();
        JNup.GetComponent<TweenPosition>().PlayReverse();
        // prizeIndex indexes MissionManager.PrizeTL. The prize name chooses which counter grows and which
        // Jiangpin entry shows.
        int prizeIndex=ToolData.randBox();
        print(MissionManager.PrizeTL[prizeIndex].name);
        // Names are matched exactly and are case-sensitive. Jiangpin needs at least seven entries,
        // since indices up to 6 are used.
        switch (MissionManager.PrizeTL[prizeIndex].name )
        {
           
            // Only huaban and gold add the prize's num. The star, light, startFeiXing and
            // startDouble cases add 1 whatever num is, so a "star" prize with num 3 raises StarNum
            // by 1.
            case "huaban":
                ToolData.HuaBanNum = ToolData.HuaBanNum + MissionManager.PrizeTL[prizeIndex].num;
                Jiangpin[0].SetActive(true);
                Jiangpin[1].SetActive(false);
                Jiangpin[2].SetActive(false);
                Jiangpin[3].SetActive(false);
                Jiangpin[4].SetActive(false);
                Jiangpin[5].SetActive(false);
                Jiangpin[6].SetActive(false);
                Jiangpin[0].GetComponent<TweenScale>().PlayForward();
                Jiangpin[0].GetComponent<TweenRotation>().PlayForward();
                break;
            case "star":
                ToolData.StarNum = ToolData.StarNum + 1;
                Jiangpin[0].SetActive(false);
                Jiangpin[1].SetActive(false);
                Jiangpin[2].SetActive(false);
                Jiangpin[3].SetActive(false);
                Jiangpin[4].SetActive(false);
                Jiangpin[5].SetActive(true);
                Jiangpin[6].SetActive(false);
                Jiangpin[5].GetComponent<TweenScale>().PlayForward();
                Jiangpin[5].GetComponent<TweenRotation>().PlayForward();
                break;
            case "light":
                ToolData.LightNum = ToolData.LightNum + 1;
                Jiangpin[0].SetActive(false);
                Jiangpin[1].SetActive(false);
                Jiangpin[2].SetActive(false);
                Jiangpin[3].SetActive(false);
                Jiangpin[4].SetActive(false);
                Jiangpin[5].SetActive(false);
                Jiangpin[6].SetActive(true);
                Jiangpin[6].GetComponent<TweenScale>().PlayForward();
                Jiangpin[6].GetComponent<TweenRotation>().PlayForward();
                break;
            // startFeiXing shows Jiangpin[4]; star shows 5 and light shows 6. Roll never shows
            // indices 2 or 3.
            case "startFeiXing":
                ToolData.StartFeiXingNum = ToolData.StartFeiXingNum + 1;
                Jiangpin[0].SetActive(false);
                Jiangpin[1].SetActive(false);
                Jiangpin[2].SetActive(false);
                Jiangpin[3].SetActive(false);
                Jiangpin[4].SetActive(true);
                Jiangpin[5].SetActive(false);
                Jiangpin[6].SetActive(false);
                Jiangpin[4].GetComponent<TweenScale>().PlayForward();
                Jiangpin[4].GetComponent<TweenRotation>().PlayForward();
                break;
            case "startDouble":
                // The startDouble prize credits the counter ToolData.StartFiveNum.
                ToolData.StartFiveNum = ToolData.StartFiveNum + 1;
                Jiangpin[0].SetActive(false);
                Jiangpin[1].SetActive(true);
                Jiangpin[2].SetActive(false);
                Jiangpin[3].SetActive(false);
                Jiangpin[4].SetActive(false);
                Jiangpin[5].SetActive(false);
                Jiangpin[6].SetActive(false);
                Jiangpin[1].GetComponent<TweenScale>().PlayForward();
                Jiangpin[1].GetComponent<TweenRotation>().PlayForward();
                break;
            case "gold":
                // Gold adds num to the run's gold, which the end view adds to goldAll, and shares
                // Jiangpin[1] with startDouble.
                PlayerFrontCollider.gold =PlayerFrontCollider.gold+ MissionManager.PrizeTL[prizeIndex].num;
                Jiangpin[0].SetActive(false);
                Jiangpin[1].SetActive(true);
                Jiangpin[2].SetActive(false);
                Jiangpin[3].SetActive(false);
                Jiangpin[4].SetActive(false);
                Jiangpin[5].SetActive(false);
                Jiangpin[6].SetActive(false);
                Jiangpin[1].GetComponent<TweenScale>().PlayForward();
                Jiangpin[1].GetComponent<TweenRotation>().PlayForward();
                break;
            default:
                // Any name not listed gives one huaban and ignores num, with the same icon as the
                // huaban case.
                ToolData.HuaBanNum = ToolData.HuaBanNum + 1;
                Jiangpin[0].SetActive(true);
                Jiangpin[1].SetActive(false);
                Jiangpin[2].SetActive(false);
                Jiangpin[3].SetActive(false);
                Jiangpin[4].SetActive(false);
                Jiangpin[5].SetActive(false);
                Jiangpin[6].SetActive(false);
                Jiangpin[0].GetComponent<TweenScale>().PlayForward();
                Jiangpin[0].GetComponent<TweenRotation>().PlayForward();
                break;
        }

    }
}
