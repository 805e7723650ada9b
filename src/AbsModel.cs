/*
 * Keeps a stack of views for one screen model and sequences how views open, cover, close and come
 * back. ViewHistory is the stack, and its last entry is the current view. A new view waits in
 * mReadyView until the current view has handled its interrupt or close. Then AddReady opens it and
 * pushes it. The views report back through InterruptCurrentFinished and CloseCurrentFinished.
 * Subclasses supply Init, Open and Close and build their views with NewView and AddView.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class AbsModel: MonoBehaviour
{
	/// <summary>
	/// Returns the top of ViewHistory, or null when the stack is empty.
	/// </summary>
	public AbsView CurrentView {
		get {
			if (ViewHistory.Count > 0) {
				return ViewHistory [ViewHistory.Count - 1];
			}
			return null;
		}
	}
	
	/// <summary>
	/// Holds at most one pending view between AddView or ChangeView and AddReady; a second request
	/// before AddReady logs an error and replaces it.
	/// </summary>
	private AbsView mReadyView = null;
	public List<AbsView> ViewHistory = new List<AbsView> ();
	
	protected AbsModel ()
	{
		
	}
	
	public abstract void Init ();

	public abstract void Open ();

	public abstract void Close ();

	/// <summary>
	/// Each time the component is enabled, the subclass's Init runs again, not only once.
	/// </summary>
	void OnEnable ()
	{
		Init ();
	}
	
	void OnDisable ()
	{
		
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public virtual void Sleep ()
	{
		
	}
	
	public virtual void WakeUp ()
	{
		
	}
	
	/// <summary>
	/// Instantiates the prefab at the origin and deactivates it, so nothing shows until the view is
	/// opened.
	/// </summary>
	public static GameObject NewView (string aViewPrefab)
	{
		GameObject lPrefab = ResourceManager.getInstance ().LoadPrefab (aViewPrefab, ResourceManager.ResourceLocation.Resource);
		GameObject lNewView = (GameObject)Instantiate (lPrefab, new Vector3 (0f, 0f, 0f), Quaternion.identity);
		lNewView.SetActive (false);
		return lNewView;
	}
	
	public AbsView GetView (System.Type aType)
	{
		if (ViewHistory.Count > 0) {
			for (int i = 0; i < ViewHistory.Count; i++) {
				if (ViewHistory [i] != null && aType == ViewHistory [i].GetType ()) {
					return ViewHistory [i];
				}
			}
		}
		return null;
	}
	
	public void AddView (GameObject aNewView, bool aFloat = false)
	{
		// Parents the view under this model and resets its local scale and position so it lines up
		// with the model's transform.
		aNewView.transform.parent = this.gameObject.transform;
		aNewView.transform.localScale = new Vector3 (1, 1, 1);
		aNewView.transform.localPosition = new Vector3 (0, 0, 0);
		
		AbsView lView = aNewView.GetComponent<AbsView> ();
		if (mReadyView != null) {
			Debug.LogError ("Add View Error! Have Ready View:" + aNewView);
		}
		mReadyView = lView;
		
		// A non-floating view waits for the current view's interrupt to finish before
		// InterruptCurrentFinished pushes it; a floating view pushes at once while the view below
		// only loses focus.
		if (ViewHistory.Count > 0) {
			if (!aFloat) {
				CurrentView.ToInterrupt ();
			} else {
				CurrentView.UnFocus ();
				AddReady ();
			}
		} else {
			AddReady ();
		}
	}
	
	void AddReady ()
	{
		if (mReadyView != null) {
			mReadyView.mModel = this;
			mReadyView.Open ();
			ViewHistory.Add (mReadyView);
			mReadyView = null;
		}
	}
	
	/// <summary>
	/// Swaps the top view: BackView pops and closes it, and CloseCurrentFinished then finds
	/// mReadyView set and opens the new view.
	/// </summary>
	public virtual void ChangeView (GameObject aNewView)
	{
		aNewView.transform.parent = this.gameObject.transform;
		aNewView.transform.localScale = new Vector3 (1, 1, 1);
		aNewView.transform.localPosition = new Vector3 ();
		
		AbsView lView = aNewView.GetComponent<AbsView> ();
		if (mReadyView != null) {
			Debug.LogError ("Change View Error! Have Ready View:" + aNewView);
		}
		mReadyView = lView;
		if (ViewHistory.Count > 0) {
			BackView ();
		} else {
			AddReady ();
		}
	}
	
	public virtual void BackView ()
	{
		if (ViewHistory.Count > 0) {
			AbsView lView = CurrentView;
			ViewHistory.RemoveAt (ViewHistory.Count - 1);
			lView.ToClose ();
		}
	}
	
	/// <summary>
	/// With history [A, B, C], BackToView(A) pops C, destroys B, leaves [A] and closes C; when C's
	/// close finishes, A is recovered.
	/// </summary>
	public virtual void BackToView (AbsView aView)
	{
		if (ViewHistory.Contains (aView)) {
			if (CurrentView != aView) {
				AbsView lView = CurrentView;
				ViewHistory.RemoveAt (ViewHistory.Count - 1);
				while (CurrentView != null && CurrentView != aView) {
					Destroy (CurrentView.gameObject);
					ViewHistory.RemoveAt (ViewHistory.Count - 1);
				}
				lView.ToClose ();
			}
		}
	}
	
	public virtual void BackToTypeView (System.Type aType)
	{
		AbsView lView = null;
		for (int i = 0; i < ViewHistory.Count; i++) {
			if (ViewHistory [i].GetType () == aType) {
				lView = ViewHistory [i];
				break;
			}
		}
		if (lView != null) {
			BackToView (lView);
		}
	}
	
	/// <summary>
	/// Clears the whole stack: views under the top are destroyed at once, and the top one is closed
	/// with or without animation.
	/// </summary>
	public void CloseView (bool aAnim = true)
	{
		if (ViewHistory.Count > 0) {
			AbsView lView = CurrentView;
			ViewHistory.RemoveAt (ViewHistory.Count - 1);
			while (CurrentView != null) {
				Destroy (CurrentView.gameObject);
				ViewHistory.RemoveAt (ViewHistory.Count - 1);
			}
			
			lView.ToClose (aAnim);
		}
	}
	
	/// <summary>
	/// An inactive current view is rebuilt with Recover; an active one only gets focus back.
	/// </summary>
	void RecoverCurrent ()
	{
		if (ViewHistory.Count > 0) {
			if (!CurrentView.gameObject.activeSelf) {
				CurrentView.Recover ();
			} else {
				CurrentView.OnFocus ();
			}
		}
	}
	
	public virtual void InterruptCurrentFinished ()
	{
		AddReady ();
	}
	
	public virtual void CloseCurrentFinished ()
	{
		if (mReadyView != null) {
			AddReady ();
		} else {
			RecoverCurrent ();
		}
	}
}
