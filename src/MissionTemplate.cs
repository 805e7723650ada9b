/*
 * Holds a mission definition read from JSON: display texts, level, weight, finish cost, a main
 * requirement, optional sub-requirements, a Reward and the IDs under prevID. Completion needs the
 * main requirement and every present sub-requirement to pass. Progress comes from the main
 * requirement alone.
 */
using System;
using UnityEngine;

public class MissionTemplate:AbsJsonObject
{
    public int ID;
    public string Name;
    public string Info;
    public string Icon;
    public bool Single;
    public int Level;
    public int Weight;
    public int FinishConsume;
    public MissionRequirement mainR;
    public MissionRequirement[] subR;
    public Reward myReward;
    public int[] PrevMID;

    public float Progress;
    public float gotCount;
    
    public override void ReadJson(LitJson.JsonData aData)
    {
        base.ReadJson(aData);

        ID = ReadInt("id", aData, -1);
        Name = ReadString("name", aData, null);
        Info = ReadString("info", aData, null);
        Icon = ReadString("icon", aData, null);
        Level = ReadInt("level", aData, -1);
        Weight = ReadInt("weight", aData, -1);
        FinishConsume = ReadInt("finishConsume", aData, -1);
        Single = ReadBool("single", aData, false);
		
		// mainR is created only when the node is a JSON object; otherwise it stays null.
		if (IsObject(aData["mainR"]))
        {
            mainR = new MissionRequirement();
            mainR.ReadJson(aData["mainR"]);
        }

		if (aData["subR"] != null)
        {
            subR = new MissionRequirement[aData["subR"].Count];
            for (int i = 0; i < aData["subR"].Count; i++)
            {
            	// Entries that are not JSON objects leave a null slot in subR, which IsFinished
            	// skips.
            	if (IsObject(aData["subR"][i]))
                {
                    subR[i] = new MissionRequirement();
                    subR[i].ReadJson(aData["subR"][i]);
            	}
            }
        }

        if (IsObject(aData["reward"]))
        {
            myReward = new Reward();
            myReward.ReadJson(aData["reward"]);
        }

		PrevMID = ReadArray<int[]>("prevID", aData);
    }


    //If data not updated, this method will return incorret data!
    public bool IsFinished(Statistics aS)
    {
        // A null mainR or subR counts as met, so a template with no requirements reports finished
        // for any non-null aS.
        if (aS == null)
        {
            return false;
        }

        if (mainR != null && !mainR.IsFinished(aS))
        {
            return false;
        }

        if (subR != null)
        {
            for(int i = 0; i < subR.Length; i++)
            {
                if (subR[i] != null && !subR[i].IsFinished(aS))
                {
                    return false;
                }
            }
        }

        return true;
    }
	
	/// <summary>
	/// Delegates to mainR.Progress, which yields the amount still missing rather than a fraction.
	/// Sub-requirements do not affect it.
	/// </summary>
	public float GetProgress(Statistics aS)
    {
        if (aS == null)
        {
            return 0.0f;
        }

        if (mainR == null)
        {
            return 0.0f;
        }

        return mainR.Progress(aS);
    }
}
