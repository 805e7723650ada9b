// UI toolkit stand-in: UIEventListener, the per-object click hook the views bind with Get(go).onClick.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;
	public object parameter;

	/// <summary>
	/// Sent by the engine (as the "OnClick" message) when the host clicks this object.
	/// </summary>
	void OnClick()
	{
		if (onClick != null)
		{
			onClick(gameObject);
		}
	}

	/// <summary>
	/// The object's listener, added when it has none.
	/// </summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null)
		{
			listener = go.AddComponent<UIEventListener>();
		}
		return listener;
	}
}
