/// <summary>
/// Plain pooled brick whose spawn and despawn hooks do nothing.
/// </summary>
public class BrickObject : AbsPoolObject
{
	private void Start ()
	{
	}

	private void Update ()
	{
	}

	public override void Spawn ()
	{
	}

	public override void Despawn ()
	{
	}
}
