/*
 * Reads a reward's shop goods IDs and counts from the JSON arrays shopGoods and count.
 */
using UnityEngine;

public class Reward : AbsJsonObject
{
    public int[] SIID;
    public int[] Count;
	
    public override void ReadJson(LitJson.JsonData aData)
    {
        base.ReadJson(aData);

        SIID = ReadArray<int[]>("shopGoods", aData);
        Count = ReadArray<int[]>("count", aData);
    }
}
