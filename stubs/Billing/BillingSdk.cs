// Phone billing/operator SDK stand-in: takes AndroidBinding's calls through AndroidBridge.Handler and
// answers the way the SDK does, by UnitySendMessage to the "IAP" object. The phone's operator (the card
// in it) is the setting PHONE_OPERATOR, unset for none. It takes no payment, whatever the operator: every
// purchase is answered "false"; only a test's own AnswerPaid answers paid.
using UnityEngine;

public static class BillingSdk
{
	public const string ClassName = "com.game.sdk.BillingSdk";
	public const string Receiver = "IAP";
	/// <summary>What eOperator answers: no operator, a code none of the views knows.</summary>
	public const string NoOperator = "0";

	/// <summary>The operator code of the phone's card: the setting PHONE_OPERATOR, NoOperator when unset.</summary>
	public static string Operator {
		get {
			string lCode = System.Environment.GetEnvironmentVariable ("PHONE_OPERATOR");
			return string.IsNullOrEmpty (lCode) ? NoOperator : lCode;
		}
	}

	public static void Register ()
	{
		AndroidBridge.Handler = Handle;
	}

	/// <summary>
	/// For tests only: answers purchase aId as paid, through the same message as a real answer.
	/// </summary>
	public static void AnswerPaid (string aId)
	{
		Debug.Log ("billing SDK: purchase " + aId + " paid");
		AndroidBridge.UnitySendMessage (Receiver, "BuyResult", aId);
	}

	private static void Handle (string aClass, string aMethod, object[] aArgs)
	{
		if (aClass != ClassName) {
			Debug.Log ("billing SDK: no class " + aClass + " (" + aMethod + ")");
			return;
		}
		switch (aMethod) {
		case "eOperator":
			AndroidBridge.UnitySendMessage (Receiver, "OperatorCode", Operator);
			AndroidBridge.UnitySendMessage (Receiver, "TaskButton", Operator != NoOperator ? "true" : "false");
			break;
		case "netOperator":
			Debug.Log (Operator != NoOperator ? "billing SDK: netOperator opens the page of operator " + Operator : "billing SDK: netOperator, no operator page here");
			break;
		case "purchaseOperator":
			if (Arg (aArgs, 0) == "True") {
				Debug.Log ("billing SDK: exit confirmed");
				Application.Quit ();
			} else {
				Debug.Log ("billing SDK: purchaseOperator(" + Arg (aArgs, 0) + ") does nothing");
			}
			break;
		case "purchaseOperatorSimple":
			Debug.Log ("billing SDK: purchase " + Arg (aArgs, 0) + " (" + Arg (aArgs, 3) + ", price " + Arg (aArgs, 1) + ") not paid");
			AndroidBridge.UnitySendMessage (Receiver, "BuyResult", "false");
			break;
		default:
			Debug.Log ("billing SDK: no method " + aMethod);
			break;
		}
	}

	private static string Arg (object[] aArgs, int aIndex)
	{
		return aArgs != null && aIndex < aArgs.Length && aArgs[aIndex] != null ? aArgs[aIndex].ToString () : string.Empty;
	}
}
