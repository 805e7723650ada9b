/// <summary>
/// Controller base that also holds a game connection and makes subclasses handle network error
/// messages.
/// </summary>
public abstract class AbsNetController : AbsController
{
	protected GameConnection iConnection;

	public abstract void NetError (string aErrorMessage);

	public GameConnection Connection ()
	{
		return iConnection;
	}

	private void Start ()
	{
	}

	private void Update ()
	{
	}
}
