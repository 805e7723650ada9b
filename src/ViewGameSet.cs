/*
 * Runs a settings panel with three parts: a sound toggle saved through CommonData, a nickname
 * editor with a word filter, and a code-redemption dialog that adds 500 to CommonSingeData's
 * money. OnEnable syncs the sound icons and the shown name each time the panel appears, and Start
 * wires the buttons. Renaming accepts 1 to 4 characters and masks listed words with CheckKeyword.
 * It then either restores the old name or passes the new one to GameController and stores it
 * locally. Closing reverses the panel's tween and deactivates the panel 0.3 seconds later.
 */
using UnityEngine;

public class ViewGameSet : MonoBehaviour {

	public GameObject Close;
    public GameObject Voice;            
    public GameObject GameSetView;     
    public GameObject GameChangeNameView;
    public GameObject ChangeName;
    public GameObject zhezhao;       
    public UISprite Vicon;
    public GameObject Sure;
    public bool voiceOn = true;
    public UILabel RoleName;
    public GameObject Okview;
    public GameObject okss;
    public UILabel tf;
    private string badname;
    public GameObject duihuan;
    public UILabel lduihuan;
    public GameObject viewduihuan;
    public UILabel dtishi;
    public GameObject gbviewduihuan;
    public GameObject showJb;
    /// <summary>
    /// Codes accepted by duihuantsButOnClick. A matched entry is set to null, and that change lives
    /// only in this array.
    /// </summary>
    public string[] duihuanma={"111DR08maHhwVbev","111DR05AvJVZybem","111DR08xyPNTvmUw","111DR08BJXKJuYfh","111DR04QZeKsjQRU","111DR08maHhgfsdf","111DR05AvJVerawg","111DR08xyGFDSdsg","111DR08BJXKJuYfh","111DR04QZeKdcffd","111DdsamaHhwVbev","111DasdfAvJVybem","111DsadgyasgdgUw","111DR08safdsddfh","111DR04sddfxczRU","111DR0zcvhgfsdef","111DR05AzvcxVawg","111DR08fsdscxbzg","111DR08BJXKJuYfh","1wre1DR04QZeKdcd"};

	// Use this for initialization
    void OnEnable()
    {
        // Both icons are chosen from the stored sound setting, so they match whatever was last
        // saved.
        if (CommonData.mVoice)
        {
            Voice.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "sz_swqwe";
            Vicon.spriteName = "sz_sopium";
        }
        else
        {
            Voice.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "sz_sqxj";
            Vicon.spriteName = "sz_swq213321213";
        }

        // Falls back to ToolData.name when the player has no NiceName.
        if (CommonSingeData.mPlayer.NiceName != null)
        {
            RoleName.text = CommonSingeData.mPlayer.NiceName;
        }
        else
        {
            RoleName.text = ToolData.name;
        }
        print("qqqqq"+RoleName.text);
    }
    void Start () {
        UIEventListener.Get(Close).onClick  = CloseButonClick;
        UIEventListener.Get(Voice).onClick  = ChnangeVoiceButOnClick;
        UIEventListener.Get(Sure).onClick = ChangeButOnClick;
        UIEventListener.Get(okss).onClick = tsButOnClick;
        UIEventListener.Get(duihuan).onClick = duihuantsButOnClick;
        UIEventListener.Get(gbviewduihuan).onClick = gbduihuantsButOnClick;
        UIEventListener.Get(ChangeName).onClick = ChangeNameButOnClick;
	}
    void ChangeNameButOnClick(GameObject ChangeName)
    {
        GameChangeNameView.SetActive(true);
        GameChangeNameView.GetComponent<TweenPosition>().PlayForward();
    }
    void duihuantsButOnClick(GameObject dh)
    {
        showJb.SetActive(false);
        // Compares the entered text with each code in order. The first match is cleared, adds 500
        // to the money and returns, so at most one code pays per click.
        for (int i = 0; i < duihuanma.Length; i++)
        {
            if (lduihuan.text == duihuanma[i])
            {
                showJb.SetActive(true);
                viewduihuan.SetActive(true);
                dtishi.text = "兑换成功";
                print(lduihuan.text);
                // Clearing the entry means entering the same text again won't match this slot.
                duihuanma[i] = null;
                CommonSingeData.SetMoney(CommonSingeData.Money() + 500);
                return;
            }
            
        }
        // Reached only when no entry matched, including when the matching entries were already
        // cleared.
        showJb.SetActive(false);
        viewduihuan.SetActive(true);
        dtishi.text = "兑换失败，请输入正确的CDKEY!";
    }
    void gbduihuantsButOnClick(GameObject gb)
    {
        viewduihuan.SetActive(false);
    }
	// Update is called once per frame
	void Update () {
	


	}
	
	
	/// <summary>
	/// 点击事件
	/// </summary>
	private void CloseButonClick(GameObject Close)
	{
        GameSetView.GetComponent<TweenRotation>().PlayReverse();
        // Hides the mask at once while the panel's tween plays back. ClosView deactivates the
        // panel after 0.3 seconds, giving the reverse tween time to run.
        zhezhao.GetComponent<UISprite>().alpha = 0;
        zhezhao.SetActive(false);
        Invoke("ClosView", 0.3f);
	}
    private void ClosView()
    {
        // Also hides the result popup, so it is not still showing when the panel is next
        // activated.
        Okview.SetActive(false);
        GameSetView.SetActive(false);
    }
	private void ChnangeVoiceButOnClick(GameObject Voice)
	{
        // Each branch flips the audio, writes the new value to CommonData.mVoice, saves it, then
        // swaps both icons to match.
        if (CommonData.mVoice)
	    {
            print("1111");
            voiceOn = false;//声音关闭
            GameController.GetInstance().SetAudio(false);
            CommonData.mVoice = false;
            CommonData.Save(true);
            Voice.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "sz_sqxj";
            Vicon.spriteName = "sz_swq213321213";
	    }
        else
        {
            print("2222");
            voiceOn = true;            //声音开启
            GameController.GetInstance().SetAudio(true);
            CommonData.mVoice = true;
            CommonData.Save(true);
            Voice.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "sz_swqwe";
            Vicon.spriteName = "sz_sopium";
        }
	}

	private void ChangeButOnClick(GameObject Sure)
    {
        // Accepts 1 to 4 characters. For example, a five-character name takes the else branch and
        // the previous name is put back.
        if (0<RoleName.text.Length&&RoleName.text.Length<=4)
	    {
	        // CheckKeyword replaces every listed word with ****, so any * in the result counts as
	        // a hit, including a * the user typed.
	        RoleName.text=CheckKeyword(RoleName.text);
            if (RoleName.text.Contains("*"))
	        {
                if (CommonSingeData.mPlayer.NiceName != null)
                {
                    RoleName.text = CommonSingeData.mPlayer.NiceName;
                }
                else
                {
                    RoleName.text = ToolData.name;
                }
                Okview.SetActive(true);
	            tf.text = "存在敏感词，请重新输入！";	            
	        }
            else
	        {
                // Passes the name to GameController.NetNewName, then stores it in ToolData.name
                // and the player's NiceName so OnEnable shows it next time.
                GameController.GetInstance().NetNewName(RoleName.text);
                ToolData.name = RoleName.text;
                CommonSingeData.mPlayer.NiceName = RoleName.text;
                ToolData.name = RoleName.text;
                print("dasd");
                Okview.SetActive(true);
                tf.text = "修改成功！";	       
                
	        }	        
	    }
        else
        {
            if (CommonSingeData.mPlayer.NiceName != null)
            {
                RoleName.text = CommonSingeData.mPlayer.NiceName;
            }
            else
            {
                RoleName.text = ToolData.name;
            }
            Okview.SetActive(true);
            tf.text = "修改失败！";	
        }
        
    }		
    private void tsButOnClick(GameObject okss)
    {
        Okview.SetActive(false);
    }
    public static string CheckKeyword(string strText)
    {
        // Loads the word list from the Data/bad resource on every call; words are separated by the
        // letter f. The loop bound skips the last piece; for example, "aafbbf" splits into "aa",
        // "bb" and "", and only "aa" and "bb" are replaced.
        string badString = ResourceManager.getInstance().LoadText("Data/bad", ResourceManager.ResourceLocation.Resource);
        string[] bad = badString.Split('f');
        for (int i = 0; i < bad.Length - 1; i++)
        {
            strText = strText.Replace(bad[i], "****");
        }
        return strText;
    }
}
