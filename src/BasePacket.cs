using LitJson;

/// <summary>
/// A game server answer {"code":0,...}: code 0 is success, any other code a refusal that msg
/// explains. A missing code reads as -1, a refusal.
/// </summary>
public class BasePacket : AbsJsonObject
{
	public int code = -1;
	public string msg = string.Empty;

	public override void ReadJson (JsonData aData)
	{
		base.ReadJson (aData);
		code = ReadInt ("code", aData, -1);
		msg = ReadString ("msg", aData, string.Empty);
	}
}
