/*
 * Runs the role choice screen. Open builds and pushes the view, hooks its shortcut callback,
 * restores normal time and crossfades the role to the "DaiJi" clip. Back plays the move-back clips
 * and returns to the Home model after 0.7 s. Next plays the move-right clips and switches to the
 * FlyMotorChange model after 0.7 s. Start caches RunCamera and Runner by name.
 */
using UnityEngine;

public class RoleChangeModel : AbsModel
{
    public enum RoleChangeShortcut
    {
        Back,
        Next
    }

    private GameObject Camera;
    public GameObject runObj;
    public override void Init()
    {

    }
    void Start()
    {
        Camera = GameObject.Find("RunCamera");
        runObj = GameObject.Find("Runner");
    }
    public override void Open()
    {
        GameObject lView = NewView("Prefab/UI/View/GameRoleChange");
        ViewGameRoleChange iViewGameRoleChange = lView.GetComponent<ViewGameRoleChange>();
        if (iViewGameRoleChange != null)
        {
            iViewGameRoleChange.CommandShortcut = CommandShortcut;
        }
        AddView(lView, iViewGameRoleChange.mFloatView);
        // Normal time is needed so the crossfade and the later Invoke delays advance.
        Time.timeScale = 1;
        runObj.GetComponent<Runner>().iUIRole.animation.CrossFade("DaiJi");
        Time.timeScale = 1f;
    }
    /// <summary>
    /// 静止状态
    /// </summary>
    private void PlayIdle()
    {
        runObj.GetComponent<Runner>().iUIRole.animation.CrossFade("DaiJi");
    }
    public override void Close()
    {
        CloseView();
    }
    public void CommandShortcut(int aType)
    {
        if (aType == (int)RoleChangeShortcut.Back)
        {
            CloseView();
            runObj.animation.Play("RoleMoveBack");
            Camera.animation.Play("CameraMoveBack");
            // Invoke calls by name, so this string must match the method name BackHoem exactly.
            Invoke("BackHoem", 0.7f);

        }
        else if (aType == (int)RoleChangeShortcut.Next)
        {
            CloseView();
            runObj.GetComponent<Runner>().iUIRole.animation.Play("Run0");
            runObj.animation.Play("RoleMoveR");
            Camera.animation.Play("CameraMoveR");
            // This is how the flow reaches FlyMotorChangeModel, whose Back path returns here.
            Invoke("GoFlyChange", 0.7f);
        }
    }
    public void BackHoem()
    {       
         GameController.GetInstance().SetModel(GameController.GetInstance().Home);
  
    }
    public void GoFlyChange()
    {
        GameController.GetInstance().SetModel(GameController.GetInstance().FlyMotorChange);
    }
   

}
