using System;
using System.Collections;
using System.Globalization;
using System.Text;
using LitJson;
using UnityEngine;

/// <summary>
/// Sends requests to the game server as GET &lt;base url&gt;?type=N&amp;a0=..&amp;a1=.. (values escaped,
/// numbers in invariant form) through WWW, and answers the receiver by SendMessage: the complete
/// method gets the packet when its code is 0, the error method gets it when the server refuses
/// (any other code), the net error method gets the error text when the server can't be reached
/// or its answer is no JSON object.
/// </summary>
public class GameConnection : MonoBehaviour
{
	private GamePacketsFactory iFactory;
	private string iBaseUrl = string.Empty;

	/// <summary>
	/// aKey would be a session key; the plain protocol has none (the game passes string.Empty).
	/// </summary>
	public void InitConnection (GamePacketsFactory aFactory, string aKey)
	{
		iFactory = aFactory;
	}

	public void SetBaseUrl (string aUrl)
	{
		iBaseUrl = aUrl ?? string.Empty;
	}

	public void DoRequest (GameObject aReceiver, string aComplete, string aError, string aNetError, int aType, object[] aArgs)
	{
		StringBuilder url = new StringBuilder (iBaseUrl);
		url.Append (iBaseUrl.Contains ("?") ? "&" : "?").Append ("type=").Append (aType);
		for (int i = 0; aArgs != null && i < aArgs.Length; i++) {
			string value = Convert.ToString (aArgs[i], CultureInfo.InvariantCulture) ?? string.Empty;
			url.Append ("&a").Append (i).Append ("=").Append (Uri.EscapeDataString (value));
		}
		StartCoroutine (Request (url.ToString (), aReceiver, aComplete, aError, aNetError, aType));
	}

	private IEnumerator Request (string aUrl, GameObject aReceiver, string aComplete, string aError, string aNetError, int aType)
	{
		WWW www = new WWW (aUrl);
		yield return www;
		if (aReceiver == null) {
			yield break;
		}
		if (!string.IsNullOrEmpty (www.error)) {
			Debug.LogWarning ("server unreachable: " + www.error);
			aReceiver.SendMessage (aNetError, www.error);
			yield break;
		}
		BasePacket packet = (iFactory ?? GamePacketsFactory.CreateF ()).CreatePacket (aType);
		string failure = null;
		try {
			JsonData data = JsonMapper.ToObject (www.text);
			if (AbsJsonObject.IsObject (data)) {
				packet.ReadJson (data);
			} else {
				failure = "server answer is no JSON object";
			}
		} catch (Exception e) {
			failure = "server answer unreadable: " + e.Message;
		}
		if (failure != null) {
			Debug.LogWarning (failure);
			aReceiver.SendMessage (aNetError, failure);
		} else if (packet.code != 0) {
			Debug.LogWarning ("server refused request " + aType + ": " + packet.code + " " + packet.msg);
			aReceiver.SendMessage (aError, packet);
		} else {
			aReceiver.SendMessage (aComplete, packet);
		}
	}
}
