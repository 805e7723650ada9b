// Engine stand-in: Time, Input, KeyCode, Screen, Application, Debug, SystemInfo, PlayerPrefs, GUI and script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static float time { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		internal static int frameCount;
		internal static void Reset()
		{
			deltaTime = time = unscaledDeltaTime = 0f;
			frameCount = 0;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2
	}

	// Input that the host queues for coming frames: keys pressed for one frame, the left button and the pointer.
	public static class Input
	{
		internal class Frame { public HashSet<KeyCode> keys = new HashSet<KeyCode>(); public bool down, up; public Vector3? mouse; }
		static readonly List<Frame> pending = new List<Frame>();
		static Frame current = new Frame();
		static Vector3 mouse;

		internal static Frame Pending(int index)
		{
			while (pending.Count <= index) pending.Add(new Frame());
			return pending[index];
		}
		internal static void BeginFrame()
		{
			current = pending.Count > 0 ? pending[0] : new Frame();
			if (pending.Count > 0) pending.RemoveAt(0);
			if (current.mouse.HasValue) mouse = current.mouse.Value;
		}
		internal static void EndFrame()
		{
			current = new Frame();
		}
		internal static void Reset() { pending.Clear(); current = new Frame(); mouse = Vector3.zero; }

		public static bool GetKeyDown(KeyCode key) { return current.keys.Contains(key); }
		/// <summary>
		/// Only button 0 is tracked: other buttons always read false, unlike Unity, which reports
		/// each button.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && current.down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && current.up; }
		public static Vector3 mousePosition { get { return mouse; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720, unlike Unity, which reports the real screen size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}

	public static class Application
	{
		/// <summary>
		/// Reports Host.Platform (Android by default) rather than the running platform as Unity
		/// does.
		/// </summary>
		public static RuntimePlatform platform { get { return Host.Platform; } }
		public static int targetFrameRate = -1;
		/// <summary>
		/// Sends OnApplicationQuit to live behaviours but never ends the process, unlike Unity's
		/// player, which quits.
		/// </summary>
		public static void Quit()
		{
			if (Host.QuitRequested) return;
			Host.QuitRequested = true;
			foreach (MonoBehaviour b in World.behaviours.ToArray())
				if (!b.destroyed && World.Live(b.gameObject)) World.Call(b, "OnApplicationQuit");
		}
		public static void LoadLevel(string name) { World.pendingLevel = name; }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			World.pendingLevel = name;
			return World.pendingLoad = new AsyncOperation();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message ?? "Null"); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
		}
	}

	// Player preferences in a JSON file (Host.PrefsPath): written on every change, read when the host loads a level.
	public static class PlayerPrefs
	{
		class Store { public Dictionary<string, int> ints { get; set; } = new(); public Dictionary<string, string> strings { get; set; } = new(); }
		static Store store;

		internal static void Load()
		{
			store = new Store();
			try { if (File.Exists(Host.PrefsPath)) store = JsonSerializer.Deserialize<Store>(File.ReadAllText(Host.PrefsPath)) ?? new Store(); }
			catch (Exception e) { Debug.LogError("PlayerPrefs: " + e.Message); }
		}
		static Store S { get { if (store == null) Load(); return store; } }
		public static void Save() { File.WriteAllText(Host.PrefsPath, JsonSerializer.Serialize(S)); }
		/// <summary>
		/// Writes the file on every set, while Unity keeps changes in memory until Save or a quit.
		/// </summary>
		public static void SetInt(string key, int value) { S.ints[key] = value; Save(); }
		public static void SetString(string key, string value) { S.strings[key] = value; Save(); }
		public static int GetInt(string key, int defaultValue = 0) { return S.ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return S.strings.TryGetValue(key, out string v) ? v : defaultValue; }
	}

	public static class GUI
	{
		public static int depth;
		public static Color color = new Color(1f, 1f, 1f, 1f);
		/// <summary>
		/// Draws nothing here, unlike Unity.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image) { }
	}


	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
