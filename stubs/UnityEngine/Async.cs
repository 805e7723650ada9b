// Engine stand-in: yield instructions, coroutines, async loads, WWW and the phone (Android) bridge.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal float resumeAt;
		internal bool done;
		internal int stepped;
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	// A real HTTP GET, started at once in the background.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		static readonly List<Task> inFlight = new List<Task>();
		readonly Task<(string text, string error)> request;

		public WWW(string url)
		{
			request = Get(url);
			lock (inFlight) inFlight.Add(request);
		}
		// The host runs frames faster than real time: a request started in an earlier frame gets its
		// answer (at most 5 s later) before the next frame runs, as it would on a phone's frame pace.
		internal static void AwaitInFlight()
		{
			Task[] pending;
			lock (inFlight) { pending = inFlight.ToArray(); inFlight.Clear(); }
			if (pending.Length > 0) Task.WaitAll(pending, TimeSpan.FromSeconds(5));
		}
		static async Task<(string, string)> Get(string url)
		{
			try
			{
				using HttpResponseMessage r = await client.GetAsync(url).ConfigureAwait(false);
				string body = await r.Content.ReadAsStringAsync().ConfigureAwait(false);
				return (body, r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase);
			}
			catch (Exception e) { return ("", e.Message); }
		}
		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return isDone ? request.Result.text : ""; } }
		public string error { get { return isDone ? request.Result.error : null; } }
	}

	public class AndroidJavaClass : IDisposable
	{
		readonly string className;
		public AndroidJavaClass(string className) { this.className = className; }
		/// <summary>
		/// Calls no Java. The call goes to AndroidBridge.Handler, or is only logged when no handler
		/// is set, where Unity calls the static method of the Java class.
		/// </summary>
		public void CallStatic(string methodName, params object[] args)
		{
			if (AndroidBridge.Handler == null) Debug.Log("AndroidJavaClass: no SDK for " + className + "." + methodName);
			else AndroidBridge.Handler(className, methodName, args);
		}
		/// <summary>
		/// Releases nothing, where Unity frees the Java class reference.
		/// </summary>
		public void Dispose() { }
	}

	public static class AndroidBridge
	{
		public static Action<string, string, object[]> Handler;
		static readonly List<(string obj, string method, string message)> queue = new List<(string, string, string)>();

		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			lock (queue) queue.Add((objectName, methodName, message));
		}
		internal static void Deliver()
		{
			(string obj, string method, string message)[] list;
			lock (queue) { list = queue.ToArray(); queue.Clear(); }
			foreach (var m in list)
			{
				GameObject go = GameObject.Find(m.obj);
				if (go == null) Debug.LogError("UnitySendMessage: no object " + m.obj);
				else go.SendMessage(m.method, m.message);
			}
		}
		internal static void Clear() { lock (queue) queue.Clear(); }
	}
}
