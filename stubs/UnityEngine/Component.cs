// Engine stand-in: Component, Behaviour and MonoBehaviour (shortcuts, messages, invokes, coroutines).
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

		public Animation animation { get { return go.animation; } }
		public AudioSource audio { get { return go.audio; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public Camera camera { get { return go.camera; } }
	}

	public class Behaviour : Component
	{
		bool enabledField = true;
		internal bool onEnabled;
		public bool enabled
		{
			get { return enabledField; }
			set { if (enabledField == value) return; enabledField = value; World.Activate(this); }
		}
		internal void SetEnabledQuietly(bool value) { enabledField = value; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) { World.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { World.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { World.invokes.RemoveAll(i => i.owner == this); }
		public void CancelInvoke(string methodName) { World.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return World.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			var m = World.FindMethod(GetType(), methodName);
			if (m == null || m.GetParameters().Length > 0) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return World.StartCoroutine(this, (IEnumerator)m.Invoke(this, null));
		}
		public static void print(object message) { Debug.Log(message); }
	}
}
