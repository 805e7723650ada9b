/*
 * Runs the name change panel. Start shows the current nickname and wires both buttons. Close plays
 * the slide tween in reverse and hides the panel 0.3 s later. Sure sends the label text to
 * GameController.NetNewName.
 */
using UnityEngine;

public class ViewGameChangeName : MonoBehaviour 
{
    public GameObject Close;
    public GameObject Sure;
    public UILabel RoleName;
    public GameObject GameSetView;
    public GameObject GameChangeNameView;

	// Use this for initialization
	public void Start () 
    {
        RoleName.text = CommonSingeData.mPlayer.NiceName;
        UIEventListener.Get(Close).onClick = CloseButOnClick;
        UIEventListener.Get(Sure).onClick = ChangeButOnClick;
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
    private void CloseButOnClick(GameObject Close)
    {
        GameChangeNameView.GetComponent<TweenPosition>().PlayReverse();
        // The 0.3 s delay lets the reverse slide play before the panel is deactivated.
        Invoke("ClosView",0.3f);
    }
    void ClosView()
    {
        GameChangeNameView.SetActive(false);
    }
       

    private void ChangeButOnClick(GameObject Sure)
    {
        // Only names of 1 to 4 characters are sent; "" or "abcde" are dropped with no message.
        if (0 < RoleName.text.Length && RoleName.text.Length<=4)
        {
            GameController.GetInstance().NetNewName(RoleName.text);
        }
    }
}
