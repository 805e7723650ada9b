// Host standing in for the engine's player: it loads level Main, runs frames of 1/30 s and takes typed commands
// from standard input, one a line: wait S | key NAME | click PATH | type PATH TEXT | swipe DX DY | show | quit.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

static class Program
{
	const float Dt = 1f / 30f;

	static int Main()
	{
		BillingSdk.Register();
		Host.LoadLevel("Main");
		Host.Frame(Dt);

		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			if (Console.IsInputRedirected)
				Console.WriteLine("> " + line);
			int space = line.IndexOf(' ');
			string cmd = space < 0 ? line : line.Substring(0, space);
			string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
			if (cmd == "quit")
				break;
			try
			{
				Run(cmd, arg);
			}
			catch (Exception e)
			{
				Console.WriteLine("host: " + cmd + " failed: " + e);
			}
		}
		// Leaving the host ends the application, which the scripts hear as OnApplicationQuit.
		Application.Quit();
		return 0;
	}

	static void Run(string cmd, string arg)
	{
		switch (cmd)
		{
			case "wait":
				Host.Advance(Number(arg), Dt);
				break;
			case "key":
				Host.PressKey(Enum.Parse<KeyCode>(arg, true));
				Host.Frame(Dt);
				break;
			case "click":
				if (!Host.Click(arg))
					Console.WriteLine("host: no active object at " + arg);
				Host.Frame(Dt);
				break;
			case "type":
				int gap = arg.IndexOf(' ');
				GameObject field = GameObject.Find(gap < 0 ? arg : arg.Substring(0, gap));
				UILabel input = field == null ? null : field.GetComponentInChildren<UILabel>();
				if (input == null)
					Console.WriteLine("host: no active text field at " + arg);
				else
					input.text = gap < 0 ? "" : arg.Substring(gap + 1);
				Host.Frame(Dt);
				break;
			case "swipe":
				string[] d = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				Host.Swipe(Number(d[0]), Number(d[1]));
				for (int i = 0; i < 3; i++)
					Host.Frame(Dt);
				break;
			case "show":
				foreach (GameObject root in Host.Roots())
					Show(root, root.name, null, 0);
				break;
			default:
				Console.WriteLine("host: commands are wait S, key NAME, click PATH, type PATH TEXT, swipe DX DY, show, quit");
				break;
		}
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Prints the active object if it is a UI element (label, sprite, click listener, or a collider inside a
	/// view), one line indented under the printed objects above it, with the path that `click` takes; then walks
	/// its active children.
	/// </summary>
	static void Show(GameObject go, string path, AbsView view, int depth)
	{
		if (!go.activeSelf)
			return;
		view = go.GetComponent<AbsView>() ?? view;
		UILabel label = go.GetComponent<UILabel>();
		UISprite sprite = go.GetComponent<UISprite>();
		bool listener = go.GetComponent<UIEventListener>() != null;
		bool button = listener || view != null && go.GetComponent<Collider>() != null;
		if (label != null || sprite != null || button)
		{
			StringBuilder sb = new StringBuilder(new string(' ', depth * 2)).Append(path);
			if (button)
				sb.Append(" [button]");
			if (label != null)
				sb.Append(" text=\"").Append((label.text ?? "").Replace("\n", "\\n")).Append('"');
			if (sprite != null)
				sb.Append(" sprite=").Append(sprite.spriteName);
			Console.WriteLine(sb.ToString());
			depth++;
		}
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; i++)
		{
			GameObject child = t.GetChild(i).gameObject;
			Show(child, path + "/" + child.name, view, depth);
		}
	}
}
