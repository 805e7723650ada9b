/*
 * Fills one gold section from JSON. It reads the id, level and length, then builds PathObject
 * entries for the ground, the gold coins and the items. Each PathObject reads its own JSON node.
 */
using UnityEngine;

public class GoldSection : AbsJsonObject
{
	int mID = -1;
	int mLevel;
	float mLength;
	public PathObject mGround;
	public PathObject[] mGold;
	public PathObject[] mItem;

	public GoldSection():base()
	{

	}
	public int ID
	{
		get{return mID;}
		set{mID = value;}
	}
	
	public int Level
	{
		get{return mLevel;}
		set{mLevel = value;}
	}
	public float Length
	{
		get{return mLength;}
		set{mLength = value;}
	}

	public override void ReadJson (LitJson.JsonData aData)
	{
		base.ReadJson (aData);
		
		// Missing id or level read as -1, and a missing length reads as 0.
		mID = ReadInt("id", aData, -1);
		mLevel = ReadInt("level", aData, -1);
		mLength = ReadFloat("length", aData, 0);
		
		if (aData["ground"] != null)
		{
			mGround = new PathObject();
			mGround.ReadJson(aData["ground"]);
		}

		if (aData["goldcoin"] != null)
		{
			// The array takes the size of the JSON list, so an empty goldcoin list yields an empty
			// array. Without the key, mGold stays null.
			mGold = new PathObject[aData["goldcoin"].Count];
			for (int i = 0; i < aData["goldcoin"].Count; i++)
			{
				mGold[i] = new PathObject();
				mGold[i].ReadJson (aData["goldcoin"][i]);
			}
		}

		if (aData["item"] != null)
		{
			mItem = new PathObject[aData["item"].Count];
			for (int i = 0; i < aData["item"].Count; i++)
			{
				mItem[i] = new PathObject();
				mItem[i].ReadJson (aData["item"][i]);
			}
		}
	}
}
