using UnityEngine;

/// <summary>
/// Calls the phone's billing/operator SDK through the Android bridge. The SDK answers later by
/// messages to the "IAP" object: eOperator by OperatorCode and TaskButton, a purchase by BuyResult.
/// </summary>
public class AndroidBinding
{
	public const string SdkClass = "com.game.sdk.BillingSdk";

	/// <summary>
	/// Asks which operator the phone's card belongs to and whether the task button shows.
	/// </summary>
	public static void eOperator ()
	{
		Call ("eOperator");
	}

	/// <summary>
	/// Opens the operator's own page (the task button).
	/// </summary>
	public static void netOperator ()
	{
		Call ("netOperator");
	}

	/// <summary>
	/// true: the exit dialog, which ends the game when confirmed.
	/// </summary>
	public static void purchaseOperator (bool aExit)
	{
		Call ("purchaseOperator", aExit);
	}

	/// <summary>
	/// Buys item aId for aPrice; aCount and aName describe what the player gets.
	/// </summary>
	public static void purchaseOperatorSimple (string aId, string aPrice, string aCount, string aName)
	{
		Call ("purchaseOperatorSimple", aId, aPrice, aCount, aName);
	}

	private static void Call (string aMethod, params object[] aArgs)
	{
		using (AndroidJavaClass sdk = new AndroidJavaClass (SdkClass)) {
			sdk.CallStatic (aMethod, aArgs);
		}
	}
}
