/*
 * Lays out a track piece by piece from JSON-configured sections and spawns every piece from a
 * shared object pool. Init creates the lookup tables, reads the config into them and builds the
 * pool; CreatPath or Reset then stores the random seed and rewinds the cursor. Each frame
 * UpdateCachePath asks the current PathData whether to switch path and which section comes next.
 * SetPathSection places that section's ground at once and queues its bricks and items, which
 * UpdateCachePathAgain spawns one at a time. Every spawned object is tracked in mCacheObject until
 * a distance check or a reset returns it to the pool.
 */
using System;
using System.Collections;

using UnityEngine;
using PathologicalGames;

public class PathFactory : AbsJsonObject
{
	private static PathFactory instance = null;
	/// <summary>
	/// Creates the instance lazily on first call; Init must still run before any other member is
	/// used.
	/// </summary>
	public static PathFactory GetInstance()
	{
		if (instance == null)
			instance = new PathFactory();
		return instance;
	}

	public int mPathType;
	
	/// <summary>
	/// Lane layout read from JSON, all defaulting to -1 when a key is absent; GetWayZ turns a lane
	/// index into a z coordinate with these values.
	/// </summary>
	public float mWaySpace;
	public float mWayOriginZ;
	public int mWayMax;
	public int mDefWay;
	
	/// <summary>
	/// Start point of the placement cursor, restored by Reset.
	/// </summary>
	public Vector3 mOriginPos;
	/// <summary>
	/// Travel direction: 0 is +x, 1 is -x, 2 is +z, any other value is -z. It picks the axis for
	/// distances and the yaw of the section anchor.
	/// </summary>
	public int mCurrDir;
	
	/// <summary>
	/// Distance along the travel direction at which the next section must be laid; UpdateCachePath
	/// does nothing while the player distance is below it.
	/// </summary>
	public float mCacheDis;
	/// <summary>
	/// World point where the next section will start; each placed section moves it forward by that
	/// section's length.
	/// </summary>
	public Vector3 mCacheEndPoint;
	/// <summary>
	/// Anchor moved and rotated to each section start, so piece offsets are applied in section
	/// space.
	/// </summary>
	public GameObject mCacheTransform;

	public PathData mCurrData;
	
	public SpawnPool mPathObjectPool;
	
	/// <summary>
	/// Every object spawned through SpawnPoolObject that has not yet been despawned.
	/// </summary>
	public ArrayList mCacheObject;
	
	/// <summary>
	/// Path, section and gold tables keyed by their ID; Init must create them before ReadJson fills
	/// them.
	/// </summary>
	public Hashtable mPathMap;
	
	public Hashtable mSectionMap;

	public Hashtable mGoldMap;
	
	/// <summary>
	/// Empty array rather than null when the config has no endlessPath entry.
	/// </summary>
	public int[] EndlessPath;
	
	public override void ReadJson(LitJson.JsonData aData)
	{
		base.ReadJson(aData);
		
		this.mWayMax = AbsJsonObject.ReadInt("wayMax", aData, -1);
		this.mWaySpace = AbsJsonObject.ReadFloat("waySpace", aData, -1);
		this.mWayOriginZ = AbsJsonObject.ReadFloat("wayZ", aData, -1);
		this.mDefWay = AbsJsonObject.ReadInt("wayDef", aData, -1);
		
		this.mOriginPos = AbsJsonObject.ParseVector3(aData["origin"]);
		this.mCurrDir = AbsJsonObject.ReadInt("direct", aData, -1);
		
		// Hashtable.Add throws on a duplicate ID, so two sections, gold entries or paths sharing
		// an ID stop loading.
		if (aData["section"] != null)
		{
			for (int i=0; i<aData["section"].Count; i++)
			{
				PathSection data = new PathSection();
				data.ReadJson(aData["section"][i]);
				this.mSectionMap.Add(data.ID, data);
			}
		}
		if (aData["gold"] != null)
		{
			for (int i=0; i<aData["gold"].Count; i++)
			{
				Debug.Log("aaa "+aData["gold"].Count);
				GoldSection data = new GoldSection();
				data.ReadJson(aData["gold"][i]);
				Debug.Log("bbb "+data.ID);
				this.mGoldMap.Add(data.ID, data);
			}
		}
		if (aData["path"] != null)
		{
			for (int i=0; i<aData["path"].Count; i++)
			{
				PathData data = new PathData();
				data.ReadJson(aData["path"][i]);
				this.mPathMap.Add(data.ID, data);
			}
		}
		if (aData["endlessPath"] != null)
		{
			this.EndlessPath = AbsJsonObject.ReadArray<int[]>("endlessPath", aData);
		}
		else
		{
			this.EndlessPath = new int[0];
		}
	}
	
	public void Init(string path)
	{
		// The tables are created before ReadJson because ReadJson adds straight into them.
		this.mPathMap = new Hashtable();
		this.mSectionMap = new Hashtable();
		this.mGoldMap = new Hashtable();
		this.mCacheTransform = new GameObject("PathCache");
		
		string jsonText = ResourceManager.getInstance().LoadText(path, ResourceManager.ResourceLocation.Resource);
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject (jsonText);
		this.ReadJson(jsonData);
		
		GameObject aPrefab = ResourceManager.getInstance().LoadPrefab("Prefab/Path/PathObjectPool", ResourceManager.ResourceLocation.Resource);
		GameObject newobj = (GameObject)GameObject.Instantiate(aPrefab);
		this.mPathObjectPool = newobj.GetComponent<SpawnPool>();
		// Static handle to the pool object, kept alongside the instance field.
		oldpool = this.mPathObjectPool.gameObject;

		// One prefab pool is built per option entry configured on the pool prefab.
		for (int i=0; i<this.mPathObjectPool._perPrefabPoolOptions.Count; i++)
		{
			this.mPathObjectPool.CreatePrefabPool(this.mPathObjectPool._perPrefabPoolOptions[i]);
		}

		this.mCacheObject = new ArrayList();
	}
	/// <summary>
	/// The Hashtable indexer returns null for an unknown ID, so mCurrData becomes null and
	/// UpdateCachePath then lays nothing.
	/// </summary>
	public void CreatPath(int aID, int aSeed)
	{
		this.mCurrData = (PathData)this.mPathMap[aID];
		this.Reset(aSeed);
	}
	public void Reset(int aSeed)
	{
		// Every later show-chance draw and path decision reads this shared seed.
		CommonFunction.iFixedRandomSeed = aSeed;
		
		// Starting below zero lets the first UpdateCachePath call, with any distance of at least
		// -19, lay a section immediately.
		this.mCacheDis = -19;
		this.mCacheEndPoint = this.mOriginPos;

		if (this.mCurrData!=null)
		{
			this.mCurrData.Reset();
		}

		// Despawns every tracked object so a restart begins with an empty track.
		this.ClearCacheObjectOld();
	}
	/// <summary>
	/// An unknown ID is ignored and the current path stays active. The old path is reset before
	/// being replaced.
	/// </summary>
	public void ChangePath(int aID)
	{
		if (this.mPathMap[aID] != null)
		{
			if (this.mCurrData!=null)
			{
				this.mCurrData.Reset();
			}
			this.mCurrData = (PathData)this.mPathMap[aID];
			// A path with BaseStart gets the distance already covered on the travel axis. For
			// example, with direction 1 and end point x = -120 it receives 120; otherwise it
			// receives -1.
			if (this.mCurrData.BaseStart)
			{
				float aDis;
				if (this.mCurrDir==0 || this.mCurrDir==1)
				{
					aDis = Mathf.Abs(this.mCacheEndPoint.x);
				}
				else
				{
					aDis = Mathf.Abs(this.mCacheEndPoint.z);
				}
				this.mCurrData.SetPathBase(aDis);
			}
			else
			{
				this.mCurrData.SetPathBase(-1);
			}
		}
	}
	/// <summary>
	/// Example: with mCacheDis 40, a distance of 39 does nothing and 40 lets the path switch if
	/// needed and then pick the next section. A negative section ID means no section is laid.
	/// </summary>
	public void UpdateCachePath(float aCurrDis)
	{
		if (this.mCurrData!=null && aCurrDis>=this.mCacheDis)
		{
			if (this.mCurrData.Change(CommonFunction.iFixedRandomSeed))
			{
				this.ChangePath(this.mCurrData.GetChangePathID(CommonFunction.iFixedRandomSeed));
			}
			
			int aId = this.mCurrData.NextSection(aCurrDis, CommonFunction.iFixedRandomSeed);
			if (aId >= 0)
			{
				this.SetPathSection(aId);
			}
		}
	}

	/// <summary>
	/// Walks backwards so RemoveAt does not skip entries. An entry that throws is skipped, and the
	/// sweep goes on with the rest.
	/// </summary>
	public void UpdateCachePathObject(Vector3 aCurrPoint)
	{
		if (this.mCacheObject!=null && this.mCacheObject.Count>0)
		{
			for (int i=this.mCacheObject.Count - 1;i>=0;i--)
			{
				try 
				{
					AbsPoolObject aAPO = ((GameObject)this.mCacheObject[i]).GetComponent<AbsPoolObject>();
					if (aAPO!=null && aAPO.CheckDespawnDis(aCurrPoint, this.mCurrDir))
					{
						// The object is despawned before it is removed from the list, since
						// removing first would lose the reference.
						this.DespawnPoolObject((GameObject)this.mCacheObject[i]);
						this.mCacheObject.RemoveAt(i);
					}
				}
				catch (Exception)
				{
					continue;
				}
			}
		}
	}
	/// <summary>
	/// Despawns every tracked object regardless of distance.
	/// </summary>
	public void ClearCacheObjectOld()
	{
		if (this.mCacheObject!=null && this.mCacheObject.Count>0)
		{
		
			for(int i=this.mCacheObject.Count-1;i>=0;i--)
			{
				this.DespawnPoolObject((GameObject)this.mCacheObject[i]);
				this.mCacheObject.RemoveAt(i);
			}
		}
	}
	/// <summary>
	/// Only objects tagged "Brick" whose x is at most 40 ahead of aCurrPoint are removed, including
	/// all behind it. Example: with the point at x 100, a brick at 130 goes and one at 150 stays.
	/// </summary>
	public void ClearCacheObject(Vector3 aCurrPoint)
	{
		if (this.mCacheObject!=null && this.mCacheObject.Count>0)
		{
			for(int i=this.mCacheObject.Count-1;i>=0;i--)
			{
				AbsPoolObject aAPO = ((GameObject)this.mCacheObject[i]).GetComponent<AbsPoolObject>();
				if (aAPO!=null && aAPO.tag == "Brick")
				{
					if (aAPO.transform.position.x - aCurrPoint.x <= 40)
					{
						this.DespawnPoolObject((GameObject)this.mCacheObject[i]);
						this.mCacheObject.RemoveAt(i);
					}
				}
			}
		}
	}

	/// <summary>
	/// Staged spawning state. The counters are incremented before indexing, so each one equals the
	/// number already spawned from tQueuedSection.
	/// </summary>
	public int iBrickCount = 0;
	public bool ifCreateBrick = false;
	public int iItemCount = 0;
	public bool ifCreateItem = false;
	PathSection tQueuedSection;

	public static GameObject oldpool;
	/// <summary>
	/// Spawns at most one brick and one item per call. Example: a section with 3 bricks spawns them
	/// on calls 1 to 3, and call 4 clears the flag and resets the counter.
	/// </summary>
	public void UpdateCachePathAgain(float aCurrDis)
	{
		if(this.ifCreateBrick&&this.tQueuedSection!=null){
			if(this.iBrickCount<this.tQueuedSection.mBrick.Length){
				this.iBrickCount++;
				this.SetPathObject(this.tQueuedSection.mBrick[this.iBrickCount-1], this.mCacheTransform.transform);
			}
			else{
				this.ifCreateBrick = false;
				this.iBrickCount = 0;
			}
		}
		if(this.ifCreateItem&&this.tQueuedSection!=null){
			if (this.tQueuedSection.mItem != null) {
				if (this.iItemCount < this.tQueuedSection.mItem.Length) {
					this.iItemCount++;
					this.SetPathObject (this.tQueuedSection.mItem [this.iItemCount - 1], this.mCacheTransform.transform);
				} else {
					this.ifCreateItem = false;
					this.iItemCount = 0;
				}
			}
		}
	}

	/// <summary>
	/// Runs only the brick half of UpdateCachePathAgain and shares its counters, so using both on
	/// one section advances the same brick count.
	/// </summary>
	public void UpdateCachePathGold(float aCurrDis)
	{
		if(this.ifCreateBrick&&this.tQueuedSection!=null){
			if(this.iBrickCount<this.tQueuedSection.mBrick.Length){
				this.iBrickCount++;
				this.SetPathObject(this.tQueuedSection.mBrick[this.iBrickCount-1], this.mCacheTransform.transform);
			}
			else{
				this.ifCreateBrick = false;
				this.iBrickCount = 0;
			}
		}
	}

	/// <summary>
	/// Clamps the lane into 0..mWayMax-1. Example: origin -2, space 2, max 3; lane 5 clamps to 2,
	/// giving 2, and lane -1 clamps to 0, giving -2.
	/// </summary>
	public float GetWayZ(int aWay)
	{
		if (aWay < 0)
			aWay = 0;
		else if (aWay >= this.mWayMax)
			aWay = this.mWayMax - 1;
		
		return this.mWayOriginZ + this.mWaySpace * aWay;
	}
	
	public void SetPathSection(int aSectionID) 
	{
		// mCacheDis becomes the signed start coordinate of the section just placed, so the next
		// one is laid once the player reaches this one's start. Example: direction 0, end x 0,
		// length 30 gives mCacheDis 0 and end x 30.
		float aLength = this.SetPathSection(aSectionID, this.mCacheEndPoint);
		
		if (this.mCurrDir == 0)
		{
			this.mCacheDis = this.mCacheEndPoint.x;
			this.mCacheEndPoint = this.mCacheEndPoint + new Vector3(aLength, 0, 0);
		}
		else if (this.mCurrDir == 1)
		{
			this.mCacheDis = -this.mCacheEndPoint.x;
			this.mCacheEndPoint = this.mCacheEndPoint - new Vector3(aLength, 0, 0);
		}
		else if (this.mCurrDir == 2)
		{
			this.mCacheDis = this.mCacheEndPoint.z;
			this.mCacheEndPoint = this.mCacheEndPoint + new Vector3(0, 0, aLength);
		}
		else
		{
			this.mCacheDis = -this.mCacheEndPoint.z;
			this.mCacheEndPoint = this.mCacheEndPoint - new Vector3(0, 0, aLength);								
		}
	}
	public float SetPathSection(int aSectionID, Vector3 aPos) 
	{
		// The anchor yaw follows mCurrDir, so pieces placed in local space face the travel
		// direction.
		this.mCacheTransform.transform.position = aPos;
		if (this.mCurrDir == 0)
		{
			this.mCacheTransform.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		}
		else if (this.mCurrDir == 1)
		{
			this.mCacheTransform.transform.localEulerAngles = new Vector3(0f, -180f, 0f);
		}
		else if (this.mCurrDir == 2)
		{
			this.mCacheTransform.transform.localEulerAngles = new Vector3(0f, -90f, 0f);
		}
		else
		{
			this.mCacheTransform.transform.localEulerAngles = new Vector3(0f, 90f, 0f);							
		}
		
		PathSection aSection = (PathSection)this.mSectionMap[aSectionID];
		Debug.Log("goundId "+aSectionID);
		// An unknown section returns 0 and queues nothing, so the end point does not advance.
		if (aSection != null)
		{
			this.SetPathObjectGround(aSection.mGround, this.mCacheTransform.transform);
			tQueuedSection = aSection;
			ifCreateBrick = true;
			ifCreateItem = true;
			return aSection.Length;
		}
		return 0;
	}
	
	public void SetPathObject(PathObject aObject, Transform aSectionTransform)
	{
		if (aObject == null)
			return;
		
		// A ShowPer of 1 or more always shows the piece and 0 or less never does; between these a
		// seeded draw above ShowPer skips it. Example: ShowPer 0.3 and draw 0.5 skips it.
		if (aObject.ShowPer < 1.0f)
		{
			if (aObject.ShowPer <= 0.0f)
				return;
			
			float aTemp = CommonFunction.RandomSeed(0.0f, 1.0f, CommonFunction.iFixedRandomSeed);
			if (aTemp > aObject.ShowPer)
				return;
		}
		
		GameObject aPObject;
		Transform aPTransform;
		// Each shape offset gets its own copy. Only a piece without shapes spawns its children.
		if (aObject.mShape.Length > 0)
		{
			for (int i=0; i<aObject.mShape.Length; i++)
			{
				aPObject = this.SpawnPoolObject(aObject);
				aPTransform = aPObject.transform.parent;
				// Parenting to the anchor lets a local offset set the world pose. Restoring the
				// pool parent afterwards keeps that world pose.
				aPObject.transform.parent = aSectionTransform;
				aPObject.transform.localPosition = aObject.mOffsetPos + aObject.mShape[i];
				aPObject.transform.localEulerAngles = new Vector3(0, 0, 0);
				aPObject.transform.parent = aPTransform;
			}
		}
		else
		{
			aPObject = this.SpawnPoolObject(aObject);
			aPTransform = aPObject.transform.parent;
			aPObject.transform.parent = aSectionTransform;
			aPObject.transform.localPosition = aObject.mOffsetPos;
			aPObject.transform.localEulerAngles = new Vector3(0, 0, 0);
			aPObject.transform.parent = aPTransform;
			
			if (aObject.mChildObject != null)
			{
				for (int i=0; i<aObject.mChildObject.Length; i++)
				{
					this.SetChildPathObject(aObject.mChildObject[i], aPObject);
				}
			}
		}
	}

	/// <summary>
	/// Works like SetPathObject, but ground pieces get a local rotation of (-90, -90, 0) relative
	/// to the anchor.
	/// </summary>
	public void SetPathObjectGround(PathObject aObject, Transform aSectionTransform)
	{
		if (aObject == null)
			return;
		
		if (aObject.ShowPer < 1.0f)
		{
			if (aObject.ShowPer <= 0.0f)
				return;
			
			float aTemp = CommonFunction.RandomSeed(0.0f, 1.0f, CommonFunction.iFixedRandomSeed);
			if (aTemp > aObject.ShowPer)
				return;
		}
		
		GameObject aPObject;
		Transform aPTransform;
		if (aObject.mShape.Length > 0)
		{
			for (int i=0; i<aObject.mShape.Length; i++)
			{
				aPObject = this.SpawnPoolObject(aObject);
				aPTransform = aPObject.transform.parent;
				aPObject.transform.parent = aSectionTransform;
				aPObject.transform.localPosition = aObject.mOffsetPos + aObject.mShape[i];
				aPObject.transform.localEulerAngles = new Vector3(-90, -90, 0);
				aPObject.transform.parent = aPTransform;
			}
		}
		else
		{
			aPObject = this.SpawnPoolObject(aObject);
			aPTransform = aPObject.transform.parent;
			aPObject.transform.parent = aSectionTransform;
			aPObject.transform.localPosition = aObject.mOffsetPos;
			aPObject.transform.localEulerAngles = new Vector3(-90, -90, 0);
			aPObject.transform.parent = aPTransform;
			
			if (aObject.mChildObject != null)
			{
				for (int i=0; i<aObject.mChildObject.Length; i++)
				{
					this.SetChildPathObject(aObject.mChildObject[i], aPObject);
				}
			}
		}
	}
	/// <summary>
	/// Places the piece relative to an already spawned parent and hands the same offset to any
	/// AbsLinkObject so it can follow that parent.
	/// </summary>
	public void SetChildPathObject(PathObject aObject, GameObject aParent)
	{
		if (aObject == null)
			return;
		
		if (aObject.ShowPer < 1.0f)
		{
			if (aObject.ShowPer <= 0.0f)
				return;
			
			float aTemp = CommonFunction.RandomSeed(0.0f, 1.0f, CommonFunction.iFixedRandomSeed);
			if (aTemp > aObject.ShowPer)
				return;
		}
		
		GameObject aPObject;
		Transform aPTransform;
		if (aObject.mShape.Length > 0)
		{
			for (int i=0; i<aObject.mShape.Length; i++)
			{
				aPObject = this.SpawnPoolObject(aObject);
				aPTransform = aPObject.transform.parent;
				aPObject.transform.parent = aParent.transform;
				aPObject.transform.localPosition = aObject.mOffsetPos + aObject.mShape[i];
				aPObject.transform.localEulerAngles = new Vector3(0, 0, 0);
				aPObject.transform.parent = aPTransform;
				
				AbsLinkObject aLink = aPObject.GetComponent<AbsLinkObject>();
				if (aLink != null)
				{
					aLink.SetTarget(aParent.transform, aObject.mOffsetPos + aObject.mShape[i]);
				}
			}
		}
		else
		{
			aPObject = this.SpawnPoolObject(aObject);
			aPTransform = aPObject.transform.parent;
			aPObject.transform.parent = aParent.transform;
			aPObject.transform.localPosition = aObject.mOffsetPos;
			aPObject.transform.localEulerAngles = new Vector3(0, 0, 0);
			aPObject.transform.parent = aPTransform;
			
			AbsLinkObject aLink = aPObject.GetComponent<AbsLinkObject>();
			if (aLink != null)
			{
				aLink.SetTarget(aParent.transform, aObject.mOffsetPos);
			}
		}
	}

	public GameObject SpawnPoolObject(PathObject aObject)
	{
		// The pool key joins species and type, for example "Brick" with type 2 gives "Brick2".
		GameObject aPathObject = this.mPathObjectPool.Spawn(aObject.Species + aObject.Type).gameObject;
		if (aPathObject != null)
		{
			AbsPoolObject aAPO = aPathObject.GetComponent<AbsPoolObject>();
			if (aAPO != null)
			{
				aAPO.Spawn();
			}
			// The Contains check keeps a reused pooled instance from being listed twice.
			if (!this.mCacheObject.Contains(aPathObject))
			{
				this.mCacheObject.Add(aPathObject);
			}
		}
		return aPathObject;
	}
	/// <summary>
	/// The component is told first, then the pool takes the object back. Callers remove it from
	/// mCacheObject themselves.
	/// </summary>
	public void DespawnPoolObject(GameObject aPathObject)
	{
		if (aPathObject != null)
		{
			AbsPoolObject aAPO = aPathObject.GetComponent<AbsPoolObject>();
			if (aAPO != null)
			{
				aAPO.Despawn();
			}
			this.mPathObjectPool.Despawn(aPathObject.transform);
		}
	}
}
