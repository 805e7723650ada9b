/// <summary>
/// Makes the packet that reads the answer to each request type: 2 login and 3 rename give a
/// NetLoginPacket, 5 rank a NetRankPacket, any other a BasePacket.
/// </summary>
public class GamePacketsFactory
{
	public static GamePacketsFactory CreateF ()
	{
		return new GamePacketsFactory ();
	}

	public BasePacket CreatePacket (int aType)
	{
		switch (aType) {
		case 2:
		case 3:
			return new NetLoginPacket ();
		case 5:
			return new NetRankPacket ();
		default:
			return new BasePacket ();
		}
	}
}
