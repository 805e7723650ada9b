/*
 * One placeable piece read from JSON: its pool species and type, its show chance, a local offset,
 * optional shape offsets that each spawn a copy, and nested child pieces read recursively.
 */
using UnityEngine;
using System;

using PathologicalGames;

public class PathObject : AbsJsonObject
{
	public const string PATH_OBJECT_SPECIES_GROUND = "Ground";
	public const string PATH_OBJECT_SPECIES_BRICK = "Brick";
	public const string PATH_OBJECT_SPECIES_ITEM = "Item";
	
	private string mSpecies;
	public string Species
	{
		get {return this.mSpecies;}
		set {this.mSpecies = value;}
	}
	
	private int mType;
	public int Type
	{
		get {return this.mType;}
		set {this.mType = value;}
	}

	/// <summary>
	/// ShowPer defaults to 1.0 when "random" is absent, so such a piece is always shown.
	/// </summary>
	private float mRandom;
	public float ShowPer
	{
		get {return this.mRandom;}
		set {this.mRandom = value;}
	}
	
	public Vector3 mOffsetPos;
	
	public Vector3[] mShape;
	public PathObject[] mChildObject;

	public override void ReadJson(LitJson.JsonData aData)
	{
		base.ReadJson(aData);
		
		this.mSpecies = AbsJsonObject.ReadString("species", aData);
		this.mType = AbsJsonObject.ReadInt("type", aData);
		this.mRandom = AbsJsonObject.ReadFloat("random", aData, 1.0f);
		this.mOffsetPos = AbsJsonObject.ParseVector3(aData["pos"]);
		
		// An absent list becomes an empty array, so callers can read mShape.Length without a null
		// check.
		if (aData["shape"] != null)
		{
			this.mShape = new Vector3[aData["shape"].Count];
			for (int i=0; i<aData["shape"].Count; i++)
			{
				this.mShape[i] = AbsJsonObject.ParseVector3(aData["shape"][i]);
			}
		}
		else
		{
			this.mShape = new Vector3[0];
		}

		if (aData["child"] != null)
		{
			this.mChildObject = new PathObject[aData["child"].Count];
			for (int i=0; i<aData["child"].Count; i++)
			{
				this.mChildObject[i] = new PathObject();
				this.mChildObject[i].ReadJson(aData["child"][i]);
			}
		}
		else
		{
			this.mChildObject = new PathObject[0];
		}
	}

}											
