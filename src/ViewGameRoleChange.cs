/*
 * Runs a character-selection screen. Awake wires the NGUI click handlers. Open finds the scene
 * object named "Runner" and, when ToolData.role is set, switches the shown character to its
 * "Role2" child. A switch shows one of the "Role1"/"Role2" children, hides the other, repoints the
 * Runner component's iUIRole, HuaBanObj and two huabingxie references at parts inside the chosen
 * child, then sends "startRoleFire". ToolData.role and the static cr record the choice (false and
 * 1 for Role1, true and 2 for Role2). Other buttons open overlay panels with a mask from zhezhao.
 * Open must run before any handler that reads runObj.
 */
using UnityEngine;

public class ViewGameRoleChange : AbsView {

    /// <summary>
    /// Open gives each non-null entry its array index as the UIEventListener parameter, so
    /// ViewShortcut can pass that index to CommandShortcut.
    /// </summary>
    public GameObject[] mShortcutModel;
    /// <summary>
    /// Receives the index of a clicked shortcut; while it is null, shortcut clicks do nothing.
    /// </summary>
    public CommandShortcutDelegate CommandShortcut;
    public GameObject Next;
    public GameObject Back;
    public GameObject OME;
    public GameObject Level;
    public GameObject Ranking;
    public GameObject GameUpgrade;
    public GameObject GameRanking;
    public GameObject GameRiche;
    GameObject Role;
    public GameObject Item0;
    public GameObject Item1;
    public GameObject Item2;
    public GameObject Item3;
    public UISprite[] xz;
    public GameObject[] roleModel;
    public Runner mRunner;
    private GameObject runObj;
    public GameObject moveleft;
    public GameObject moveright;
    public GameObject scrollview;
    public GameObject[] zhezhao;
    private GameObject Camera;
    public int flag;
    private Color tempColorAnt;
    public static string iMyBestScore;
    private GameObject tempObj;
    public Transform HuaBanParent;
    public GameObject Buy;
    public UILabel GoldNum;
    public GameObject RoleFire;
    public GameObject btn1;
    public GameObject btn2;
    public GameObject spr1;
    public GameObject spr2;
    private bool flagX;
    public UILabel roleName;
    private int flagMoto = -1;
    /// <summary>
    /// Static code for the chosen character: 1 while Role1 is shown, 2 while Role2 is shown. Open
    /// and changeButtononClick set it.
    /// </summary>
    public static int cr = 1;

	// Use this for initialization
	void Start () {

	}
	/// <summary>
	/// Each of these five methods cross-fades the current iUIRole's legacy Animation to one named
	/// clip. They depend on runObj having been set by Open.
	/// </summary>
	void niuzai ()
    {
        this.runObj.GetComponent<Runner>().iUIRole.animation.CrossFade("NiuZaiKu");
    }
    void fenhong()
    {
        this.runObj.GetComponent<Runner>().iUIRole.animation.CrossFade("FenHongKuZi");
    }
    void tangzhuang()
    {
        this.runObj.GetComponent<Runner>().iUIRole.animation.CrossFade("TangZhuang");
    }
    void wukong()
    {
        this.runObj.GetComponent<Runner>().iUIRole.animation.CrossFade("WuKong");
    }
    void roleXunHuan()
    {
        this.runObj.GetComponent<Runner>().iUIRole.animation.CrossFade("RoleXunHuan");
    }
    void Awake()
    {
        // Handlers are registered here so they exist before the view opens. The shortcut models
        // are wired later, in Open.
        UIEventListener.Get(Buy).onClick = BuyonClick;
        UIEventListener.Get(Level).onClick = LevelonClick;
        UIEventListener.Get(Ranking).onClick = RankingonClick;
        UIEventListener.Get(OME).onClick = RicheButtononClick;
        UIEventListener.Get(OME).onClick = RicheButtononClick;
        UIEventListener.Get(btn1).onClick = changeButtononClick;
        UIEventListener.Get(btn2).onClick = changeButtononClick;
        UIEventListener.Get(moveleft).onClick = MoveleftButtononClick;
    }
    public override void Open(bool aAnimation = true)
    {
        base.Open(aAnimation);
        // The runner and camera are looked up by name each time the view opens, rather than taken
        // from inspector fields.
        this.runObj = GameObject.Find("Runner");
        this.Camera = GameObject.Find("RunCamera");
        this.tempObj = this.runObj;
        // Searches the runner's hierarchy for a transform named Bip01 and overwrites any value
        // assigned in the inspector.
        this.HuaBanParent = CommonFunction.FindChild(this.runObj.transform, "Bip01");
        for (int i = 0; i < mShortcutModel.Length; i++)
        {
            if (mShortcutModel[i] != null)
            {
                // Storing i as the listener parameter lets one shared handler tell the shortcuts
                // apart.
                UIEventListener.Get(mShortcutModel[i]).parameter = i;
                UIEventListener.Get(mShortcutModel[i]).onClick = ViewShortcut;
            }
        }
        // Restores a saved choice of Role2 on open. When ToolData.role is false nothing is
        // switched here, so whichever child is already active in the scene stays.
        if (ToolData.role)
        {
            print("111111");
            roleName.text = "视视"; cr = 2;
            spr1.SetActive(false);
            spr2.SetActive(true);
            // Role2 is activated before the lookups below, so the runner's references end up
            // pointing at the model now shown.
            runObj.transform.Find("Role2").gameObject.SetActive(true);
            runObj.transform.Find("Role1").gameObject.SetActive(false);
            this.tempObj = this.runObj;
            this.runObj.GetComponent<Runner>().iUIRole = CommonFunction.FindChild(this.tempObj.transform, "Role2").gameObject;
            this.runObj.GetComponent<Runner>().HuaBanObj = CommonFunction.FindChild(CommonFunction.FindChild(this.tempObj.transform, "Role2"), "Object004").gameObject;
            this.runObj.GetComponent<Runner>().LTanTiaoXieObj = CommonFunction.FindChild(CommonFunction.FindChild(this.tempObj.transform, "Role2").transform, "huabingxie_01").gameObject;
            this.runObj.GetComponent<Runner>().RTanTiaoXieObj = CommonFunction.FindChild(CommonFunction.FindChild(this.tempObj.transform, "Role2").transform, "huabingxie_02").gameObject;
            // SendMessage calls startRoleFire on the runner's components only after all four
            // references above have been updated.
            this.runObj.SendMessage("startRoleFire");

        }

    }
    void Update()
    {
        // Rewrites the gold total every frame, so any change to ToolData.goldAll appears without
        // an explicit refresh.
        this.GoldNum.text = ToolData.goldAll.ToString();
    }
    public void ViewShortcut(GameObject aSM)
    {
        if (CommandShortcut != null)
        {
            // The parameter is the index stored in Open; the cast expects it to have been stored
            // as an int.
            int id = (int)UIEventListener.Get(aSM).parameter;
            CommandShortcut(id);
        }
    }
    public override void Recover(bool aAnimation = true)
    {
        base.Recover(aAnimation);

    }
    public void LevelonClick(GameObject Level)
    {
        // Shows the upgrade panel with mask zhezhao[0]. Each panel uses its own mask index: 0 for
        // upgrade, 1 for ranking, 2 for the panel opened by OME.
        GameUpgrade.SetActive(true);
        zhezhao[0].SetActive(true);
        GameUpgrade.GetComponent<TweenRotation>().PlayForward();
        zhezhao[0].GetComponent<TweenAlpha>().PlayForward();
    }
    public void BuyonClick(GameObject Buy)
    {
        // The parameter shadows the Buy field, so this hides the clicked button and reveals the
        // Level button.
        Level.SetActive(true);
        Buy.SetActive(false);
    }
    public void RankingonClick(GameObject Ranking)
    {
        GameRanking.SetActive(true);
        zhezhao[1].SetActive(true);
        GameRanking.GetComponent<TweenRotation>().PlayForward();
        zhezhao[1].GetComponent<TweenAlpha>().PlayForward();
    }

    public void RicheButtononClick(GameObject OME)
    {
        GameRiche.SetActive(true);
        // Hides the current character model while this panel is shown. Activating a role child in
        // changeButtononClick shows it again.
        this.runObj.GetComponent<Runner>().iUIRole.SetActive(false); ;
        zhezhao[2].SetActive(true);
        GameRiche.GetComponent<TweenRotation>().PlayForward();
        zhezhao[2].GetComponent<TweenAlpha>().PlayForward();
    }


    public void MoveleftButtononClick(GameObject Moveleft)
    {
        // Scrolls the list 165 units left per click, but only while its x is above -330. For
        // example, starting from x = 0, two clicks reach 0 → -165 → -330, and further clicks do
        // nothing.
        if (scrollview.transform.localPosition.x > -330)
        {
            scrollview.GetComponent<UIScrollView>().MoveRelative(new Vector3(-165, 0, 0));
        }
    }
    public void changeButtononClick(GameObject btn)
    {
        // Both selection highlights are cleared first, so after the branch only the one it turns
        // on is visible.
        spr1.SetActive(false);
        spr2.SetActive(false);
        // Any clicked object not named btn1 selects Role2, which covers btn2.
        if (btn.name == "btn1")
        {
            // ToolData.role and cr are set together, so a later Open restores this same choice.
            roleName.text = "乐乐"; ToolData.role = false;cr=1;
            spr1.SetActive(true);
            runObj.transform.Find("Role1").gameObject.SetActive(true);
            runObj.transform.Find("Role2").gameObject.SetActive(false);
            this.tempObj = this.runObj;
            this.runObj.GetComponent<Runner>().iUIRole = CommonFunction.FindChild(this.tempObj.transform, "Role1").gameObject;
            this.runObj.GetComponent<Runner>().HuaBanObj = CommonFunction.FindChild(CommonFunction.FindChild(this.tempObj.transform, "Role1"), "Object004").gameObject;
            this.runObj.GetComponent<Runner>().LTanTiaoXieObj = CommonFunction.FindChild(CommonFunction.FindChild(this.tempObj.transform, "Role1").transform, "huabingxie_01").gameObject;
            this.runObj.GetComponent<Runner>().RTanTiaoXieObj = CommonFunction.FindChild(CommonFunction.FindChild(this.tempObj.transform, "Role1").transform, "huabingxie_02").gameObject;
            this.runObj.SendMessage("startRoleFire");
           
            
        }
        else
        {
            roleName.text = "视视"; ToolData.role = true; cr=2;
            spr2.SetActive(true);
            runObj.transform.Find("Role2").gameObject.SetActive(true);
            runObj.transform.Find("Role1").gameObject.SetActive(false);
            this.tempObj = this.runObj;
            this.runObj.GetComponent<Runner>().iUIRole = CommonFunction.FindChild(this.tempObj.transform, "Role2").gameObject;
            this.runObj.GetComponent<Runner>().HuaBanObj = CommonFunction.FindChild(CommonFunction.FindChild(this.tempObj.transform, "Role2"), "Object004").gameObject;
            this.runObj.GetComponent<Runner>().LTanTiaoXieObj = CommonFunction.FindChild(CommonFunction.FindChild(this.tempObj.transform, "Role2").transform, "huabingxie_01").gameObject;
            this.runObj.GetComponent<Runner>().RTanTiaoXieObj = CommonFunction.FindChild(CommonFunction.FindChild(this.tempObj.transform, "Role2").transform, "huabingxie_02").gameObject;
            this.runObj.SendMessage("startRoleFire");
        }
        // Both branches end by fading the new model to the DaiJi clip.
        this.runObj.GetComponent<Runner>().iUIRole.animation.CrossFade("DaiJi");
    }

    /// <summary>
    /// Signature of CommandShortcut; the int is the shortcut's index in mShortcutModel.
    /// </summary>
    public delegate void CommandShortcutDelegate(int aID);
}
