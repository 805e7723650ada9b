// Json library stand-in: JsonData, the parsed tree the game's readers walk (objects, arrays, strings, numbers,
// booleans). Built from a System.Text.Json document; a JSON null is a null JsonData.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace LitJson
{
	public class JsonData
	{
		enum Kind { Object, Array, String, Int, Long, Double, Boolean }

		readonly Kind mKind;
		readonly string mText;	// the string's value, or the JSON text of a number or boolean
		readonly Dictionary<string, JsonData> mObject;
		readonly List<JsonData> mArray;

		JsonData(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					mKind = Kind.Object;
					mObject = new Dictionary<string, JsonData>();
					foreach (JsonProperty p in e.EnumerateObject())
					{
						mObject[p.Name] = From(p.Value);
					}
					break;
				case JsonValueKind.Array:
					mKind = Kind.Array;
					mArray = new List<JsonData>();
					foreach (JsonElement item in e.EnumerateArray())
					{
						mArray.Add(From(item));
					}
					break;
				case JsonValueKind.String:
					mKind = Kind.String;
					mText = e.GetString();
					break;
				case JsonValueKind.Number:
					mText = e.GetRawText();
					mKind = mText.IndexOfAny(new[] { '.', 'e', 'E' }) >= 0 ? Kind.Double
						: e.TryGetInt32(out _) ? Kind.Int
						: e.TryGetInt64(out _) ? Kind.Long : Kind.Double;
					break;
				default:
					mKind = Kind.Boolean;
					mText = e.GetRawText();
					break;
			}
		}

		/// <summary>
		/// The tree of an element; null for a JSON null.
		/// </summary>
		internal static JsonData From(JsonElement e)
		{
			return e.ValueKind == JsonValueKind.Null || e.ValueKind == JsonValueKind.Undefined ? null : new JsonData(e);
		}

		/// <summary>
		/// The member of an object; null when the key is missing or this is not an object.
		/// </summary>
		public JsonData this[string key]
		{
			get
			{
				JsonData value;
				return mObject != null && key != null && mObject.TryGetValue(key, out value) ? value : null;
			}
		}

		/// <summary>
		/// The element of an array; null when out of range or this is not an array.
		/// </summary>
		public JsonData this[int index]
		{
			get { return mArray != null && index >= 0 && index < mArray.Count ? mArray[index] : null; }
		}

		/// <summary>
		/// Elements of an array or members of an object; 0 for anything else.
		/// </summary>
		public int Count
		{
			get { return mArray != null ? mArray.Count : mObject != null ? mObject.Count : 0; }
		}

		public bool IsObject { get { return mKind == Kind.Object; } }
		public bool IsArray { get { return mKind == Kind.Array; } }
		public bool IsString { get { return mKind == Kind.String; } }
		public bool IsInt { get { return mKind == Kind.Int; } }
		public bool IsLong { get { return mKind == Kind.Long; } }
		public bool IsDouble { get { return mKind == Kind.Double; } }
		public bool IsBoolean { get { return mKind == Kind.Boolean; } }

		bool IsNumberOrString { get { return mKind == Kind.Int || mKind == Kind.Long || mKind == Kind.Double || mKind == Kind.String; } }

		/// <summary>
		/// A string's value, a number's or boolean's JSON text; "JsonData object" / "JsonData array" otherwise.
		/// </summary>
		public override string ToString()
		{
			return mText ?? (mKind == Kind.Object ? "JsonData object" : "JsonData array");
		}

		double ToDouble()
		{
			double d;
			if (IsNumberOrString && double.TryParse(mText, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
			{
				return d;
			}
			throw Fail("a number");
		}

		long ToLong()
		{
			long l;
			if (IsNumberOrString && long.TryParse(mText, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
			{
				return l;
			}
			return (long)ToDouble();
		}

		bool ToBool()
		{
			bool b;
			if ((mKind == Kind.Boolean || mKind == Kind.String) && bool.TryParse(mText, out b))
			{
				return b;
			}
			if (IsNumberOrString)
			{
				return ToDouble() != 0;
			}
			throw Fail("a boolean");
		}

		InvalidCastException Fail(string what)
		{
			return new InvalidCastException("JsonData " + ToString() + " is not " + what);
		}

		static JsonData NotNull(JsonData data)
		{
			if (data == null)
			{
				throw new InvalidCastException("JsonData is null");
			}
			return data;
		}

		public static explicit operator string(JsonData data)
		{
			return data == null ? null : data.ToString();
		}

		public static explicit operator int(JsonData data)
		{
			return (int)NotNull(data).ToLong();
		}

		public static explicit operator long(JsonData data)
		{
			return NotNull(data).ToLong();
		}

		public static explicit operator float(JsonData data)
		{
			return (float)NotNull(data).ToDouble();
		}

		public static explicit operator double(JsonData data)
		{
			return NotNull(data).ToDouble();
		}

		public static explicit operator bool(JsonData data)
		{
			return NotNull(data).ToBool();
		}
	}
}
