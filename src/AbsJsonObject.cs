using System.Globalization;
using System.Text;
using LitJson;
using UnityEngine;

/// <summary>
/// Base of the data classes: ReadJson fills the object from LitJson data and GetJsonBody writes it
/// back as JSON object text. The readers give the default when the data is no object, the key is
/// missing or its value is null.
/// </summary>
public class AbsJsonObject
{
	public AbsJsonObject() { }

	public virtual void ReadJson(JsonData aData) { }

	public virtual string GetJsonBody() {
		return string.Empty;
	}

	public static bool IsObject(JsonData aData) {
		return aData != null && aData.IsObject;
	}

	public static string ReadString(string aKey, JsonData aData, string aDefault = null) {
		return ToText(GetValue(aKey, aData), aDefault);
	}

	public static int ReadInt(string aKey, JsonData aData, int aDefault = 0) {
		return (int)ToLong(GetValue(aKey, aData), aDefault);
	}

	public static long ReadLong(string aKey, JsonData aData, long aDefault = 0L) {
		return ToLong(GetValue(aKey, aData), aDefault);
	}

	public static float ReadFloat(string aKey, JsonData aData, float aDefault = 0f) {
		return (float)ToDouble(GetValue(aKey, aData), aDefault);
	}

	public static bool ReadBool(string aKey, JsonData aData, bool aDefault = false) {
		return ToBool(GetValue(aKey, aData), aDefault);
	}

	/// <summary>
	/// T is int[], the one array the data classes read; null (default) when the key holds no array.
	/// </summary>
	public static T ReadArray<T>(string aKey, JsonData aData) {
		JsonData lValue = GetValue(aKey, aData);
		if (lValue == null || !lValue.IsArray) {return default(T);}
		int[] lArray = new int[lValue.Count];
		for (int aI=0;aI<lValue.Count;aI++) {
			lArray[aI] = (int)ToLong(lValue[aI], 0);
		}
		return (T)(object)lArray;
	}

	/// <summary>
	/// [x,y,z]; anything else (null included) gives Vector3.zero, missing parts 0.
	/// </summary>
	public static Vector3 ParseVector3(JsonData aData) {
		if (aData == null || !aData.IsArray) {return Vector3.zero;}
		float[] lV = new float[3];
		for (int aI=0;aI<3 && aI<aData.Count;aI++) {
			lV[aI] = (float)ToDouble(aData[aI], 0);
		}
		return new Vector3(lV[0], lV[1], lV[2]);
	}

	// Writers: each adds "key":value to the comma separated body; AddObjMark wraps it in braces.
	public static string AddAttr(string aBody, string aKey, int aValue) {
		return AddRaw(aBody, aKey, aValue.ToString(CultureInfo.InvariantCulture));
	}

	public static string AddAttr(string aBody, string aKey, long aValue) {
		return AddRaw(aBody, aKey, aValue.ToString(CultureInfo.InvariantCulture));
	}

	public static string AddAttr(string aBody, string aKey, string aValue) {
		return AddRaw(aBody, aKey, aValue == null ? "null" : Quote(aValue));
	}

	public static string AddArrayAttr(string aBody, string aKey, int[] aValue) {
		if (aValue == null) {return AddRaw(aBody, aKey, "null");}
		StringBuilder lSB = new StringBuilder("[");
		for (int aI=0;aI<aValue.Length;aI++) {
			if (aI > 0) {lSB.Append(',');}
			lSB.Append(aValue[aI].ToString(CultureInfo.InvariantCulture));
		}
		return AddRaw(aBody, aKey, lSB.Append(']').ToString());
	}

	public static string AddObjMark(string aBody) {
		return "{" + aBody + "}";
	}

	static string AddRaw(string aBody, string aKey, string aJson) {
		if (string.IsNullOrEmpty(aBody)) {return Quote(aKey) + ":" + aJson;}
		return aBody + "," + Quote(aKey) + ":" + aJson;
	}

	static string Quote(string aText) {
		StringBuilder lSB = new StringBuilder("\"");
		foreach (char lC in aText) {
			switch (lC) {
			case '"': lSB.Append("\\\""); break;
			case '\\': lSB.Append("\\\\"); break;
			case '\n': lSB.Append("\\n"); break;
			case '\r': lSB.Append("\\r"); break;
			case '\t': lSB.Append("\\t"); break;
			default:
				if (lC < ' ') {lSB.Append("\\u").Append(((int)lC).ToString("x4"));}
				else {lSB.Append(lC);}
				break;
			}
		}
		return lSB.Append('"').ToString();
	}

	// The value under aKey; null when aData is no object, the key is missing or the value is null.
	static JsonData GetValue(string aKey, JsonData aData) {
		if (!IsObject(aData)) {return null;}
		return aData[aKey];
	}

	static bool IsNumber(JsonData aValue) {
		return aValue.IsInt || aValue.IsLong || aValue.IsDouble;
	}

	static string ToText(JsonData aValue, string aDefault) {
		if (aValue == null) {return aDefault;}
		if (aValue.IsString) {return (string)aValue;}
		if (IsNumber(aValue)) {return aValue.ToString();}
		if (aValue.IsBoolean) {return (bool)aValue ? "true" : "false";}
		return aDefault;
	}

	static long ToLong(JsonData aValue, long aDefault) {
		if (aValue == null) {return aDefault;}
		if (aValue.IsInt || aValue.IsLong) {return (long)aValue;}
		if (aValue.IsDouble) {return (long)(double)aValue;}
		long lL;
		if (aValue.IsString && long.TryParse((string)aValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out lL)) {return lL;}
		return aDefault;
	}

	static double ToDouble(JsonData aValue, double aDefault) {
		if (aValue == null) {return aDefault;}
		if (IsNumber(aValue)) {return (double)aValue;}
		double lD;
		if (aValue.IsString && double.TryParse((string)aValue, NumberStyles.Float, CultureInfo.InvariantCulture, out lD)) {return lD;}
		return aDefault;
	}

	static bool ToBool(JsonData aValue, bool aDefault) {
		if (aValue == null) {return aDefault;}
		if (aValue.IsBoolean) {return (bool)aValue;}
		if (IsNumber(aValue)) {return (double)aValue != 0;}
		if (aValue.IsString) {return (string)aValue == "true" || (string)aValue == "1";}
		return aDefault;
	}
}
