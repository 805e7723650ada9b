using LitJson;

/// <summary>
/// Base of the templates known by an id: "id" in the data, -1 when absent.
/// </summary>
public class AbsIDTemplate : AbsJsonObject
{
	private int iID = -1;

	public int ID {
		get { return iID; }
		set { iID = value; }
	}

	public override void ReadJson(JsonData aData) {
		base.ReadJson(aData);
		ID = ReadInt("id", aData, -1);
	}
}
