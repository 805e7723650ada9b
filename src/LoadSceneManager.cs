/*
 * Loads scenes from a single persistent object. There are three entry points. LoadScene starts
 * loading at once. UILoadScene first shows a ViewLoadScene view and waits for ToLoadScene.
 * GUILoadScene spawns an SMTransition that calls ToLoadScene by name when its update finishes.
 * After loading, it closes the load view if it is open or recovering and releases the transition's
 * hold. GUITransitScreen uses the same transition only to cover the screen and then run a
 * callback.
 */
using UnityEngine;
using System.Collections;

public class LoadSceneManager: MonoBehaviour
{
	static GameObject container;
	string iNextScene;
	bool iIsAsync;
	bool iStartedLoad = false;
	public AsyncOperation mLoadAsync;
	
	public GameObject mUILoadPrefab;

	public GameObject mUIRoot;
	public ViewLoadScene mUILoad;
	
	bool iStartedTransit = false;
	
	public delegate void TransitScreenFinishedDelgate();
	
	TransitScreenFinishedDelgate TransitScreenFinished;
	
	public GameObject mGUILoadPrefab;
	public SMTransition mGUILoad;
	
	private static LoadSceneManager ins = null;
	
	/// <summary>
	/// Builds a fresh container when the instance or its GameObject is gone, and destroys a stale
	/// container first so there is only one.
	/// </summary>
	public static LoadSceneManager getInstance()
	{
		if (ins == null || container == null) {
			if (container != null) {
				Destroy (container);
			}
			container = new GameObject ();
			container.name = "LoadSceneManager";
			ins = container.AddComponent<LoadSceneManager> ();
		}
		return ins;
	}
	
	/// <summary>
	/// Whichever instance wakes becomes the singleton and survives scene changes.
	/// </summary>
	public void Awake ()
	{
		ins = this;
		container = this.gameObject;
		DontDestroyOnLoad (this.gameObject);
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	public void LoadScene (string aSceneName, bool aIsAsync = true)
	{
		iNextScene = aSceneName;
		iIsAsync = aIsAsync;
		if (iIsAsync) {
			StartCoroutine (AsyncChangeScene ());
		} else {
			ChangeScene ();
		}
	}
	
	/// <summary>
	/// Only stores the target scene; loading waits until ToLoadScene is called.
	/// </summary>
	public void UILoadScene (string aSceneName, bool aIsAsync = true)
	{
		iNextScene = aSceneName;
		iIsAsync = aIsAsync;
		
		if (mUIRoot != null) {
			Destroy (mUIRoot);
		}
		mUIRoot = (GameObject)Instantiate (mUILoadPrefab);
		mUIRoot.transform.parent = gameObject.transform;
		
		mUILoad = mUIRoot.GetComponentInChildren<ViewLoadScene> ();
		mUILoad.Open ();
	}
	
	public void ToLoadScene ()
	{
		if (iIsAsync) {
			StartCoroutine (AsyncChangeScene ());
		} else {
			ChangeScene ();
		}
	}
	
	public void GUILoadScene (string aSceneName, bool aIsAsync = true)
	{
		iNextScene = aSceneName;
		iIsAsync = aIsAsync;
		
		if (mGUILoad != null) {
			Destroy (mGUILoad.gameObject);
		}
		GameObject lGO = (GameObject)Instantiate (mGUILoadPrefab);
		lGO.transform.parent = gameObject.transform;
		mGUILoad = lGO.GetComponent<SMTransition> ();
		
		mGUILoad.eventUpdateReceiver = this.gameObject;
		// SMTransition calls this method by its string name, so renaming ToLoadScene breaks the
		// hand-off.
		mGUILoad.callWhenUpdateFinished = "ToLoadScene";
	}
	
	public void ChangeScene ()
	{
		// LoadLevel takes effect at the end of the frame, so the close calls below still run
		// before the new scene is in place.
		Application.LoadLevel (iNextScene);
		if (mUILoad != null) {
			if (mUILoad.mVS == AbsView.ViewState.Open || mUILoad.mVS == AbsView.ViewState.Recover) {
				mUILoad.ToClose ();
			}
		}
		if (mGUILoad != null) {
			mGUILoad.OnUpdateHoldFinished ();
		}
	}
	
	public IEnumerator AsyncChangeScene ()
	{
		iStartedLoad = false;
		// iStartedLoad stays false until after this wait, so getProgress reports 0 until the async
		// operation exists.
		yield return new WaitForEndOfFrame ();
		mLoadAsync = Application.LoadLevelAsync (iNextScene);
		iStartedLoad = true;
		
		while (!mLoadAsync.isDone) {
			yield return true;
		}
		
		if (mUILoad != null && (mUILoad.mVS == AbsView.ViewState.Open || mUILoad.mVS == AbsView.ViewState.Recover)) {
			mUILoad.ToClose ();
		}
		if (mGUILoad != null) {
			mGUILoad.OnUpdateHoldFinished ();
		}
	}
	
	/// <summary>
	/// Returns 0 before loading starts, 1 once it is done, otherwise the operation's progress, such
	/// as 0.45 midway.
	/// </summary>
	public float getProgress ()
	{
		if (iStartedLoad == false) {
			return 0f;
		}
		if (mLoadAsync.isDone) {
			return 1f;
		}
		return mLoadAsync.progress;
	}
	
	public void GUITransitScreen (TransitScreenFinishedDelgate aTSFD)
	{
		// While a transit is running, later calls are ignored and their callbacks are dropped;
		// GUITransitScreenFinished clears the flag.
		if (iStartedTransit == true) {
			return;
		}
		iStartedTransit = true;
		TransitScreenFinished = aTSFD;
		if (mGUILoad != null) {
			Destroy (mGUILoad.gameObject);
		}
		GameObject lGO = (GameObject)Instantiate (mGUILoadPrefab);
		lGO.transform.parent = gameObject.transform;
		mGUILoad = lGO.GetComponent<SMTransition> ();
		
		mGUILoad.eventUpdateReceiver = this.gameObject;
		mGUILoad.callWhenUpdateFinished = "GUITransitScreenFinished";
	}
	
	public void GUITransitScreenFinished ()
	{
		iStartedTransit = false;
		if (mGUILoad != null) {
			mGUILoad.OnUpdateHoldFinished ();
		}
		if (TransitScreenFinished != null) {
			TransitScreenFinished ();
		}
	}
}
