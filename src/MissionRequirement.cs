/*
 * Describes one mission condition read from JSON: a statistic kind (Type), an optional entry ID, a
 * comparison (CountRequirement) and a target Count. IsFinished and Progress both test Type against
 * the constants to pick the matching field of a Statistics object. They then pass that value to an
 * IsSuffice or GetProgress overload chosen by the value's type. IsFinished compares the value with
 * the target, and Progress returns how far the value is from it. Both call Type.Equals, so Type
 * must be set by ReadJson before either runs.
 */
using System;
using UnityEngine;

public class MissionRequirement:AbsJsonObject
{
    /// <summary>
    /// Values of Type as they appear under the JSON key type. IsFinished and Progress match these
    /// exact, case-sensitive strings.
    /// </summary>
    public const string Type_Item          = "item";
    public const string Type_Brick         = "brick";
    public const string Type_BreakBrick    = "breakBrick";
    public const string Type_Prop          = "prop";
    public const string Type_DailyMission  = "dailyMission";
    public const string Type_Jump  = "jump";
	public const string Type_JumpTwo  = "jumpTwo";
    public const string Type_XiaoJiGold  = "XiaoJiGold";
	public const string Type_TouchBus  = "TouchBus";
	public const string Type_FlashScoreRecord = "FlashScoreRecord";

	public const string Type_BuyJiaoNang = "BuyJiaoNang";
    public const string Type_JiaoNangItem = "JiaoNangItem";
	public const string Type_duoBrick = "duoBrick";
	public const string Type_Roll = "roll";
	public const string Type_RollCenter = "rollCenter";
	public const string Type_Switch = "switch";
	public const string Type_Score = "score";
	public const string Type_GoldC = "goldC";
	public const string Type_GoldNum = "goldnum";
	public const string Type_Record = "record";
   
    public const string Type_ShopGoods = "shop";
        
    /// <summary>
    /// Comparison strings for CountRequirement: at most, exactly, or at least Count.
    /// </summary>
    public const string CR_U    = "<=";
    public const string CR_E    = "=";
    public const string CR_M    = ">=";
    
    public string Type; 
    /// <summary>
    /// For the item, prop, brick, breakBrick and shop types, this is an index into the per-entry
    /// statistic. A negative value, such as the -1 default, selects the whole array instead.
    /// </summary>
    public int ID;
    public string CountRequirement;
    public int Count;
    
    public override void ReadJson(LitJson.JsonData aData)
    {
        base.ReadJson(aData);

        Type = ReadString("type", aData, null);
        ID = ReadInt("id", aData, -1);
        CountRequirement = ReadString("requirement", aData, null);
        Count = ReadInt("count", aData, -1);
    }

    /// <summary>
    /// Finished means the statistic selected by Type satisfies CountRequirement against Count. The
    /// first matching Type check returns.
    /// </summary>
    public bool IsFinished(Statistics aS)
    {
		if(Type.Equals(Type_Score))
		{
			return IsSuffice(aS.Score);
		}
		if(Type.Equals(Type_GoldC))
		{
			return IsSuffice(aS.GoldConsum);
		}
		if(Type.Equals(Type_GoldNum))
		{
			return IsSuffice(aS.Goldnum);
		}
		if(Type.Equals(Type_Jump))
		{
			return IsSuffice(aS.Jump);
		}
		if(Type.Equals(Type_JumpTwo))
		{
			return IsSuffice(aS.JumpTwo);
		}
		if(Type.Equals(Type_XiaoJiGold))
		{
			return IsSuffice(aS.XiaoJiGold);
		}
		if(Type.Equals(Type_TouchBus))
		{
			return IsSuffice(aS.TouchBus);
		}
		if(Type.Equals(Type_FlashScoreRecord))
		{
			return IsSuffice(aS.FlashScoreRecord);
		}
		if(Type.Equals(Type_BuyJiaoNang))
		{
			return IsSuffice(aS.BuyJiaoNang);
		}
		if(Type.Equals(Type_JiaoNangItem))
		{
			return IsSuffice(aS.JiaoNangItem);
		}
		if(Type.Equals(Type_duoBrick))
		{
			return IsSuffice(aS.duoBrick);
		}
		if(Type.Equals(Type_Roll))
		{
			return IsSuffice(aS.Roll);
		}
		if(Type.Equals(Type_RollCenter))
		{
			return IsSuffice(aS.RollCenter);
		}
		if(Type.Equals(Type_Switch))
		{
			return IsSuffice(aS.Switch);
		}
		// ID >= 0 checks one entry. A negative ID passes the whole array to the int[] overload,
		// which sums it: ID -1 with Item values {2, 3} compares 5.
		if (Type.Equals(Type_Item))
        {
            if (ID >= 0)
            {
                return IsSuffice(aS.Item[ID]);
            }
            else
            {
                return IsSuffice(aS.Item);
            }
        }

        if (Type.Equals(Type_Prop))
        {
            if (ID >= 0)
            {
                return IsSuffice(aS.Prop[ID]);
            }
            else
            {
                return IsSuffice(aS.Prop);
            }
        }

        if (Type.Equals(Type_Brick))
        {
            if (ID >= 0)
            {
                return IsSuffice(aS.Brick[ID]);
            }
            else
            {
                return IsSuffice(aS.Brick);
            }
        }

        if (Type.Equals(Type_BreakBrick))
        {
            if (ID >= 0)
            {
                return IsSuffice(aS.BrickBreak[ID]);
            }
            else
            {
                return IsSuffice(aS.BrickBreak);
            }
        }

        if (Type.Equals(Type_DailyMission))
        {
            return IsSuffice(aS.DailyMission);
        }
		
		if (Type.Equals(Type_Record))
        {
            return IsSuffice(aS.Record);
        }

        if (Type.Equals(Type_ShopGoods))
        {
            if (ID >= 0)
            {
                return IsSuffice(aS.ShopGoods[ID]);
            }
            else
            {
                return IsSuffice(aS.ShopGoods);
            }
        }

        // Reached only when Type matches no constant, so an unknown kind never blocks a mission.
        return true;
    }
    
    /// <summary>
    /// Follows the same dispatch as IsFinished, but returns Count minus the current value, the
    /// amount still missing, rather than a fraction. Count 10 with a Score of 4 gives 6, and a
    /// Score of 12 gives -2.
    /// </summary>
    public float Progress(Statistics aS)
    {
		if(Type.Equals(Type_Score))
		{
			return GetProgress(aS.Score);
		}
		if(Type.Equals(Type_GoldC))
		{
			return GetProgress(aS.GoldConsum);
		}
		if(Type.Equals(Type_GoldNum))
		{
			return GetProgress(aS.Goldnum);
		}
		if(Type.Equals(Type_Jump))
		{
			return GetProgress(aS.Jump);
		}
		if(Type.Equals(Type_JumpTwo))
		{
			return GetProgress(aS.JumpTwo);
		}
		if(Type.Equals(Type_XiaoJiGold))
		{
			return GetProgress(aS.XiaoJiGold);
		}
		
		if(Type.Equals(Type_TouchBus))
		{
			return GetProgress(aS.TouchBus);
		}
		if(Type.Equals(Type_FlashScoreRecord))
		{
			return GetProgress(aS.FlashScoreRecord);
		}
		if(Type.Equals(Type_BuyJiaoNang))
		{
			return GetProgress(aS.BuyJiaoNang);
		}
		if(Type.Equals(Type_JiaoNangItem))
		{
			return GetProgress(aS.JiaoNangItem);
		}
		if(Type.Equals(Type_duoBrick))
		{
			return GetProgress(aS.duoBrick);
		}
		if(Type.Equals(Type_Roll))
		{
			return GetProgress(aS.Roll);
		}
		if(Type.Equals(Type_RollCenter))
		{
			return GetProgress(aS.RollCenter);
		}
		if(Type.Equals(Type_Switch))
		{
			return GetProgress(aS.Switch);
		}
		if (Type.Equals(Type_Item))
        {
            if (ID >= 0)
            {
                return GetProgress(aS.Item[ID]);
            }
            else
            {
                return GetProgress(aS.Item);
            }
        }

        if (Type.Equals(Type_Prop))
        {
            if (ID >= 0)
            {
                return GetProgress(aS.Prop[ID]);
            }
            else
            {
                return GetProgress(aS.Prop);
            }
        }

        if (Type.Equals(Type_Brick))
        {
            if (ID >= 0)
            {
                return GetProgress(aS.Brick[ID]);
            }
            else
            {
                return GetProgress(aS.Brick);
            }
        }

        if (Type.Equals(Type_BreakBrick))
        {
            if (ID >= 0)
            {
                return GetProgress(aS.BrickBreak[ID]);
            }
            else
            {
                return GetProgress(aS.BrickBreak);
            }
        }

        if (Type.Equals(Type_DailyMission))
        {
            return GetProgress(aS.DailyMission);
        }
		
		if (Type.Equals(Type_Record))
        {
            return GetProgress(aS.Record);
        }
        if (Type.Equals(Type_ShopGoods))
        {
            if (ID >= 0)
            {
                return GetProgress(aS.ShopGoods[ID]);
            }
            else
            {
                return GetProgress(aS.ShopGoods);
            }
        }


        // An unknown Type reports 0 here, while IsFinished reports true for it.
        return 0.0f;
    }

    /// <summary>
    /// Compares aCount with Count using the operator named by CountRequirement. &amp;&amp; binds
    /// tighter than ||, so each pair forms one case. With "&gt;=" and Count 5, a value of 5 or more
    /// passes. A requirement string that is not one of the three constants matches no case and
    /// yields false.
    /// </summary>
    bool IsSuffice(int aCount)
    {
        if (aCount <= Count && CountRequirement.Equals(CR_U)
            || aCount == Count && CountRequirement.Equals(CR_E)
            || aCount >= Count && CountRequirement.Equals(CR_M))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sums the entries before comparing, so the array counts as one total, and an empty array sums
    /// to 0. For example, {1, 4, 0} with "=" and Count 5 passes.
    /// </summary>
    bool IsSuffice(int[] aCountL)
    {
        int tCount = 0;

        for (int i = 0; i < aCountL.Length;i++ )
        {
            tCount += aCountL[i];
        }

        if (tCount <= Count && CountRequirement.Equals(CR_U)
            || tCount == Count && CountRequirement.Equals(CR_E)
            || tCount >= Count && CountRequirement.Equals(CR_M))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same rule for a long value. Count is widened to long for each comparison.
    /// </summary>
    bool IsSuffice(long aCount)
    {
        if (aCount <= Count && CountRequirement.Equals(CR_U)
            || aCount == Count && CountRequirement.Equals(CR_E)
            || aCount >= Count && CountRequirement.Equals(CR_M))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same rule for a float, where "=" needs an exact float match: a value of 4.999 fails against
    /// Count 5.
    /// </summary>
    bool IsSuffice(float aCount)
    {
        if (aCount <= Count && CountRequirement.Equals(CR_U)
            || aCount == Count && CountRequirement.Equals(CR_E)
            || aCount >= Count && CountRequirement.Equals(CR_M))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Remaining amount, Count minus aCount, returned as a float.
    /// </summary>
    float GetProgress(int aCount)
    {
        return (Count - aCount);
    }

    /// <summary>
    /// Totals the array the same way IsSuffice does, then subtracts the total from Count.
    /// </summary>
    float GetProgress(int[] aCountL)
    {
        int tCount = 0;

        for (int i = 0; i < aCountL.Length; i++)
        {
            tCount += aCountL[i];
        }

        return (Count - tCount);
    }

    /// <summary>
    /// Count - aCount is computed as a long, then converted to float.
    /// </summary>
    float GetProgress(long aCount)
    {
        return (Count - aCount);
    }

    float GetProgress(float aCount)
    {
        return (Count - aCount);
    }
}
