using LitJson;

/// <summary>
/// Answer to login and rename: {"code":0,"id":1,"nickname":"...","sTime":ms since 1970}.
/// </summary>
public class NetLoginPacket : BasePacket
{
	public int ID = -1;
	public string NickName = string.Empty;
	public long sTime;

	public override void ReadJson (JsonData aData)
	{
		base.ReadJson (aData);
		ID = ReadInt ("id", aData, -1);
		NickName = ReadString ("nickname", aData, string.Empty);
		sTime = ReadLong ("sTime", aData);
	}
}
