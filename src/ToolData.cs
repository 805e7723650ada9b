/*
 * Holds game-wide tool and power-up settings as static fields: per-level durations and costs,
 * purchase counts, unlock flags and a weighted random pick for treasure boxes. Instances add a
 * name, info text and content tags read from JSON.
 */
using LitJson;
using UnityEngine;

public class ToolData : AbsIDTemplate
{
	public static float TanTiaoXieJumpDouble;
	public static float iTanTiaoXieTime;
	public static bool bTanTiaoXie;
	public static bool bHuaBan;
	public static float iHuaBanTime;
	public static bool bFeiXing;
	public static float iFeiXingTime;
	public static float iStartFeiXingTime;
	public static bool bDouble;
	public static float iDoubleTime;
	public static bool bXiChenQi;
	public static float iXiChenQiTime;
	public static int iZuoYouMove;
	public static int iShangMove;
	private ObjectContentTag[] iContent;
	private string iName;
	private string iInfo;
	public static string name;

	public static float BaseStartFeiXingTime = 10f;
	public static float BaseStartFeiXingSpeed = 19f;
	public static int BaseJumpDoubleLevel = 0;
	public static int BaseHuaBanLevel = 0;
	public static int BaseFeiXingLevel = 0;
	public static int BaseDoubleLevel = 0;
	public static int BaseXiChenQiLevel = 0;
	/// <summary>
	/// Each collected coin adds this many units of money.
	/// </summary>
	public static int BaseGoldDouble = 1;
	public static bool ifJumpFromHigh = false;
	public static int HuaBanNum = 2;
	public static int FeiXingNum = 3;
	public static int TanTiaoXieNum = 0;
	public static int XiChenQiNum = 0;
	public static int DoubleNum = 3;
	public static int StartFeiXingNum = 3;
	public static int StartFiveNum = 3;
	public static int StarNum = 3;
	public static int LightNum = 3;
	public static bool[] HumanIfUse = new bool[50];
	public static bool[] MotorIfUse = new bool[50];
	public static bool bStartFeiXing = false;
	public static bool bTreasureBox = false;
	public static int iFive = 1;
	/// <summary>
	/// Each cost and time table has seven entries indexed alike; entry 2 pairs a cost of 10000 with
	/// a flying time of 10.5.
	/// </summary>
	public static int[] iFeiXingCost = new int[] { 500, 3000, 10000, 30000, 60000, 90000, 120000 };
	public static int[] iTanTiaoXieCost = new int[] { 500, 3000, 10000, 30000, 60000, 90000, 120000 };
	public static int[] iXiChenQiCost = new int[] { 500, 3000, 10000, 30000, 60000, 90000, 120000 };
	public static int[] iDoubleCost = new int[] { 500, 3000, 10000, 30000, 60000, 90000, 120000 };
	public static float[] BaseFeiXingTime = new float[] { 6f, 8f, 10.5f, 12.5f, 15f, 21f, 25f };
	public static float[] BaseTanTiaoXieTime = new float[] { 7f, 10f, 13.4f, 15.8f, 19f, 25f, 30f };
	public static float[] BaseXiChenQiTime = new float[] { 7f, 10f, 13.4f, 15.8f, 19f, 25f, 30f };
	public static float[] BaseDoubleTime = new float[] { 7f, 10f, 13.4f, 15.8f, 19f, 25f, 30f };
	public static float[] BaseHuaBanTime = new float[] { 7f, 10f, 13.4f, 15.8f, 19f, 25f, 30f };
	public static float BaseHuaBanCoolTime = 5f;
	public static string NewRunModelName = "Role1";
	public static string NewHuabanModelName = "HuaBan";
	/// <summary>
	/// Both box tables have 57 slots, the same range of indices randBox can return.
	/// </summary>
	public static int[] BoxToolId = new int[57];
	public static float[] BoxChance = new float[57];
	public static int[] CapToolId = new int[5];
	public static int goldAll = 0;
	public static bool ifnewMission = true;
	public static int HighScore = 0;
	public static int[] hunmanId = new int[] { 1, 0, 0, 0 };
	public static int[] motorId = new int[] { 1, 0, 0 };
	public static bool ifnewGold = false;
	public static bool role = false;

	public string Name {
		get { return iName; }
		set { iName = value; }
	}

	public string Info {
		get { return iInfo; }
		set { iInfo = value; }
	}

	public static int randBox ()
	{
		// The index comes back as a float from Choose and is cast back to an int.
		int index = (int) Choose (BoxChance);
		Debug.Log ("randTemp " + index);
		return index;
	}

	public static float Choose (float[] probs)
	{
		float total = 0f;
		foreach (float prob in probs) {
			total += prob;
		}
		// Weights need not sum to one: the roll is scaled by their total, then each weight is
		// subtracted until the roll falls inside one. Weights {1,3} give total 4; a roll of 2
		// passes index 0, drops to 1 and picks index 1.
		float roll = Random.value * total;
		for (int i = 0; i < probs.Length; i++) {
			if (roll < probs[i]) {
				return i;
			}
			roll -= probs[i];
		}
		// Reached when the roll equals the total, since Random.value can be 1, or when every
		// weight is zero; an empty array gives -1.
		return probs.Length - 1;
	}

	public virtual void ReadJson (JsonData aData)
	{
		// Data that is not an object is ignored and the fields keep their values.
		if (!AbsJsonObject.IsObject (aData)) {
			return;
		}
		base.ReadJson (aData);
		Name = AbsJsonObject.ReadString ("name", aData, null);
		Info = AbsJsonObject.ReadString ("info", aData, null);
		// Each content entry becomes its own tag; when content is null the list is empty rather
		// than null.
		if (aData["content"] != null) {
			iContent = new ObjectContentTag[aData["content"].Count];
			for (int i = 0; i < iContent.Length; i++) {
				iContent[i] = new ObjectContentTag ();
				iContent[i].ReadJson (aData["content"][i]);
			}
		} else {
			iContent = new ObjectContentTag[0];
		}
	}

	public struct randPrize
	{
		public string name;
		public int num;
		public float power;
	}
}
