/*
 * Records action IDs stamped with a fixed-frame count and plays them back in order. Recoder starts
 * a fresh list, ToRecoder appends only while not replaying, and Replay resets the counter and
 * cursor so FixedUpdateReplay can feed due entries to the subclass's ReplayAction.
 * mFixedFrameCount is only reset here, never advanced.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class AbsRecoderObject : MonoBehaviour
{
	protected long mFixedFrameCount;
	private bool mIsReplay;
	protected List<RecoderData> mRecoder;
	protected int mCurrRecoder;

	public abstract void ReplayAction (RecoderData aData);

	public bool IsReplay {
		get { return mIsReplay; }
	}

	private void Start ()
	{
	}

	private void Update ()
	{
	}

	/// <summary>
	/// aData is not stored here; playback reads mRecoder from its start, so that list must already
	/// be filled.
	/// </summary>
	public void Replay (RecoderData[] aData)
	{
		mIsReplay = true;
		mFixedFrameCount = 0L;
		mCurrRecoder = 0;
	}

	public void Recoder ()
	{
		mIsReplay = false;
		mFixedFrameCount = 0L;
		mCurrRecoder = 0;
		mRecoder = new List<RecoderData> ();
	}

	public void ToRecoder (int aActionID)
	{
		if (mIsReplay) {
			return;
		}
		if (mRecoder == null) {
			mRecoder = new List<RecoderData> ();
		}
		RecoderData data = new RecoderData ();
		data.mFixedFrame = mFixedFrameCount;
		data.mActionID = aActionID;
		mRecoder.Add (data);
	}

	public virtual void FixedUpdateReplay ()
	{
		// At most one due entry is replayed per call, so entries that share a frame come out on
		// successive calls.
		if (mCurrRecoder >= 0 && mCurrRecoder < mRecoder.Count && mRecoder[mCurrRecoder].mFixedFrame <= mFixedFrameCount) {
			ReplayAction (mRecoder[mCurrRecoder]);
			mCurrRecoder++;
		}
	}

	public class RecoderData
	{
		public long mFixedFrame;
		public int mActionID;
	}
}
