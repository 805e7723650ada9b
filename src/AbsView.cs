/*
 * Drives a UI view through open, interrupt, recover and close, using either a named animation clip
 * or the base class tweens for each step. The exits ToInterrupt and ToClose finish in one of two
 * ways. With a clip they set isAnimation and wait for CheckState, which must be polled each frame
 * (ViewGameEnd's Update does this). With tweens, the tween finish calls Interrupt or Close by name
 * on this object. Finishing notifies the owning mModel and then hides the object (interrupt) or
 * destroys it (close). Static helpers read a popup list index and clear a node's children.
 */
using UnityEngine;

public abstract class AbsView : AbsPlayTweens 
{
    /// <summary>
    /// ToInterrupt and ToClose mean an exit clip or tween is still running; Interrupt and Close are
    /// set only once it has finished.
    /// </summary>
    public enum ViewState
    {
        None,//初始状态
        Open,//打开
        ToInterrupt,//到达打断状态
        Interrupt,//视图被打断
        Recover,//从打断状态返回
        ToClose,//到达关闭状态
        Close,//视图关闭
    }

    public delegate void CommandReturnDelegate();

    public AbsModel mModel;
    /// <summary>
    /// Models pass this flag to AddView together with the new view.
    /// </summary>
    public bool mFloatView = false;//是否浮动视图，如果是进栈的时候Interrupt上一层视图
    //打开动画，name代表动画名称，mOpenTween代表添加到动画，如果text为空，则使用动画序列
    public string mOpenAnimation;
    public GameObject[] mOpenTween;
    //打断动画，name代表动画名称，mInterruptTween代表添加到动画，如果text为空，则使用动画序列
    public string mInterruptAnimation;
    public GameObject[] mInterruptTween;
    //恢复动画，name代表动画名称，mRecoverTween代表添加到动画，如果text为空，则使用动画序列
    public string mRecoverAnimation;
    public GameObject[] mRecoverTween;
    //关闭动画，name代表动画名称，mCloseTween代表添加到动画，如果text为空，则使用动画序列
    public string mCloseAnimation;
    public GameObject[] mCloseTween;
    //视图状态
    public ViewState mVS = ViewState.None;
    //是否是动画
    private bool isAnimation = false;
    //返回按钮
    public GameObject mReturnButton;
    //返回事件
    public CommandReturnDelegate CommandReturn;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 用作状态机效果
    /// </summary>
    public void CheckState()
    {
        // isAnimation is set only by the clip branches of ToInterrupt and ToClose, so tween-driven
        // exits are never finished here; the state changes once the clip is no longer playing.
        if (mVS == ViewState.ToInterrupt && isAnimation && !animation.isPlaying)
        {
            Interrupt();
        }
        else if (mVS == ViewState.ToClose && isAnimation && !animation.isPlaying)
        {
            Close();
        }
    }

    /// <summary>
    /// 视图打开
    /// </summary>
    public virtual void Open(bool aAnimation = true)
    {
        // A clip wins over tweens only when aAnimation is true and a name is set; with aAnimation
        // false the open tweens still play if any exist.
        mVS = ViewState.Open;
        gameObject.SetActive(true);

        if (aAnimation && !string.IsNullOrEmpty(mOpenAnimation))
        {
            animation.Play(mOpenAnimation);
        }
        else if (mOpenTween != null && mOpenTween.Length > 0)
        {
            // Clears the finish target that an earlier ToInterrupt or ToClose may have set, so the
            // open tweens do not call Interrupt or Close when they end.
            eventReceiver = null;
            callWhenFinished = string.Empty;
            Play(true,mOpenTween);
        }

        if (mReturnButton != null)
        {
            // Assigns rather than adds, so reopening replaces any earlier click handler instead of
            // stacking a second one.
            UIEventListener.Get(mReturnButton).onClick = ViewReturn;
        }
    }
    /// <summary>
    /// 到达打断状态
    /// </summary>
    public void ToInterrupt(bool aAnimation = true)
    {
        // && binds tighter than ||, so this is "no animation wanted, or neither a clip nor tweens
        // exist". For example, aAnimation true with an empty clip name and two tweens is false and
        // falls to the tween branch.
        if (!aAnimation || string.IsNullOrEmpty(mInterruptAnimation) && (mInterruptTween == null || mInterruptTween.Length <= 0))
        {
            Interrupt();
        }
        else if (!string.IsNullOrEmpty(mInterruptAnimation))
        {
            mVS = ViewState.ToInterrupt;
            isAnimation = true;
            animation.Play(mInterruptAnimation);
        }
        else
        {
            mVS = ViewState.ToInterrupt;
            eventReceiver = gameObject;
            // The method is named by a string, so renaming Interrupt breaks the tween path
            // silently.
            callWhenFinished = "Interrupt";
            Play(false,mInterruptTween);
        }
    }
    /// <summary>
    /// 视图被打断
    /// </summary>
    protected virtual void Interrupt()
    {
        mVS = ViewState.Interrupt;
        // Clearing isAnimation stops CheckState from firing again; the object is only deactivated,
        // so Recover can show it again.
        isAnimation = false;

        if (mModel != null)
        {
            mModel.InterruptCurrentFinished();
        }

        gameObject.SetActive(false);
    }
    /// <summary>
    /// 视图恢复
    /// </summary>
    public virtual void Recover(bool aAnimation = true)
    {
        // Works like Open but does not wire the return button.
        mVS = ViewState.Recover;
        gameObject.SetActive(true);

        if (aAnimation && !string.IsNullOrEmpty(mRecoverAnimation))
        {
            animation.Play(mRecoverAnimation);
        }
        else if (mRecoverTween != null && mRecoverTween.Length > 0)
        {
            eventReceiver = null;
            callWhenFinished = string.Empty;
            Play(true,mRecoverTween);
        }
    }
    /// <summary>
    /// 失去焦点
    /// </summary>
    public virtual void UnFocus()
    {

    }
    /// <summary>
    /// 得到焦点
    /// </summary>
    public virtual void OnFocus()
    {

    }
    /// <summary>
    /// 到达关闭状态
    /// </summary>
    public void ToClose(bool aAnimation = true)
    {
        // Same precedence as in ToInterrupt: the close runs at once only when animation is off or
        // there is nothing to play.
        if (!aAnimation || string.IsNullOrEmpty(mCloseAnimation) && (mCloseTween == null || mCloseTween.Length <= 0))
        {
            Close();
        }
        else if (!string.IsNullOrEmpty(mCloseAnimation))
        {
            mVS = ViewState.ToClose;
            isAnimation = true;
            animation.Play(mCloseAnimation);
        }
        else
        {
            mVS = ViewState.ToClose;
            eventReceiver = gameObject;
            // Must match the method name Close exactly, as with "Interrupt" above.
            callWhenFinished = "Close";
            Play(false,mCloseTween);
        }
    }
    /// <summary>
    /// 关闭视图
    /// </summary>
    protected virtual void Close()
    {
        mVS = ViewState.Close;
        isAnimation = false;

        if (mModel != null)
        {
            // The model is told before Destroy, which takes effect at the end of the frame, so the
            // view object still exists during this call.
            mModel.CloseCurrentFinished();
        }

        Destroy(gameObject);
    }
    /// <summary>
    /// 刷新
    /// </summary>
    public virtual void Refresh()
    {

    }
    /// <summary>
    /// 返回
    /// </summary>
    public void ViewReturn(GameObject aGO)
    {
        if (CommandReturn != null)
        {
            CommandReturn();
        }
    }

    /// <summary>
    /// 获取PopupList选择的索引
    /// </summary>
    public static int GetPopupListValue(UIPopupList aPL)
    {
        // Returns -1 for a null list, null items, a null value or no match. With duplicate items
        // the first match wins: items ["a","b","b"] and value "b" give 1.
        if (aPL == null || aPL.items == null || aPL.value == null)
        {
            return -1;
        }
        for (int i = 0; i < aPL.items.Count; i++)
        {
            if (string.Equals(aPL.value, aPL.items[i]))
            {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// 清空子节点
    /// </summary>
    public static void ClearChild(GameObject aGO)
    {
        if (aGO != null && aGO.transform.childCount > 0)
        {
            while (aGO.transform.childCount > 0)
            {
                Transform child = aGO.transform.GetChild(aGO.transform.childCount - 1);
                // Destroy is deferred to the end of the frame, so the child must be unparented
                // first; otherwise childCount would not drop and this loop would never end.
                child.parent = null;
                Destroy(child.gameObject);
            }
        }
    }
}
