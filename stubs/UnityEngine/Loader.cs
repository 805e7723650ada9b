// Engine stand-in: the object format (.prefab/.level JSON), Resources and Instantiate's deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) { return Loader.LoadResource(path); }
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
		/// <summary>
		/// Nothing is unloaded here: the operation comes back already done at progress 1. In Unity,
		/// unused assets are unloaded over time and the operation finishes later.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
	}

	internal static class Loader
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static Dictionary<string, Type> types;
		static int scanned;

		internal static void ClearCache() { cache.Clear(); }

		internal static Object LoadResource(string path)
		{
			if (cache.TryGetValue(path, out Object cached)) return cached;
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f).FirstOrDefault() : null;
			if (file == null) return null;
			// Any file that is not a .prefab loads here as a TextAsset holding its text. Unity
			// loads images, sounds and other assets as their own types.
			if (Path.GetExtension(file).ToLowerInvariant() != ".prefab")
				return cache[path] = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(full) };
			var reader = new Reader(path);
			using JsonDocument doc = Parse(file);
			if (doc == null) return null;
			GameObject root = reader.Build(doc.RootElement, null);
			reader.root = root;
			cache[path] = root;
			reader.AssignFields();
			return root;
		}

		internal static void LoadLevel(string name)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Levels", name + ".level");
			if (!File.Exists(file)) { Debug.LogError("Level '" + name + "' not found (" + file + ")"); return; }
			using JsonDocument doc = Parse(file);
			if (doc == null) return;
			var reader = new Reader(name);
			if (doc.RootElement.TryGetProperty("objects", out JsonElement objects))
				foreach (JsonElement e in objects.EnumerateArray()) reader.tops.Add(reader.Build(e, null));
			reader.AssignFields();
			foreach (GameObject go in reader.tops) { MakeLive(go); World.roots.Add(go); }
			foreach (GameObject go in reader.tops) World.Refresh(go);
		}

		static JsonDocument Parse(string file)
		{
			try { return JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }); }
			catch (JsonException e) { Debug.LogError("Object format: " + file + ": " + e.Message); return null; }
		}

		internal static void MakeLive(GameObject go)
		{
			go.template = false;
			foreach (Transform t in go.transform.children) MakeLive(t.go);
		}

		// Component classes by simple name, from the engine and every assembly built against it (next to the program).
		internal static Type FindType(string name)
		{
			if (types == null)
				foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
					try
					{
						var an = AssemblyName.GetAssemblyName(dll);
						if (!AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == an.Name)) Assembly.Load(an);
					}
					catch (Exception) { }
			Assembly[] loaded = AppDomain.CurrentDomain.GetAssemblies();
			if (types == null || (!types.ContainsKey(name) && loaded.Length != scanned))
			{
				types = new Dictionary<string, Type>();
				scanned = loaded.Length;
				string engine = typeof(World).Assembly.GetName().Name;
				foreach (Assembly a in loaded)
					if (a.GetName().Name == engine || a.GetReferencedAssemblies().Any(r => r.Name == engine))
						foreach (Type t in a.GetTypes())
							if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) types.TryAdd(t.Name, t);
			}
			return types.TryGetValue(name, out Type found) ? found : null;
		}

		internal static FieldInfo FindField(Type type, string name)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, All);
				if (f != null) return f;
			}
			return null;
		}

		// Builds one file's objects as templates, then assigns fields once every object exists.
		class Reader
		{
			readonly string file;
			internal GameObject root;
			internal readonly List<GameObject> tops = new List<GameObject>();
			readonly List<(Component c, JsonElement e)> pending = new List<(Component, JsonElement)>();

			internal Reader(string file) { this.file = file; }

			void Error(string message) { Debug.LogError("Object format (" + file + "): " + message); }

			internal GameObject Build(JsonElement e, Transform parent)
			{
				var go = new GameObject(e.TryGetProperty("name", out JsonElement n) ? n.GetString() : "GameObject", true);
				Transform t = go.transform;
				if (parent != null) { t.parentT = parent; parent.children.Add(t); }
				if (e.TryGetProperty("active", out JsonElement a)) go.activeField = a.GetBoolean();
				if (e.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
				if (e.TryGetProperty("position", out JsonElement p)) t.localPosition = Vec(p);
				if (e.TryGetProperty("euler", out JsonElement r)) t.localEulerAngles = Vec(r);
				if (e.TryGetProperty("scale", out JsonElement s)) t.localScale = Vec(s);
				if (e.TryGetProperty("components", out JsonElement comps))
					foreach (JsonElement ce in comps.EnumerateArray())
					{
						string typeName = ce.TryGetProperty("type", out JsonElement tn) ? tn.GetString() : "";
						Type type = FindType(typeName);
						if (type == null) { Error("unknown component type '" + typeName + "' on " + go.name); continue; }
						Component c = type == typeof(Transform) ? t : (Component)Activator.CreateInstance(type, true);
						if (c != t) go.Attach(c);
						pending.Add((c, ce));
					}
				if (e.TryGetProperty("children", out JsonElement children))
					foreach (JsonElement ch in children.EnumerateArray()) Build(ch, t);
				return go;
			}

			internal void AssignFields()
			{
				foreach (var (c, e) in pending)
				{
					if (e.TryGetProperty("enabled", out JsonElement en)) Set(c, "enabled", en);
					if (e.TryGetProperty("fields", out JsonElement fields))
						foreach (JsonProperty f in fields.EnumerateObject()) Set(c, f.Name, f.Value);
				}
			}

			void Set(object target, string name, JsonElement v)
			{
				try
				{
					FieldInfo f = FindField(target.GetType(), name);
					if (f != null) { f.SetValue(target, Value(v, f.FieldType)); return; }
					PropertyInfo p = target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					if (p != null && p.CanWrite) { p.SetValue(target, Value(v, p.PropertyType)); return; }
					Error("unknown field '" + name + "' on " + target.GetType().Name);
				}
				catch (Exception ex) { Error("field '" + name + "' on " + target.GetType().Name + ": " + ex.Message); }
			}

			static Vector3 Vec(JsonElement v)
			{
				float[] f = v.EnumerateArray().Select(x => x.GetSingle()).ToArray();
				return new Vector3(f.Length > 0 ? f[0] : 0f, f.Length > 1 ? f[1] : 0f, f.Length > 2 ? f[2] : 0f);
			}

			object Value(JsonElement v, Type t)
			{
				if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
				if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
				if (t == typeof(bool)) return v.GetBoolean();
				if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt64());
				if (t == typeof(long) && v.TryGetInt64(out long l)) return l;
				if (t.IsPrimitive) return Convert.ChangeType(v.ValueKind == JsonValueKind.String ? double.Parse(v.GetString()) : v.GetDouble(), t);
				if (t == typeof(Vector3)) return Vec(v);
				if (t == typeof(Color))
				{
					float[] c = v.EnumerateArray().Select(x => x.GetSingle()).ToArray();
					return new Color(c[0], c[1], c[2], c.Length > 3 ? c[3] : 1f);
				}
				if (t.IsArray)
				{
					JsonElement[] items = v.EnumerateArray().ToArray();
					Array arr = Array.CreateInstance(t.GetElementType(), items.Length);
					for (int i = 0; i < items.Length; i++) arr.SetValue(Value(items[i], t.GetElementType()), i);
					return arr;
				}
				if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				{
					var list = (IList)Activator.CreateInstance(t);
					foreach (JsonElement item in v.EnumerateArray()) list.Add(Value(item, t.GetGenericArguments()[0]));
					return list;
				}
				if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) return Reference(v.GetString(), t);
				if (t == typeof(TextAsset)) return Resources.Load(v.GetString().TrimStart('@'));
				if (typeof(Object).IsAssignableFrom(t))
				{
					var asset = (Object)Activator.CreateInstance(t, true);
					asset.name = v.ValueKind == JsonValueKind.String ? v.GetString() : "";
					return asset;
				}
				object obj = Activator.CreateInstance(t, true);
				foreach (JsonProperty p in v.EnumerateObject()) Set(obj, p.Name, p.Value);
				return obj;
			}

			object Reference(string path, Type t)
			{
				GameObject go;
				if (path.StartsWith("@"))
				{
					go = Resources.Load(path.Substring(1)) as GameObject;
					if (go == null) { Error("no prefab '" + path.Substring(1) + "'"); return null; }
				}
				else if (root != null) go = path == "" ? root : root.transform.Find(path)?.gameObject;
				else
				{
					string[] parts = path.Split('/', 2);
					go = tops.Find(g => g.name == parts[0]);
					if (go != null && parts.Length > 1) go = go.transform.Find(parts[1])?.gameObject;
				}
				if (go == null) { Error("no object at '" + path + "'"); return null; }
				if (t == typeof(GameObject)) return go;
				Component c = go.GetComponent(t);
				if (c == null) Error("no " + t.Name + " on '" + path + "'");
				return c;
			}
		}
	}

	// Instantiate: a deep copy of the hierarchy with new components whose serialized fields are copied,
	// references into the copied hierarchy pointing at the copies.
	internal static class Cloner
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			// Only a GameObject or a Component can be copied here, and any other Object logs an
			// error and gives null. Unity clones other Objects too.
			if (src == null) { Debug.LogError("Instantiate: cannot copy " + original); return null; }
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(src, null, map);
			copy.name = src.name + "(Clone)";
			foreach (var pair in map.ToArray())
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			copy.transform.localPosition = position ?? src.transform.position;
			copy.transform.localRotation = rotation ?? src.transform.rotation;
			Loader.MakeLive(copy);
			World.roots.Add(copy);
			World.Refresh(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.name, true) { tag = s.tag, activeField = s.activeField };
			Transform t = g.transform, st = s.transform;
			map[s] = g;
			map[st] = t;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			if (parent != null) { t.parentT = parent; parent.children.Add(t); }
			foreach (Component c in s.components)
				if (!(c is Transform) && !c.destroyed)
				{
					var n = (Component)Activator.CreateInstance(c.GetType(), true);
					g.Attach(n);
					map[c] = n;
				}
			foreach (Transform child in st.children)
				if (!child.go.destroyed) CopyTree(child.go, t, map);
			return g;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool engine = from.GetType().Assembly == typeof(Cloner).Assembly;
			if (from is Behaviour b) ((Behaviour)to).SetEnabledQuietly(b.enabled);
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				CopyMembers(t, from, to, map, engine, 0);
		}

		static void CopyMembers(Type t, object from, object to, Dictionary<Object, Object> map, bool engine, int depth)
		{
			foreach (FieldInfo f in t.GetFields(All))
			{
				if (f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
				if (!engine && ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || !Serialized(f.FieldType))) continue;
				f.SetValue(to, Copy(f.GetValue(from), map, depth));
			}
		}

		// What the engine serializes: plain values, engine structs and objects, arrays/lists of them, [Serializable] classes.
		static bool Serialized(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType && t.Assembly == typeof(Cloner).Assembly) return true;
			return (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
		}

		static object Copy(object v, Dictionary<Object, Object> map, int depth)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object m) ? m : o;
				case string _: return v;
				case Array a:
					Array arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(Copy(a.GetValue(i), map, depth), i);
					return arr;
				case IList list when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
					var copy = (IList)Activator.CreateInstance(v.GetType());
					foreach (object item in list) copy.Add(Copy(item, map, depth));
					return copy;
			}
			Type t = v.GetType();
			if (t.IsValueType || depth > 7) return v;
			object obj = Activator.CreateInstance(t, true);
			for (Type b = t; b != null && b != typeof(object); b = b.BaseType) CopyMembers(b, v, obj, map, false, depth + 1);
			return obj;
		}
	}
}
