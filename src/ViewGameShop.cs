/*
 * A shop view that advances its AbsView tween and state checks every frame; opening and recovering
 * defer entirely to AbsView.
 */
using UnityEngine;

public class ViewGameShop : AbsView {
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
