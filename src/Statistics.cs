/*
 * Per-player statistics counters that are written to and read from JSON through AbsJsonObject
 * helpers and can be merged with +. GetJsonBody adds each field under its key and wraps the result
 * as an object; ReadJson reads the same keys back, with -1 for a missing scalar. Merging sums
 * every instance counter and array element by element, but keeps the higher MaxScore.
 */
using LitJson;

public class Statistics : AbsJsonObject
{
	public int DailyMission;
	public long Jump;
	public long JumpTwo;
	public long XiaoJiGold;
	public long TouchBus;
	public long FlashScoreRecord;
	public long BuyJiaoNang;
	public long JiaoNangItem;
	public long duoBrick;
	public long Roll;
	public long RollCenter;
	public long Switch;
	public long Score;
	public int MaxScore;
	public long GoldConsum;
	public long Goldnum;
	public int Record;
	/// <summary>
	/// These two are static, so all instances share them and they are neither serialized nor
	/// merged.
	/// </summary>
	public static int nowScore;
	public static int nowDoubleNum = 1;
	/// <summary>
	/// These sizes are only defaults; ReadJson replaces each array with the one read from the data.
	/// </summary>
	public int[] Item = new int[13];
	public int[] Prop = new int[12];
	public int[] Brick = new int[7];
	public int[] BrickBreak = new int[7];
	public int[] ShopGoods = new int[256];

	public override string GetJsonBody ()
	{
		// Keys do not follow one case rule (XiaoJiGold and TouchBus keep capitals, jump does not),
		// so readers must match these literals, not the field names.
		string body = string.Empty;
		body = AbsJsonObject.AddArrayAttr (body, "item", Item);
		body = AbsJsonObject.AddArrayAttr (body, "prop", Prop);
		body = AbsJsonObject.AddArrayAttr (body, "brick", Brick);
		body = AbsJsonObject.AddArrayAttr (body, "brickBreak", BrickBreak);
		body = AbsJsonObject.AddAttr (body, "jump", Jump);
		body = AbsJsonObject.AddAttr (body, "jumpTwo", JumpTwo);
		body = AbsJsonObject.AddAttr (body, "XiaoJiGold", XiaoJiGold);
		body = AbsJsonObject.AddAttr (body, "TouchBus", TouchBus);
		body = AbsJsonObject.AddAttr (body, "FlashScoreRecord", FlashScoreRecord);
		body = AbsJsonObject.AddAttr (body, "BuyJiaoNang", BuyJiaoNang);
		body = AbsJsonObject.AddAttr (body, "JiaoNangItem", JiaoNangItem);
		body = AbsJsonObject.AddAttr (body, "duoBrick", duoBrick);
		body = AbsJsonObject.AddAttr (body, "dailyMission", DailyMission);
		body = AbsJsonObject.AddAttr (body, "roll", Roll);
		body = AbsJsonObject.AddAttr (body, "rollCenter", RollCenter);
		body = AbsJsonObject.AddAttr (body, "switch", Switch);
		body = AbsJsonObject.AddAttr (body, "score", Score);
		body = AbsJsonObject.AddAttr (body, "maxScore", MaxScore);
		body = AbsJsonObject.AddAttr (body, "goldConsum", GoldConsum);
		body = AbsJsonObject.AddAttr (body, "goldnum", Goldnum);
		body = AbsJsonObject.AddAttr (body, "record", Record);
		body = AbsJsonObject.AddArrayAttr (body, "shop", ShopGoods);
		return AbsJsonObject.AddObjMark (body);
	}

	public override void ReadJson (JsonData aData)
	{
		// Base fields are read first; a scalar missing from the data becomes -1, which marks it as
		// absent rather than zero.
		base.ReadJson (aData);
		Item = AbsJsonObject.ReadArray<int[]> ("item", aData);
		Prop = AbsJsonObject.ReadArray<int[]> ("prop", aData);
		Brick = AbsJsonObject.ReadArray<int[]> ("brick", aData);
		BrickBreak = AbsJsonObject.ReadArray<int[]> ("brickBreak", aData);
		DailyMission = AbsJsonObject.ReadInt ("dailyMission", aData, -1);
		Jump = AbsJsonObject.ReadLong ("jump", aData, -1L);
		JumpTwo = AbsJsonObject.ReadLong ("jumpTwo", aData, -1L);
		XiaoJiGold = AbsJsonObject.ReadLong ("XiaoJiGold", aData, -1L);
		TouchBus = AbsJsonObject.ReadLong ("TouchBus", aData, -1L);
		FlashScoreRecord = AbsJsonObject.ReadLong ("FlashScoreRecord", aData, -1L);
		BuyJiaoNang = AbsJsonObject.ReadLong ("BuyJiaoNang", aData, -1L);
		JiaoNangItem = AbsJsonObject.ReadLong ("JiaoNangItem", aData, -1L);
		duoBrick = AbsJsonObject.ReadLong ("duoBrick", aData, -1L);
		Roll = AbsJsonObject.ReadLong ("roll", aData, -1L);
		RollCenter = AbsJsonObject.ReadLong ("rollCenter", aData, -1L);
		Switch = AbsJsonObject.ReadLong ("switch", aData, -1L);
		Score = AbsJsonObject.ReadLong ("score", aData, -1L);
		MaxScore = AbsJsonObject.ReadInt ("maxScore", aData, -1);
		GoldConsum = AbsJsonObject.ReadLong ("goldConsum", aData, -1L);
		Goldnum = AbsJsonObject.ReadLong ("goldnum", aData, -1L);
		Record = AbsJsonObject.ReadInt ("record", aData, -1);
		ShopGoods = AbsJsonObject.ReadArray<int[]> ("shop", aData);
	}

	private static int[] AddArray (int[] first, int[] second)
	{
		int[] sum = null;
		// Arrays of different lengths give null instead of a sum; {1,2} and {3,4} give {4,6}, but
		// {1,2} and {3} give null.
		if (first.Length == second.Length) {
			sum = new int[first.Length];
			for (int i = 0; i < first.Length; i++) {
				sum[i] = first[i] + second[i];
			}
		}
		return sum;
	}

	private static long[] AddArray (long[] first, long[] second)
	{
		long[] sum = null;
		if (first.Length == second.Length) {
			sum = new long[first.Length];
			for (int i = 0; i < first.Length; i++) {
				sum[i] = first[i] + second[i];
			}
		}
		return sum;
	}

	public static Statistics operator + (Statistics c1, Statistics c2)
	{
		// A new object is returned and neither operand is changed.
		Statistics result = new Statistics ();
		// A best score does not add up, so the higher one is kept, with a tie taking c2's value.
		if (c1.MaxScore > c2.MaxScore) {
			result.MaxScore = c1.MaxScore;
		} else {
			result.MaxScore = c2.MaxScore;
		}
		// Defaults of -1 from ReadJson add up too: two missing jump counts give -2.
		result.Score = c1.Score + c2.Score;
		result.Jump = c1.Jump + c2.Jump;
		result.JumpTwo = c1.JumpTwo + c2.JumpTwo;
		result.XiaoJiGold = c1.XiaoJiGold + c2.XiaoJiGold;
		result.TouchBus = c1.TouchBus + c2.TouchBus;
		result.FlashScoreRecord = c1.FlashScoreRecord + c2.FlashScoreRecord;
		result.BuyJiaoNang = c1.BuyJiaoNang + c2.BuyJiaoNang;
		result.JiaoNangItem = c1.JiaoNangItem + c2.JiaoNangItem;
		result.duoBrick = c1.duoBrick + c2.duoBrick;
		result.Roll = c1.Roll + c2.Roll;
		result.RollCenter = c1.RollCenter + c2.RollCenter;
		result.Switch = c1.Switch + c2.Switch;
		// Each merged array is newly made; if the two sides differ in length the field ends up
		// null.
		result.Item = AddArray (c1.Item, c2.Item);
		result.Prop = AddArray (c1.Prop, c2.Prop);
		result.Brick = AddArray (c1.Brick, c2.Brick);
		result.BrickBreak = AddArray (c1.BrickBreak, c2.BrickBreak);
		result.DailyMission = c1.DailyMission + c2.DailyMission;
		result.GoldConsum = c1.GoldConsum + c2.GoldConsum;
		result.Goldnum = c1.Goldnum + c2.Goldnum;
		result.Record = c1.Record + c2.Record;
		result.ShopGoods = AddArray (c1.ShopGoods, c2.ShopGoods);
		return result;
	}
}
