/*
 * Holds leaderboard entries read from JSON. Each RankItem copies its fields from one JSON object,
 * and RankManager keeps separate local and network arrays of those entries.
 */
using UnityEngine;

public class RankItem : AbsJsonObject {
	public string ID;
	public string Icon;
	public string Name;
	public string Score;
	public string Date;
	public string Rank;
	public int Cityid;
	public RankItem() { }
	
	public virtual void ReadJson(LitJson.JsonData aData) {
		base.ReadJson(aData);
		ID = ReadString("id", aData);
		Icon = ReadString("icon", aData);
		Name = ReadString("name", aData);
		Score = ReadString("score", aData);
		Date = ReadString("date", aData);
		Rank = ReadString("rank", aData);
		// -1 is the default passed to ReadInt, so an entry without a city id ends up at -1, while
		// every other field stays a string.
		Cityid = ReadInt("cityid", aData, -1);
	}
	
}

public class RankManager : AbsJsonObject {
	public const int LocalMax = 10;
	
	public RankItem[] mLocalRankData;
	public RankItem[] mNetRankData;
	
	public RankManager() { }
	
	public void InitLocalRank(string aData) {
		
	}
	public string GetLocalRankData() {
		return string.Empty;
	}
	
}
