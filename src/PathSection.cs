/*
 * Holds one track section from JSON: its ID, level, length, a ground piece, and brick and item
 * lists that PathFactory spawns over several calls.
 */
using UnityEngine;

public class PathSection : AbsJsonObject
{
	private int mID = -1;
	public int ID
	{
		get {return this.mID;}
		set {this.mID = value;}
	}
	
	private int mLevel;
	public int Level
	{
		get {return this.mLevel;}
		set {this.mLevel = value;}
	}

	private float mLength;
	public float Length
	{
		get {return this.mLength;}
		set {this.mLength = value;}
	}

	public PathObject mGround;
	public PathObject[] mBrick;
	public PathObject[] mItem;

	public override void ReadJson(LitJson.JsonData aData)
	{
		base.ReadJson(aData);
		
		this.mID = AbsJsonObject.ReadInt("id", aData, -1);
		this.mLevel = AbsJsonObject.ReadInt("level", aData, -1);
		this.mLength = AbsJsonObject.ReadFloat("length", aData);
		
		// mGround stays null when absent, and ground placement then returns at once. mBrick and
		// mItem also stay null when absent.
		if (aData["ground"] != null)
		{
			this.mGround = new PathObject();
			this.mGround.ReadJson(aData["ground"]);
		}
		if (aData["brick"] != null)
		{
			this.mBrick = new PathObject[aData["brick"].Count];
			for (int i=0; i<aData["brick"].Count; i++)
			{
				this.mBrick[i] = new PathObject();
				this.mBrick[i].ReadJson(aData["brick"][i]);
			}
		}
		if (aData["item"] != null)
		{
			this.mItem = new PathObject[aData["item"].Count];
			for (int i=0; i<aData["item"].Count; i++)
			{
				this.mItem[i] = new PathObject();
				this.mItem[i].ReadJson(aData["item"][i]);
			}
		}
	}
}
