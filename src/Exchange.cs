/// <summary>
/// One exchange entry of the shop, known by its id.
/// </summary>
public class Exchange : AbsIDTemplate
{
	public Exchange() { }
}
