/*
 * Runs the fly-motor choice screen. Open builds the view from its prefab, hooks the view's
 * shortcut callback to CommandShortcut and pushes the view. Back plays the runner and camera
 * move-left clips, then after 0.7 s switches to the RoleChange model. Next hides the view's
 * upgrade child, closes the view and starts the run after 0.1 s. Start looks the scene objects up
 * by name, so they must exist before any shortcut fires.
 */
using UnityEngine;

public class FlyMotorChangeModel : AbsModel
{
    public enum FlyMotorChangeShortcut
    {
        Back,
        Next,

    }

    int flag = 0;
    private GameObject Camera;
    private GameObject runObj;
    private GameObject Motuo;
    private GameObject viewObj;
    public override void Init()
    {

    }
    void Start()
    {
        Camera = GameObject.Find("RunCamera");
        runObj = GameObject.Find("Runner");

        Motuo = GameObject.Find("Motuo");
    }
    public override void Open()
    {
        GameObject lView = NewView("Prefab/UI/View/GameFlyMotorChange");
        ViewGameFlyMotorChange iViewGameFlyMotorChange = lView.GetComponent<ViewGameFlyMotorChange>();

        this.viewObj = lView;
        if (iViewGameFlyMotorChange != null)
        {
            // The view reports an int that is compared against the FlyMotorChangeShortcut values.
            iViewGameFlyMotorChange.CommandShortcut = CommandShortcut;
        }
        AddView(lView, iViewGameFlyMotorChange.mFloatView);
    }
    public override void Close()
    {
        CloseView();
    }
    public void CommandShortcut(int aType)
    {
        if (aType == (int)FlyMotorChangeShortcut.Back)
        {
            CloseView();
            runObj.GetComponent<Runner>().HuaBanObj.SetActive(false);
            runObj.GetComponent<Runner>().iUIRole.animation.Play("Run0");
            runObj.animation.Play("RoleMoveL");
            Camera.animation.Play("CameraMoveL");
            // Invoke calls by method name after scaled time, so with Time.timeScale at 0 the
            // switch would never happen.
            Invoke("qie", 0.7f);
        }
        else if (aType == (int)FlyMotorChangeShortcut.Next)
        {
            
            // viewObj holds the view created in Open. This child is hidden before the view closes.
            CommonFunction.FindChild(viewObj.transform, "GameUpgrade").gameObject.SetActive(false);
            CloseView();
            Invoke("GoRun", 0.1f);
        }
    }
    private void qie()
    {

        GameController.GetInstance().SetModel(GameController.GetInstance().RoleChange);
    }

    private void kaichang()
    {
        // This chain plays two camera clips and reaches GoRun 2.5 + 2 + 0.4 = 4.9 s after kaichang
        // is called.
        Invoke("CameraM", 2.5f);
    }
    private void CameraM()
    {
        Camera.animation.Play("CameraMoverJ");
        Invoke("JB", 2);
    }
    private void JB()
    {
        Camera.animation.Play("CameraMoveJB");
        Invoke("GoRun", 0.4f);
    }

    public void GoRun()
    {
        // ViewGameEnd's retry undoes these two settings by stopping iEMAS[0] and unmuting
        // iEMAS[1].
        GameController.GetInstance().iEMAS[0].Play();
        GameController.GetInstance().iEMAS[1].mute = true;    
        Time.timeScale = 1;
        GameController.GetInstance().GoRun();
        // Clears the runner's rotation, then turns the model child named by
        // ToolData.NewRunModelName 90 degrees about its local Y axis.
        runObj.transform.eulerAngles = new Vector3(0, 0, 0);
        runObj.transform.localEulerAngles = new Vector3(0, 0, 0);
        runObj.transform.Find(ToolData.NewRunModelName).transform.localEulerAngles = new Vector3(0, 90, 0);
    }  

}
