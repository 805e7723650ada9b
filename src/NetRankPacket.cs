using LitJson;

/// <summary>
/// Answer to a city's rank request: {"code":0,"rank":[row,...]}, the best rows first and the asking
/// player's own row last; each row is read by RankItem.ReadJson.
/// </summary>
public class NetRankPacket : BasePacket
{
	public RankItem[] rank = new RankItem[0];

	public override void ReadJson (JsonData aData)
	{
		base.ReadJson (aData);
		JsonData rows = IsObject (aData) ? aData["rank"] : null;
		if (rows == null || !rows.IsArray) {
			rank = new RankItem[0];
			return;
		}
		rank = new RankItem[rows.Count];
		for (int i = 0; i < rows.Count; i++) {
			// Called on a RankItem reference: RankItem.ReadJson hides the base method rather than
			// overriding it.
			RankItem item = new RankItem ();
			item.ReadJson (rows[i]);
			rank[i] = item;
		}
	}
}
