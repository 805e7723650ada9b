/*
 * Describes a path as a list of bases, each offering weighted section IDs and an optional chance
 * to switch to another path. NextSection moves a cursor, mCurrBase, through the bases and draws a
 * section from the current one. Change and GetChangePathID use that same cursor to decide on a
 * switch and pick its target. Reset and SetPathBase position the cursor.
 */
using UnityEngine;

public class PathData : AbsJsonObject
{
    int mID;
    string mName;
    int mLevel;
    float mLength;
	PathBase[] mBase;
	int mCurrBase;
	/// <summary>
	/// Read from the start key. When set, bases advance by position against their start points
	/// instead of one per call.
	/// </summary>
	bool mBaseStart;

    public PathData()
        : base()
    {

    }

    public int ID
    {
        get { return mID; }
        set { mID = value; }
    }

    public string Name
    {
        get { return mName; }
        set { mName = value; }
    }

    public int Level
    {
        get { return mLevel; }
        set { mLevel = value; }
    }

    public float Length
    {
        get { return mLength; }
        set { mLength = value; }
    }

    public bool BaseStart
    {
        get { return mBaseStart; }
    }

    public override void ReadJson(LitJson.JsonData aData)
    {
        base.ReadJson(aData);

        mID = ReadInt("id", aData, -1);
        mName = ReadString("name", aData, null);
        mLevel = ReadInt("level", aData, -1);
        mLength = ReadFloat("length", aData, 0);

        if (aData["base"] != null)
        {
            mBase = new PathBase[aData["base"].Count];
            for (int i = 0; i < aData["base"].Count; i++)
            {
                mBase[i] = new PathBase();
                mBase[i].ReadJson(aData["base"][i]);
            }
        }
		else
		{
			mBase = new PathBase[0];
		}
		mBaseStart = ReadBool("start", aData, false);
    }
	
	private class PathBase : AbsJsonObject
	{
		public int mStartPoint;
		public int[] mSectionID;
		public int[] mSectionWeight;
		public float mRandomChange;
		public int[] mChangePath;
		
		public PathBase() : base()
		{
			
		}
		
		public override void ReadJson(LitJson.JsonData aData)
		{
			base.ReadJson(aData);
			
			mStartPoint = ReadInt("start", aData, 0);
			mSectionID = ReadArray<int[]>("sectionID", aData);
			// Without sectionWeight, every section gets weight 1, so sections are drawn evenly.
			if(aData["sectionWeight"] != null)
			{
				mSectionWeight = ReadArray<int[]>("sectionWeight", aData);
			}
			else
			{
				mSectionWeight = new int[mSectionID.Length];
				for(int i = 0;i < mSectionWeight.Length;i++)
				{
					mSectionWeight[i] = 1;
				}
			}
			if(mSectionWeight.Length != mSectionID.Length)
			{
				Debug.LogError("PathData Error! Base weigth length error!");
			}
			mRandomChange = ReadFloat("randomChange", aData, 0);
			// Clamped to 1, because Change compares it with a draw between 0 and 1.
			if(mRandomChange > 1.0f)
			{
				mRandomChange = 1.0f;
			}
			mChangePath = ReadArray<int[]>("changePath", aData);
			if(mChangePath == null)
			{
				mChangePath = new int[0];
			}
			if(mRandomChange > 0 && mChangePath.Length <= 0)
			{
				Debug.LogError("PathData Error! No Path to change!");
			}
		}
		
		public int RandomSection(int aRandomSeed)
		{
			int tIndex = CommonFunction.RandomSeed(mSectionWeight, aRandomSeed);
			return mSectionID[tIndex];
		}
	}
	
	/// <summary>
	/// Returns the next section ID; -1 means the last base is reached on a path with a positive
	/// length, i.e. the path is finished, or that the path has no base. Call Reset first so the
	/// first call starts at base 0.
	/// </summary>
	public int NextSection(float aCurrPos, int aRandomSeed)
	{
		if(mBase.Length == 0)
		{
			return -1;
		}
		// In start mode the cursor moves at most one base per call. It moves to the next base once
		// aCurrPos reaches that base's positive start point, or at once when that start point is 0
		// or less. For example, with start points 0, 100 and 250, the cursor on base 0 and
		// aCurrPos 120, it moves to base 1.
		if(mBaseStart)
		{
			if(mCurrBase < 0)
			{
				mCurrBase = 0;
			}
			else if(mCurrBase >= mBase.Length - 1)
			{
				// A path with no positive length keeps drawing from its last base instead of
				// ending.
				if(mLength <= 0)
				{
					mCurrBase = mBase.Length - 1;
				}
				else
				{
					return -1;
				}
			}
			else
			{
				if(mBase[mCurrBase + 1].mStartPoint > 0)
				{
					if(aCurrPos >= mBase[mCurrBase + 1].mStartPoint)
					{
						mCurrBase++;
					}
				}
				else
				{
					mCurrBase++;
				}
			}
		}
		else
		{
			// Without start mode, the cursor advances one base per call and then stays on the last
			// base.
			if(mCurrBase < 0)
			{
				mCurrBase = 0;
			}
			else
			{
				mCurrBase++;
			}
			if(mCurrBase >= mBase.Length - 1)
			{
				mCurrBase = mBase.Length - 1;
			}
		}
		return mBase[mCurrBase].RandomSection(aRandomSeed);
	}
	
	public bool Change(int aRandomSeed)
	{
		if(mCurrBase < 0 || mCurrBase >= mBase.Length)
		{
			return false;
		}
		if(mBase[mCurrBase].mRandomChange <= 0 || 
			mBase[mCurrBase].mChangePath.Length <= 0)
		{
			return false;
		}
		// Switches when the draw is at most mRandomChange; a value of 0.3 switches for draws from
		// 0 to 0.3.
		float rand = CommonFunction.RandomSeed(0.0f, 1.0f, aRandomSeed);
		if(rand > mBase[mCurrBase].mRandomChange)
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Needs mCurrBase to index a base, as after a true result from Change. Every change path gets
	/// weight 1.
	/// </summary>
	public int GetChangePathID(int aRandomSeed)
	{
		int[] weight = new int[mBase[mCurrBase].mChangePath.Length];
		for(int i = 0;i < weight.Length;i++)
		{
			weight[i] = 1;
		}
		return mBase[mCurrBase].mChangePath[CommonFunction.RandomSeed(weight, aRandomSeed)];
	}
	
	public void SetPathBase(float aCurrPos)
	{
		if(mBaseStart)
		{
			mCurrBase = 0;
			// Finds the base whose range [start, next start) contains aCurrPos, or stops on the
			// last base if none does. With start points 0, 100 and 250, aCurrPos 180 gives base 1.
			while(mCurrBase < mBase.Length - 1)
			{
				if(aCurrPos >= mBase[mCurrBase].mStartPoint &&
					aCurrPos < mBase[mCurrBase + 1].mStartPoint)
				{
					break;
				}
				mCurrBase++;
			}
		}
	}
	
	public void SetPathBase(int aBase)
	{
		// Only the upper end is clamped. A negative value is kept, so the next NextSection call
		// starts again at base 0.
		mCurrBase = aBase;
		if(mCurrBase >= mBase.Length)
		{
			mCurrBase = mBase.Length - 1;
		}
	}
	
	public void Reset()
	{
		mCurrBase = -1;
	}
}
