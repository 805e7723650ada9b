/*
 * Places a rig transform at an offset from a target on each LateUpdate, then drags a separate
 * camera after that rig, damping each followed axis and easing the camera's local angles toward
 * set values. Where the rig goes depends on shared flags in ToolData. iZuoYouMove picks a lateral
 * mode (1, 2 or 0) whose z stops following past ZuoYouDif and eases back on return to 1.
 * iShangMove lowers the rig by up to ShangDif. The runner's state from GameController picks the
 * jump, fly or normal vertical rule. Update first handles IAP.buyInfo codes and runs the shake, so
 * by LateUpdate a shake already owns the camera's rotation and the angle easing stands aside.
 */
using UnityEngine;

public class FollowCameraControl : MonoBehaviour
{
    /// <summary>
    /// Set by Shake and cleared only by StopShake; while true, LateUpdate leaves the camera's
    /// angles alone so the jitter written in UpdateShake is not eased away.
    /// </summary>
    bool mIsShake = false;
    /// <summary>
    /// Camera rotation captured when a shake starts from rest; every jitter frame is built around
    /// it, so a second Shake during a running one keeps the first captured rotation.
    /// </summary>
    Quaternion mShakeOQ;
    /// <summary>
    /// Half-width of the random range added to each quaternion component; it shrinks by mShakeDecay
    /// per second.
    /// </summary>
    float mShakeIntensity = 1f;
    /// <summary>
    /// Seconds of shake left; counts down in UpdateShake, and the shake stops once it is no longer
    /// above zero.
    /// </summary>
    float mShakeDuring = 0f;
    /// <summary>
    /// Intensity lost per second, chosen in Shake so intensity reaches zero just as the duration
    /// runs out.
    /// </summary>
    float mShakeDecay;

    //摄像机挂载的目标
    public Camera mCamera;
    //摄像机缓存的距离 初始位置 跟随必用
    Vector3 mCameraDisCache = Vector3.zero;
    //事件跟随时间值 0表示直接跟随 否则平滑动画跟随对应目标参数
    public Vector3 mCameraDampTime = Vector3.zero;
    //镜头的差值的速度
    public Vector3 mCameraDampAngleTime;//角度
    /// <summary>
    /// SmoothDamp velocities for the camera's x, y and z; they must persist between frames, and
    /// Reset zeroes them so a new follow starts from rest.
    /// </summary>
    Vector3 mCameraDampV = Vector3.zero;
    /// <summary>
    /// SmoothDampAngle velocities for the camera's local angles, kept and reset the same way.
    /// </summary>
    Vector3 mCameraDampAngleV = Vector3.zero;
    //镜头的旋转速度
    public float mCameraEulerAngleSpeed;
    /// <summary>
    /// Only its y component is used, as the velocity for the rig's own vertical SmoothDamp in the
    /// jump and normal branches.
    /// </summary>
    Vector3 mCameraDampYV = Vector3.zero;
    //下边为跟随参数
    public bool mIsFollow;
    /// <summary>
    /// Per-axis follow flags for the camera. On an axis that is not followed the camera is still
    /// carried by the cached offset, so it moves rigidly with the rig instead of closing the gap.
    /// </summary>
    public bool mIsFollowX;
    public bool mIsFollowY;
    public bool mIsFollowZ;

    public Transform target; //跟随对象
    /// <summary>
    /// Subtracted from the target's position, so the rig sits at target minus this vector, e.g.
    /// target (10, 0, 0) and mTargetDis (6, -2, 0) give (4, 2, 0).
    /// </summary>
    public Vector3 mTargetDis; //摄像跟随对象的距离
    public Vector3 mTargetEulerAngles;//摄像跟随对象的角度值

    //归位参数
    public Vector3 mDefPos; //归为时位置参数
    public Vector3 mDefEulerAngles; //归位时的欧拉角度

    /// <summary>
    /// Tracks the rig's z while iZuoYouMove is 2; while it stays at or below ZuoYouDif the rig
    /// follows the target in z, and once above it the rig's z is held.
    /// </summary>
    public float tempZuo = 0;
    /// <summary>
    /// Same role as tempZuo for iZuoYouMove 0, but on the negative side, so the limit test uses its
    /// negation.
    /// </summary>
    public float tempYou = 0;
    /// <summary>
    /// Z used while easing back to mode 1 after mode 2 or 0; stored as a non-negative distance for
    /// both sides (negated for mode 0) so one &gt;= 0 test detects when the target has crossed back
    /// past zero.
    /// </summary>
    public float tempZhong = 0;
    /// <summary>
    /// Copy of ToolData.iZuoYouMove taken each LateUpdate, public so the current mode can be seen
    /// on the component.
    /// </summary>
    public float tZuoYouMove = 0;
    /// <summary>
    /// Lateral mode of the previous frame; mode 1 reads it to know whether it is still returning
    /// from 2 or 0.
    /// </summary>
    private int LastZuoYouMove;

    /// <summary>
    /// Grows by 4 per second while iShangMove is 1, up to about ShangDif, and is subtracted from
    /// the rig's y.
    /// </summary>
    public float tempShang = 0;
    /// <summary>
    /// Drop still applied while returning from iShangMove 1; starts at the last tempShang and falls
    /// by 4 per second until negative.
    /// </summary>
    public float tempZhongShang = 0;
    /// <summary>
    /// Becomes 1 after any frame with iShangMove 1, and goes back to 0 once the return drop has run
    /// out.
    /// </summary>
    private int LastShangMove = 0;
    private float ZuoYouDif = 0;  //向左向右移动距离判定,动之前要改
    /// <summary>
    /// Used in place of mTargetDis.x whenever ifFlyFollow is true in the lateral step.
    /// </summary>
    private float FlyDif = 0;  //飞行时摄像机的水平距离
    private float ShangDif = 0; //向上移动距离判定,动之前要改
    private float ZuoYouMoveSpeed = 0;
    private float ZuoYouMoveSpeed2 = 0;
    /// <summary>
    /// Subtracted from the target's y in the jump branch; Start makes it negative, which places the
    /// rig above the target, e.g. target y 2 gives an aim of 3.372.
    /// </summary>
    private float TanTiaoDif = 0;  //摄像机探跳高度

    /// <summary>
    /// Puts the lateral and vertical trackers into a resting state; the return counters are not
    /// read until a mode change, since LastZuoYouMove starts at 1 and LastShangMove at 0.
    /// </summary>
    void Start()
    {
        // Start writes the shared mode itself, so any value set in ToolData before this component
        // starts is replaced by mode 1.
        ToolData.iZuoYouMove = 1;
        ZuoYouDif = 1.5f;
        ShangDif = 1.254f;
        tempZuo = 0;
        tempYou = 0;
        tempZhong = ZuoYouDif;
        LastZuoYouMove = 1;
        tempShang = 0;
        tempZhongShang = ShangDif;
        LastShangMove = 0;
        FlyDif = 3.2069402f;
        ZuoYouMoveSpeed = 5f;
        ZuoYouMoveSpeed2 = 5f;
        TanTiaoDif = -1.372024f;
    }

    /// <summary>
    /// Runs before LateUpdate in the same frame, so money, flags and the shake rotation changed
    /// here are in place before the rig and camera are placed.
    /// </summary>
    void Update()
    {
         
        // Each handled code acts once: after acting it overwrites IAP.buyInfo with a string that
        // matches no case, so later frames fall to default until a new code is written.
        switch(IAP.buyInfo)
        {
             
            case "false":

                print("1232213213213213");
                IAP.buyInfo = "adsasdasdsadsa";
                break;
            // Code 1 adds 1000 and also sets ViewGameNew.t and CommonData.RideTeach; codes 2 to 5
            // only add 1000, 5000, 12000 and 50000. Each amount goes to both CommonSingeData's
            // money and ToolData.goldAll, so the two totals change together.
            case "1":
                
                // Reads then writes the stored money, so the amount is added to whatever value
                // CommonSingeData returns at that moment.
                CommonSingeData.SetMoney(CommonSingeData.Money() + 1000);
                ToolData.goldAll = ToolData.goldAll + 1000;
                ViewGameNew.t = true;
                CommonData.RideTeach = true;
                print(ToolData.goldAll);
                IAP.buyInfo = "adsasdasdsadsa";
                print("1111111111111111111111111111111111111111111111111111111111111111111");
                break;
            case "2":
               
                CommonSingeData.SetMoney(CommonSingeData.Money() + 1000);
                ToolData.goldAll = ToolData.goldAll + 1000;

                IAP.buyInfo = "adsasdasdsadsa";
                break;
            case "3":
                CommonSingeData.SetMoney(CommonSingeData.Money() + 5000);
                ToolData.goldAll = ToolData.goldAll + 5000;
                IAP.buyInfo = "adsasdasdsadsa";
                break;
            case "4":
                CommonSingeData.SetMoney(CommonSingeData.Money() + 12000);
                ToolData.goldAll = ToolData.goldAll + 12000;
                IAP.buyInfo = "adsasdasdsadsa";
                break;
            case "5":
                CommonSingeData.SetMoney(CommonSingeData.Money() + 50000);
                ToolData.goldAll = ToolData.goldAll + 50000;
                IAP.buyInfo = "adsasdasdsadsa";
                break;
            // Codes 6 and 7 add no money; they only set ViewGameUpgrade.open or ViewGameOver.pay.
            case "6":
                ViewGameUpgrade.open = true;
                IAP.buyInfo = "adsasdasdsadsa";
                break;
            case "7": 
                ViewGameOver.pay = true;
                IAP.buyInfo = "adsasdasdsadsa";
                break;
            // Any other value, including the reset string, is left untouched.
            default:
               
                break;
        }




        // Called every frame, also while paused, so a pause can cancel a running shake.
        UpdateShake();
    }
   
    /// <summary>
    /// Three stages each frame. The lateral step fixes the rig's x, y and z from the target and
    /// iZuoYouMove. The vertical step may then rewrite the position from iShangMove. Finally the
    /// camera is moved after the rig and its angles are eased. In every branch x comes from target
    /// x minus mTargetDis.x (or FlyDif), so only y and z carry state across frames.
    /// </summary>
    void LateUpdate()
    {

        // Returns before any state changes when following is off, the target is missing or
        // destroyed (Unity's object bool check), or time is paused; the mode trackers keep their
        // last values until play resumes.
        if (!mIsFollow || !target || Time.timeScale <= 0) return;

        tZuoYouMove = ToolData.iZuoYouMove;
        // Mode 1 behaviour depends on the previous frame's mode: straight follow if it was already
        // 1, otherwise an eased return from the side it came from.
        if (ToolData.iZuoYouMove == 1)
        {
            // Settled follow: z sits at target z minus mTargetDis.z, and the side trackers are
            // cleared so a later switch to 2 or 0 starts following again from zero.
            if(LastZuoYouMove == 1)
            {
                tempZuo = 0;
                tempYou = 0;
                // Vertical rule by runner state. In jump-like states y is held, or, when
                // ToolData.bTanTiaoXie is set, eased over 0.3 s to a point above the target. When
                // flying, y snaps to the offset and x uses FlyDif. Otherwise y eases to the offset
                // over 0.1 s. The same three-way choice repeats in every lateral branch below.
                if(ifFallFollow())
                {
                    if(ToolData.bTanTiaoXie)
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                              , Mathf.SmoothDamp(this.transform.position.y, target.position.y - TanTiaoDif, ref mCameraDampYV.y, 0.3f)
                                              , target.position.z - mTargetDis.z);
                    }
                    else
                    {
                        // Holding the current y keeps the rig from following the target's height
                        // during the jump.
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                              , this.transform.position.y
                                              , target.position.z - mTargetDis.z);
                    }
                    
                }
                else if(ifFlyFollow())
                {
                    transform.position = new Vector3(target.position.x - FlyDif
                                              , target.position.y - mTargetDis.y
                                              , target.position.z - mTargetDis.z);
                }
                else
                {
                    transform.position = new Vector3(target.position.x - mTargetDis.x
                                              , Mathf.SmoothDamp(this.transform.position.y, target.position.y - mTargetDis.y, ref mCameraDampYV.y, 0.1f)
                                              , target.position.z - mTargetDis.z);
                }



            }
            else if(LastZuoYouMove == 2)
            {
                // Returning from mode 2: while tempZhong is non-negative, the rig's z is either
                // held (target still beyond ZuoYouDif) or follows the target, so the rig rejoins
                // the target's z once it is back within range.
                if(tempZhong >= 0f)
                {
                    // Example with ZuoYouDif 1.5: a target z offset of 2.0 keeps the rig's current
                    // z, 1.2 moves the rig to 1.2, and -0.1 makes tempZhong negative so the next
                    // frame ends the return.
                    if(ZuoYouDif < (target.position.z - mTargetDis.z))
                    {
                        tempZhong = this.transform.position.z;
                    }
                    else
                    {
                        tempZhong = target.position.z - mTargetDis.z;
                    }
                    if (ifFallFollow())
                    {
                        if (ToolData.bTanTiaoXie)
                        {
                            transform.position = new Vector3(target.position.x - mTargetDis.x
                                                  , Mathf.SmoothDamp(this.transform.position.y, target.position.y - TanTiaoDif, ref mCameraDampYV.y, 0.3f)
                                                  , tempZhong);
                        }
                        else
                        {
                            transform.position = new Vector3(target.position.x - mTargetDis.x
                                                  , this.transform.position.y
                                                  , tempZhong);
                        }
                        
                    }
                    else if(ifFlyFollow())
                    {
                        transform.position = new Vector3(target.position.x - FlyDif
                                                   , target.position.y - mTargetDis.y
                                                   , tempZhong);
                    }
                    else
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                                  , Mathf.SmoothDamp(this.transform.position.y, target.position.y - mTargetDis.y, ref mCameraDampYV.y, 0.1f)
                                                  , tempZhong);
                    }
                }
                else
                {
                    // The target has crossed back below zero, so the return is over; z is held for
                    // this one frame and mode 1 follows fully from the next.
                    LastZuoYouMove = 1;
                    if (ifFallFollow())
                    {
                        if (ToolData.bTanTiaoXie)
                        {
                            transform.position = new Vector3(target.position.x - mTargetDis.x
                                                  , Mathf.SmoothDamp(this.transform.position.y, target.position.y - TanTiaoDif, ref mCameraDampYV.y, 0.3f)
                                                  , this.transform.position.z);
                        }
                        else
                        {
                            transform.position = new Vector3(target.position.x - mTargetDis.x
                                                  , this.transform.position.y
                                                  , this.transform.position.z);
                        }



                    }
                    else if(ifFlyFollow())
                    {
                        transform.position = new Vector3(target.position.x - FlyDif
                                                   , target.position.y - mTargetDis.y
                                                   , this.transform.position.z);
                    }
                    else
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                                  , Mathf.SmoothDamp(this.transform.position.y, target.position.y - mTargetDis.y, ref mCameraDampYV.y, 0.1f)
                                                  , this.transform.position.z);
                    }
                }
                
            }
            else if(LastZuoYouMove == 0)
            {
                // Mirror of the mode 2 return for the negative side: distances are negated so the
                // same >= 0 and ZuoYouDif tests apply, and z is written back as -tempZhong.
                if(tempZhong >= 0f)
                {
                    // Example: a target z offset of -2.0 gives 2.0 > 1.5, so the rig's z is held;
                    // -1.0 makes tempZhong 1.0 and puts the rig at z -1.0.
                    if(ZuoYouDif < -(target.position.z - mTargetDis.z))
                    {
                        tempZhong = -this.transform.position.z;
                    }
                    else
                    {
                        tempZhong = -target.position.z + mTargetDis.z;
                    }
                    if (ifFallFollow())
                    {
                        if (ToolData.bTanTiaoXie)
                        {
                            transform.position = new Vector3(target.position.x - mTargetDis.x
                                                      , Mathf.SmoothDamp(this.transform.position.y, target.position.y - TanTiaoDif, ref mCameraDampYV.y, 0.3f)
                                                      , -tempZhong);
                        }
                        else
                        {
                            transform.position = new Vector3(target.position.x - mTargetDis.x
                                                      , this.transform.position.y
                                                      , -tempZhong);
                        }
                        

                    }
                    else if(ifFlyFollow())
                    {
                        transform.position = new Vector3(target.position.x - FlyDif
                                                   , target.position.y - mTargetDis.y
                                                   , -tempZhong);
                    }
                    else
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                                  , Mathf.SmoothDamp(this.transform.position.y, target.position.y - mTargetDis.y, ref mCameraDampYV.y, 0.1f)
                                                  , -tempZhong);
                    }


                }
                else
                {
                    // Same end of the return as after mode 2: hold z this frame and follow fully
                    // from the next.
                    LastZuoYouMove = 1;
                    if (ifFallFollow())
                    {
                        if (ToolData.bTanTiaoXie)
                        {
                            transform.position = new Vector3(target.position.x - mTargetDis.x
                                                  , Mathf.SmoothDamp(this.transform.position.y, target.position.y - TanTiaoDif, ref mCameraDampYV.y, 0.3f)
                                                  , this.transform.position.z);
                        }
                        else
                        {
                            transform.position = new Vector3(target.position.x - mTargetDis.x
                                                  , this.transform.position.y
                                                  , this.transform.position.z);
                        }
                        

                    }
                    else if(ifFlyFollow())
                    {
                        transform.position = new Vector3(target.position.x - FlyDif
                                                   , target.position.y - mTargetDis.y
                                                   , this.transform.position.z);
                    }
                    else
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                                  , Mathf.SmoothDamp(this.transform.position.y, target.position.y - mTargetDis.y, ref mCameraDampYV.y, 0.1f)
                                                  , this.transform.position.z);
                    }
                }
                
            }


        }
        else if (ToolData.iZuoYouMove == 2)
        {
            // Mode 2 lets the rig follow the target's z only up to about ZuoYouDif; past that the
            // rig's z freezes until the mode changes.
            LastZuoYouMove = 2;
            // tempZuo is the rig's z from the last following frame. Example: offsets 1.4 then 1.6
            // move the rig to 1.4 and 1.6; on the next frame 1.6 > 1.5, so the rig stays at 1.6
            // however far the target goes.
            if(tempZuo <= ZuoYouDif)
            {
                tempZuo = target.position.z - mTargetDis.z;
                // tempZhong records where the follow stopped, and the mode 1 return starts from
                // it.
                tempZhong = tempZuo;
                if (ifFallFollow())
                {
                    if (ToolData.bTanTiaoXie)
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                              , Mathf.SmoothDamp(this.transform.position.y, target.position.y - TanTiaoDif, ref mCameraDampYV.y, 0.3f)
                                              , tempZuo);
                    }
                    else
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                              , this.transform.position.y
                                              , tempZuo);
                    }
                    

                }
                else if(ifFlyFollow())
                {
                    transform.position = new Vector3(target.position.x - FlyDif
                                               , target.position.y - mTargetDis.y
                                               , tempZuo);
                }
                else
                {
                    transform.position = new Vector3(target.position.x - mTargetDis.x
                                                  , Mathf.SmoothDamp(this.transform.position.y, target.position.y - mTargetDis.y, ref mCameraDampYV.y, 0.1f)
                                                  , tempZuo);
                }
            }
            else
            {
                // If the rig's z is below ZuoYouDif, tempZuo takes that value so following resumes
                // on the next frame; while the rig is held past the limit this test stays false.
                if(this.transform.position.z < ZuoYouDif)
                {
                    tempZuo = this.transform.position.z;
                }
                if (ifFallFollow())
                {
                    if (ToolData.bTanTiaoXie)
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                                 , Mathf.SmoothDamp(this.transform.position.y, target.position.y - TanTiaoDif, ref mCameraDampYV.y, 0.3f)
                                                 , this.transform.position.z);
                    }
                    else
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                             , this.transform.position.y
                                             , this.transform.position.z);
                    }
                    

                }
                else if(ifFlyFollow())
                {
                    transform.position = new Vector3(target.position.x - FlyDif
                                               , target.position.y - mTargetDis.y
                                               , this.transform.position.z);
                }
                else
                {
                    transform.position = new Vector3(target.position.x - mTargetDis.x
                                                  , Mathf.SmoothDamp(this.transform.position.y, target.position.y - mTargetDis.y, ref mCameraDampYV.y, 0.1f)
                                                  , this.transform.position.z);
                }


            }
            
        }
        else if (ToolData.iZuoYouMove == 0)
        {
            // Mode 0 is mode 2 on the negative side: tempYou holds a negative z, and the limit is
            // tested on its negation.
            LastZuoYouMove = 0;
            if (-tempYou <= ZuoYouDif)
            {
                tempYou = target.position.z - mTargetDis.z;
                // Stored negated so the mode 1 return can use the same non-negative test as after
                // mode 2.
                tempZhong = -tempYou;
                if (ifFallFollow())
                {
                    if (ToolData.bTanTiaoXie)
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                              , Mathf.SmoothDamp(this.transform.position.y, target.position.y - TanTiaoDif, ref mCameraDampYV.y, 0.3f)
                                              , tempYou);
                    }
                    else
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                              , this.transform.position.y
                                              , tempYou);
                    }
                    

                }
                else if(ifFlyFollow())
                {
                    transform.position = new Vector3(target.position.x - FlyDif
                                               , target.position.y - mTargetDis.y
                                               , tempYou);
                }
                else
                {
                    transform.position = new Vector3(target.position.x - mTargetDis.x
                                                  , Mathf.SmoothDamp(this.transform.position.y, target.position.y - mTargetDis.y, ref mCameraDampYV.y, 0.1f)
                                                  , tempYou);
                }
            }
            else
            {
                // Same resume check as in mode 2, with the sign flipped.
                if(-this.transform.position.z < ZuoYouDif)
                {
                    tempYou = this.transform.position.z;
                }
                if (ifFallFollow())
                {
                    if (ToolData.bTanTiaoXie)
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                               , Mathf.SmoothDamp(this.transform.position.y, target.position.y - TanTiaoDif, ref mCameraDampYV.y, 0.3f)
                                               , this.transform.position.z);
                    }
                    else
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                               , this.transform.position.y
                                               , this.transform.position.z);
                    }
                    

                }
                else if(ifFlyFollow())
                {
                    transform.position = new Vector3(target.position.x - FlyDif
                                               , target.position.y - mTargetDis.y
                                               , this.transform.position.z);
                }
                else
                {
                    transform.position = new Vector3(target.position.x - mTargetDis.x
                                                  , Mathf.SmoothDamp(this.transform.position.y, target.position.y - mTargetDis.y, ref mCameraDampYV.y, 0.1f)
                                                  , this.transform.position.z);
                }
            }
            
        }

        // The vertical step runs after the lateral one and rewrites the position again. It keeps
        // the z just chosen, except that in mode 1 the return-from-drop branches reset z to the
        // offset. Values of iShangMove other than 0 and 1 skip this step. Only the mode 1 case
        // with no drop pending has a fly branch; elsewhere x uses mTargetDis.x even while flying.
        if(ToolData.iShangMove  == 0)
        {
            // With no drop pending, the rig sits at the plain offset. Outside jump states this y
            // snap replaces the eased y that the lateral step produced.
            if(LastShangMove == 0)
            {
                tempShang = 0;
                if(ToolData.iZuoYouMove == 1)
                {
                    if (ifFallFollow())
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                  , this.transform.position.y
                                  , this.transform.position.z);

                    }
                    else if(ifFlyFollow())
                    {
                        transform.position = new Vector3(target.position.x - FlyDif
                                        , target.position.y - mTargetDis.y
                                        , this.transform.position.z);
                    }
                    else
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                              , target.position.y - mTargetDis.y
                                              , this.transform.position.z);
                    }
                    
                }
                else if(ToolData.iZuoYouMove == 2)
                {
                    if (ifFallFollow())
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                            , this.transform.position.y
                                            , this.transform.position.z);
                    }
                    else
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                            , target.position.y - mTargetDis.y
                                            , this.transform.position.z);
                    }
                    
                }
                else if(ToolData.iZuoYouMove == 0)
                {
                    if (ifFallFollow())
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                            , this.transform.position.y
                                            , this.transform.position.z);
                    }
                    else
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                            , target.position.y - mTargetDis.y
                                            , this.transform.position.z);
                    }
                    
                }
                
            }
            else if(LastShangMove == 1)
            {
                // Returning from a drop: the remaining drop shrinks by 4 per second. From 1.254 it
                // goes below zero after about 0.31 s, and the rig's y rises back toward the offset
                // meanwhile.
                if(tempZhongShang >= 0f)
                {
                    tempZhongShang = tempZhongShang - Time.deltaTime * 4f;
                    if(ToolData.iZuoYouMove == 1)
                    {
                        if (ifFallFollow())
                        {
                            transform.position = new Vector3(target.position.x - mTargetDis.x
                                                , this.transform.position.y
                                                , target.position.z - mTargetDis.z);
                        }
                        else
                        {
                            // This branch and the jump branch above it also set z to target z
                            // minus mTargetDis.z, unlike modes 2 and 0.
                            transform.position = (target.position - mTargetDis) - new Vector3(0, tempZhongShang, 0);
                        }
                        
                    }
                    else if(ToolData.iZuoYouMove == 2)
                    {
                        if (ifFallFollow())
                        {
                            transform.position = new Vector3(target.position.x - mTargetDis.x
                                                 , this.transform.position.y
                                                 , this.transform.position.z);
                        }
                        else
                        {
                            transform.position = new Vector3(target.position.x - mTargetDis.x
                                                 , target.position.y - mTargetDis.y - tempZhongShang
                                                 , this.transform.position.z);
                        }
                        
                    }
                    else if(ToolData.iZuoYouMove == 0)
                    {
                        if (ifFallFollow())
                        {
                            transform.position = new Vector3(target.position.x - mTargetDis.x
                                                 , this.transform.position.y
                                                 , this.transform.position.z);
                        }
                        else
                        {
                            transform.position = new Vector3(target.position.x - mTargetDis.x
                                                 , target.position.y - mTargetDis.y - tempZhongShang
                                                 , this.transform.position.z);
                        }
                       
                    }
                    
                }
                else
                {
                    // Drop used up: clear the flag and snap to the plain offset.
                    LastShangMove = 0;
                    if(ToolData.iZuoYouMove == 1)
                    {
                        if (ifFallFollow())
                        {
                            transform.position = new Vector3(target.position.x - mTargetDis.x
                                                , this.transform.position.y
                                                , target.position.z - mTargetDis.z);
                        }
                        else
                        {
                            transform.position = (target.position - mTargetDis);
                        }
                        
                    }
                    else if(ToolData.iZuoYouMove == 2)
                    {
                        if (ifFallFollow())
                        {
                            transform.position = new Vector3(target.position.x - mTargetDis.x
                                                  , this.transform.position.y
                                                  , this.transform.position.z);
                        }
                        else
                        {
                            transform.position = new Vector3(target.position.x - mTargetDis.x
                                                  , target.position.y - mTargetDis.y
                                                  , this.transform.position.z);
                        }
                        
                    }
                    else if(ToolData.iZuoYouMove == 0)
                    {
                        if (ifFallFollow())
                        {
                            transform.position = new Vector3(target.position.x - mTargetDis.x
                                                  , this.transform.position.y
                                                  , this.transform.position.z);
                        }
                        else
                        {
                            transform.position = new Vector3(target.position.x - mTargetDis.x
                                                  , target.position.y - mTargetDis.y
                                                  , this.transform.position.z);
                        }
                        
                    }
                    
                }
            }
        }
        else if(ToolData.iShangMove == 1)
        {
            // While iShangMove is 1 the rig is lowered step by step below the target offset;
            // tempZhongShang copies the drop so the return can start from it.
            LastShangMove = 1;
            // The drop grows by 4 per second. At 60 fps each frame adds about 0.067, so ShangDif
            // 1.254 is passed after about 19 frames. The frame that passes it uses the slightly
            // larger tempShang before the else branch settles on ShangDif exactly.
            if (tempShang <= ShangDif)
            {
                tempShang = tempShang + Time.deltaTime * 4f;
                tempZhongShang = tempShang;
                if (ToolData.iZuoYouMove == 1)
                {
                    if (ifFallFollow())
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                              , this.transform.position.y
                                              , this.transform.position.z);
                    }
                    else
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                              , target.position.y - mTargetDis.y - tempShang
                                              , this.transform.position.z);
                    }
                    
                }
                else if (ToolData.iZuoYouMove == 2)
                {
                    if (ifFallFollow())
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                                   , this.transform.position.y
                                                   , this.transform.position.z);
                    }
                    else
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                                   , target.position.y - mTargetDis.y - tempShang
                                                   , this.transform.position.z);
                    }

                }
                else if (ToolData.iZuoYouMove == 0)
                {
                    if (ifFallFollow())
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                                   , this.transform.position.y
                                                   , this.transform.position.z);
                    }
                    else
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                                   , target.position.y - mTargetDis.y - tempShang
                                                   , this.transform.position.z);
                    }

                }

            }
            else
            {
                // Drop complete: the rig stays ShangDif below the offset, while jump states still
                // hold y.
                if (ToolData.iZuoYouMove == 1)
                {
                    if (ifFallFollow())
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                           , this.transform.position.y
                                           , this.transform.position.z);
                    }
                    else
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                               , target.position.y - mTargetDis.y - ShangDif
                                               , this.transform.position.z);
                    }
                    
                }
                else if (ToolData.iZuoYouMove == 2)
                {
                    if (ifFallFollow())
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                           , this.transform.position.y
                                           , this.transform.position.z);
                    }
                    else
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                           , target.position.y - mTargetDis.y - ShangDif
                                           , this.transform.position.z);
                    }


                }
                else if (ToolData.iZuoYouMove == 0)
                {
                    if (ifFallFollow())
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                           , this.transform.position.y
                                           , this.transform.position.z);
                    }
                    else
                    {
                        transform.position = new Vector3(target.position.x - mTargetDis.x
                                           , target.position.y - mTargetDis.y - ShangDif
                                           , this.transform.position.z);
                    }


                }
               
            }



        }

        
        // Camera stage. mCameraDisCache is last frame's rig-to-camera offset. When it is zero and
        // the camera is not on the rig, the current gap is captured. Otherwise the camera is first
        // carried along by the rig's movement so it keeps last frame's offset.
        if (transform.position - mCamera.transform.position != Vector3.zero && mCameraDisCache == Vector3.zero)
            mCameraDisCache = transform.position - mCamera.transform.position;
        else
            mCamera.transform.position = transform.position - mCameraDisCache;

        // Start from the rig's own coordinates, so a followed axis with zero damp time snaps the
        // camera onto the rig.
        float tX = transform.position.x;
        float tY = transform.position.y;
        float tZ = transform.position.z;

        // On a followed axis with damping, SmoothDamp shrinks the offset each frame, so the camera
        // closes in on the rig; on an unfollowed axis the carried value stays, keeping the offset
        // constant.
        if (transform.position.x != mCamera.transform.position.x)
        {
            if (!mIsFollowX) tX = mCamera.transform.position.x;
            else if (mCameraDampTime.x > 0f)
                tX = Mathf.SmoothDamp(mCamera.transform.position.x, transform.position.x, ref mCameraDampV.x, mCameraDampTime.x);
        }
        if (transform.position.y != mCamera.transform.position.y)
        {
            if (!mIsFollowY) tY = mCamera.transform.position.y;
            else if (mCameraDampTime.y > 0f)
                tY = Mathf.SmoothDamp(mCamera.transform.position.y, transform.position.y, ref mCameraDampV.y, mCameraDampTime.y);
        }
        if (transform.position.z != mCamera.transform.position.z)
        {
            if (!mIsFollowZ) tZ = mCamera.transform.position.z;
            else if (mCameraDampTime.z > 0f)
                tZ = Mathf.SmoothDamp(mCamera.transform.position.z, transform.position.z, ref mCameraDampV.z, mCameraDampTime.z);
        }
        mCamera.transform.position = new Vector3(tX, tY, tZ);

        // Saved for the next frame's carry; on followed axes it tends to zero, on unfollowed ones
        // it stays as it was.
        mCameraDisCache = transform.position - mCamera.transform.position;

        // Angles ease toward mTargetEulerAngles only while no shake is running, since UpdateShake
        // sets the rotation directly.
        if (!mIsShake && mCamera.transform.localEulerAngles != mTargetEulerAngles)
        {
            // SmoothDampAngle takes the short way round, e.g. from 350 to 10 it moves up through
            // 360.
            mCamera.transform.localEulerAngles = new Vector3(Mathf.SmoothDampAngle(mCamera.transform.localEulerAngles.x, mTargetEulerAngles.x, ref mCameraDampAngleV.x, mCameraDampAngleTime.x),
                                                             Mathf.SmoothDampAngle(mCamera.transform.localEulerAngles.y, mTargetEulerAngles.y, ref mCameraDampAngleV.y, mCameraDampAngleTime.y),
                                                             Mathf.SmoothDampAngle(mCamera.transform.localEulerAngles.z, mTargetEulerAngles.z, ref mCameraDampAngleV.z, mCameraDampAngleTime.z));
        }


    }
    /// <summary>
    /// True only for the six jump, fall, tread and switch states of the runner, and only when
    /// ToolData.ifJumpFromHigh is false; with that flag set, those states use the normal eased y
    /// instead.
    /// </summary>
    private bool ifFallFollow()
    {
        if(GameController.GetInstance().Run.mRunner.iState == Runner.RunnerState.Jump
            || GameController.GetInstance().Run.mRunner.iState == Runner.RunnerState.JumpFall
             || GameController.GetInstance().Run.mRunner.iState == Runner.RunnerState.JumpFallGround
             || GameController.GetInstance().Run.mRunner.iState == Runner.RunnerState.Tread
             || GameController.GetInstance().Run.mRunner.iState == Runner.RunnerState.JumpFallSwitch
             || GameController.GetInstance().Run.mRunner.iState == Runner.RunnerState.Switch
            )
        {
            if(!ToolData.ifJumpFromHigh)
            {
                return true;
            }
           
        }
        return false;
    }
    /// <summary>
    /// True for the four fly states; the lateral step checks it after ifFallFollow, and the two
    /// state sets do not overlap.
    /// </summary>
    private bool ifFlyFollow()
    {
        if (GameController.GetInstance().Run.mRunner.iState == Runner.RunnerState.Fly
            || GameController.GetInstance().Run.mRunner.iState == Runner.RunnerState.Flying
             || GameController.GetInstance().Run.mRunner.iState == Runner.RunnerState.FlyingSwitch
              || GameController.GetInstance().Run.mRunner.iState == Runner.RunnerState.FlyFall
            )
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 重置
    /// </summary>
    public void Reset()
    {
        // Puts the rig back at its default local pose, and the camera exactly on it with the
        // default angles.
        transform.localPosition = mDefPos;
        transform.localEulerAngles = mDefEulerAngles;
        //归位后主摄像位置跟随
        mCamera.transform.position = transform.position;
        mCamera.transform.localEulerAngles = mDefEulerAngles;
        // Clearing the damping velocities and the cached offset makes the next LateUpdate start
        // from rest: the camera equals the rig, so it is carried with zero offset.
        mCameraDampV = Vector3.zero;
        mCameraDampAngleV = Vector3.zero;
        mCameraDisCache = Vector3.zero;
    }
    /// <summary>
    /// 晃动
    /// </summary>
    /// <param name="aDuring">持续时间</param>
    /// <param name="aIntensity">强度</param>
    public void Shake(float aDuring, float aIntensity)
    {
        // Only the first call of a shake captures the rotation; a repeated call while shaking
        // restarts duration and intensity but keeps the original rotation to jitter around.
        if (!mIsShake)
        {
            mIsShake = true;
            mShakeOQ = mCamera.transform.rotation;
        }
        mShakeDuring = aDuring;
        mShakeIntensity = aIntensity;
        // Example: Shake(0.5, 0.1) gives a decay of 0.2 per second, so intensity is 0.05 after
        // 0.25 s and near zero at the end. With aDuring 0 the division yields infinity or NaN, but
        // the zero duration stops the shake on the next UpdateShake before the decay is used.
        mShakeDecay = aIntensity / aDuring;
    }
    void UpdateShake()
    {
        // Pausing stops any shake and resets the angles, and this runs on every paused frame.
        if (Time.timeScale <= 0)
        {
            StopShake();
            return;
        }
        if (mIsShake)
        {
            if (mShakeDuring > 0)
            {
                // Each component of the captured quaternion gets its own random offset within plus
                // or minus the current intensity, so the rotation jitters around the pre-shake
                // rotation rather than drifting.
                mCamera.transform.rotation = new Quaternion(mShakeOQ.x + Random.Range(-mShakeIntensity, mShakeIntensity),
                                                            mShakeOQ.y + Random.Range(-mShakeIntensity, mShakeIntensity),
                                                            mShakeOQ.z + Random.Range(-mShakeIntensity, mShakeIntensity),
                                                            mShakeOQ.w + Random.Range(-mShakeIntensity, mShakeIntensity));
                // Intensity and remaining time fall with scaled frame time, so the shake ends
                // after aDuring seconds of play.
                mShakeIntensity -= mShakeDecay * Time.deltaTime;
                mShakeDuring -= Time.deltaTime;
            }
            else
            {
                // Out of time: end the shake.
                StopShake();
            }
        }
    }
    /// <summary>
    /// 停止震动
    /// </summary>
    public void StopShake()
    {
        // Snaps the angles straight to mTargetEulerAngles rather than back to the rotation
        // captured at the start; LateUpdate's angle easing then takes over again.
        mIsShake = false;
        mShakeDuring = 0;
        mCamera.transform.localEulerAngles = mTargetEulerAngles;
    }
}
