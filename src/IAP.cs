using UnityEngine;

/// <summary>
/// Receives the phone SDK's answers, which come as UnitySendMessage("IAP", method, value): the level
/// needs an object named "IAP" with this component. aa is the operator code, bb is "true" when the
/// task button shows, buyInfo the purchase result (the purchase id when paid, "false" when not).
/// </summary>
public class IAP : MonoBehaviour
{
	public static string aa = string.Empty;
	public static string bb = "false";
	public static string buyInfo = string.Empty;

	public void OperatorCode (string aCode)
	{
		aa = aCode;
	}

	public void TaskButton (string aShow)
	{
		bb = aShow;
	}

	public void BuyResult (string aResult)
	{
		buyInfo = aResult;
	}
}
