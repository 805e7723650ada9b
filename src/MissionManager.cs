using LitJson;
using UnityEngine;

/// <summary>
/// The player's missions, SlotMax at a time, handed out in the order of Data/Mission; a finished
/// one counts and its slot takes the next. Also the treasure box prizes of Data/Prize (PrizeTL),
/// whose powers are the weights ToolData.randBox draws with.
/// </summary>
public class MissionManager : AbsJsonObject
{
	public const int SlotMax = 3;
	public static PrizeTemplate[] PrizeTL = new PrizeTemplate[0];
	public MissionTemplate[] mMission;
	private int[] iSlot;	// indices into mMission of the current missions, -1 when empty
	private int iNext;		// index of the next mission to hand out
	private int iDone;		// missions finished so far

	public MissionManager() {
		mMission = ReadList<MissionTemplate>("Data/Mission", "mission");
		PrizeTL = ReadList<PrizeTemplate>("Data/Prize", "prize");
		// One box slot per prize, so randBox's index is always a PrizeTL index.
		ToolData.BoxToolId = new int[PrizeTL.Length];
		ToolData.BoxChance = new float[PrizeTL.Length];
		for (int aI=0;aI<PrizeTL.Length;aI++) {
			ToolData.BoxToolId[aI] = PrizeTL[aI].ID;
			ToolData.BoxChance[aI] = Mathf.Max(0, PrizeTL[aI].Power);
		}
		Reset();
	}

	/// <summary>
	/// Checks each current mission once: a "single" one against aRound (one run), the others
	/// against aTotal (all runs). A finished one counts and its slot takes the next mission.
	/// Returns [0] the number of missions finished so far (Runner's score multiplier is
	/// floor([0]/3)+1), then [1..SlotMax] the ids of the current missions (-1 for an empty slot).
	/// </summary>
	public int[] RefreshMission(Statistics aTotal, Statistics aRound) {
		for (int aI=0;aI<iSlot.Length;aI++) {
			if (iSlot[aI] < 0) {continue;}
			MissionTemplate lM = mMission[iSlot[aI]];
			if (lM.IsFinished(lM.Single ? aRound : aTotal)) {
				Debug.Log("Mission finished: " + lM.Name);
				iDone++;
				iSlot[aI] = iNext < mMission.Length ? iNext++ : -1;
			}
		}
		int[] lResult = new int[iSlot.Length + 1];
		lResult[0] = iDone;
		for (int aI=0;aI<iSlot.Length;aI++) {
			lResult[aI + 1] = iSlot[aI] >= 0 ? mMission[iSlot[aI]].ID : -1;
		}
		return lResult;
	}

	// The progress kept by CommonData: "done", "next" and "slot"; anything unusable starts over.
	public override void ReadJson(JsonData aData) {
		Reset();
		int[] lSlot = ReadArray<int[]>("slot", aData);
		if (!IsObject(aData) || lSlot == null || lSlot.Length != SlotMax) {return;}
		iDone = Mathf.Max(0, ReadInt("done", aData, 0));
		iNext = Mathf.Clamp(ReadInt("next", aData, 0), 0, mMission.Length);
		for (int aI=0;aI<SlotMax;aI++) {
			iSlot[aI] = lSlot[aI] < mMission.Length ? lSlot[aI] : -1;
		}
	}

	public override string GetJsonBody() {
		string aStrData = string.Empty;
		aStrData = AddAttr(aStrData, "done", iDone);
		aStrData = AddAttr(aStrData, "next", iNext);
		aStrData = AddArrayAttr(aStrData, "slot", iSlot);
		return AddObjMark(aStrData);
	}

	void Reset() {
		iSlot = new int[SlotMax];
		iNext = 0;
		iDone = 0;
		for (int aI=0;aI<SlotMax;aI++) {
			iSlot[aI] = iNext < mMission.Length ? iNext++ : -1;
		}
	}

	// The objects of the array aKey in the data file aPath.
	static T[] ReadList<T>(string aPath, string aKey) where T : AbsJsonObject, new() {
		string lText = ResourceManager.getInstance().LoadText(aPath, ResourceManager.ResourceLocation.Resource);
		if (lText == null) {return new T[0];}
		JsonData lData = JsonMapper.ToObject(lText)[aKey];
		if (lData == null || !lData.IsArray) {return new T[0];}
		T[] lList = new T[lData.Count];
		for (int aI=0;aI<lList.Length;aI++) {
			lList[aI] = new T();
			lList[aI].ReadJson(lData[aI]);
		}
		return lList;
	}
}
