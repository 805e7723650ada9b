using LitJson;

/// <summary>
/// One shop entry: its price in money (or cash when IsCash), whether it is paid for outside the
/// game (IsFee), and the content it credits.
/// </summary>
public class Goods : AbsIDTemplate
{
	public int Price;
	public bool IsFee;
	public bool IsCash;
	public ObjectContentTag[] ContentTag = new ObjectContentTag[0];

	public Goods() { }

	public override void ReadJson(JsonData aData) {
		if (!IsObject(aData)) {return;}
		base.ReadJson(aData);
		Price = ReadInt("price", aData, 0);
		IsFee = ReadBool("fee", aData, false);
		IsCash = ReadBool("cash", aData, false);
		// A missing "content" gives an empty array, so Shop can loop over it.
		if (aData["content"] != null) {
			ContentTag = new ObjectContentTag[aData["content"].Count];
			for (int aI=0;aI<ContentTag.Length;aI++) {
				ContentTag[aI] = new ObjectContentTag();
				ContentTag[aI].ReadJson(aData["content"][aI]);
			}
		}
	}
}
