/*
 * Help view with no content of its own: Update drives AbsView's tweens and state check, and Open
 * and Recover just defer to the base class.
 */
using UnityEngine;

public class ViewGameHelp : AbsView {
    void Update()
    {
        UpdateTween();
        CheckState();
    }

    public override void Open(bool aAnimation = true)
    {
        base.Open(aAnimation);
    }

    public override void Recover(bool aAnimation = true)
    {
        base.Recover(aAnimation);
    }
}
