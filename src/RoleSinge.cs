/*
 * Holds the client-side player state as one object: identity, level, faction, honor and the two
 * currencies, each reached through properties. ReadJson fills the stats from a server JSON object
 * through the property setters, and GetJsonBody writes the same eight keys back out through the
 * getters. ID and name are not part of that exchange.
 */
using UnityEngine;
using System;

/// <summary>
/// 玩家客户端的单例数据（未来属性较多时，可以另外定义）
/// </summary>
public class RoleSinge : AbsJsonObject {
	/// <summary>
	/// 玩家类型
	/// Player  玩家自己
	/// AI      折身
	/// </summary>
	public enum RoleType {
		AI,
		Player,
	}

	public RoleType mType;
	
	private int    iID = -1;
	private string iNiceName = string.Empty;
	
	private DateTime iNowDate;

	private string iFace;

	private int iLevel;
	private int iVIP;
	private int iNation;
	
	private int iFactionID;
	private string iFactionName;

	//场景用到时，需要对外提供直接调用的函数，不建议获取iXX--------
	private int iMoneyShow;
	private int iMoneyFalse;
	private int iMoneyDouble;
	private int iMoneyNegative;
	private int iMoneyReal;

	//场景用到时，需要对外提供直接调用的函数，不建议获取iXX--------
	private int iCashShow;
	private int iCashFalse;
	private int iCashDouble;
	private int iCashNegative;
	private int iCashReal;

	private int iHonor;
	
	/// <summary>
	/// A player counts as logged in once ID is set to zero or more, since iID starts at -1.
	/// </summary>
	public bool IsLogin {
		get {
			if (iID>=0) {
				return true;
			} else {
				return false;
			}
		}
	}
	public int ID {
		get { return iID; }
		set { iID = value; }
	}
	public string NiceName {
		get { return iNiceName; }
		set { iNiceName = value;}
	}
	public DateTime NowDate {
		get {
			return iNowDate; }
		set {
			iNowDate = value;
		}
	}
	public int Level {
		get {
			return iLevel; }
		set {
			iLevel = value;
		}
	}
	public int Vip {
		get {
			return iVIP; }
		set {
			iVIP = value;
		}
	}
	public int Nation {
		get {
			return iNation; }
		set {
			iNation = value;
		}
	}
	
	public int FactionId {
		get {
			return iFactionID; }
		set {
			iFactionID = value;
		}
	}
	public string FactionName {
		get {
			return iFactionName; }
		set {
			iFactionName = value;
		}
	}
	
	/// <summary>
	/// The getter recovers the amount from iMoneyReal alone. Setting 10 stores -10*2-826 = -846,
	/// and -(-846+826)/2 gives back 10. MoneyShow returns the plain copy.
	/// </summary>
	public int Money {
		get {
			return -(iMoneyReal+826)/2; }
		set {
			iMoneyShow = value;
			iMoneyFalse = value;
			iMoneyDouble = value*2;
			iMoneyNegative = -value;
			iMoneyReal = -value*2-826;
		}
	}
	public int MoneyShow {
		get {
			return iMoneyShow; }
	}
	/// <summary>
	/// Cash uses the same scheme with 2014. Setting 5 stores -2024, and -(-2024+2014)/2 returns 5.
	/// </summary>
	public int Cash {
		get {
			return -(iCashReal+2014)/2; }
		set {
			iCashShow = value;
			iCashFalse = value;
			iCashDouble = value*2;
			iCashNegative = -value;
			iCashReal = -value*2-2014;
		}
	}
	public int CashShow {
		get {
			return iCashShow; }
	}
	
	public int Honor {
		get {
			return iHonor; }
		set {
			iHonor = value;
		}
	}
	public RoleSinge() { }
	
	public virtual void ReadJson(LitJson.JsonData aData) {
		if (!IsObject(aData)) {return;}
		
		// Missing keys fall back to the -1 defaults. Money and Cash are assigned through their
		// setters so that all their copies stay in step.
		Level = ReadInt("level", aData, -1);
		Vip = ReadInt("vip", aData, -1);
		Nation = ReadInt("nation", aData, -1);
		
		FactionId = ReadInt("factionId", aData, -1);
		FactionName = ReadString("factionName", aData);
		
		Money = ReadInt("money", aData, -1);
		Cash = ReadInt("cash", aData, -1);
		Honor = ReadInt("honor", aData, -1);
	}
	
	public virtual string GetJsonBody() {
		string aStrData = string.Empty;
		
		aStrData = AddAttr(aStrData,"level", Level);
		aStrData = AddAttr(aStrData,"vip", Vip);
		aStrData = AddAttr(aStrData,"nation", Nation);
		
		aStrData = AddAttr(aStrData,"factionId", FactionId);
		aStrData = AddAttr(aStrData,"factionName", FactionName);
		
		aStrData = AddAttr(aStrData,"money", Money);
		aStrData = AddAttr(aStrData,"cash", Cash);
		aStrData = AddAttr(aStrData,"honor", Honor);
		
		return aStrData;
	}
}
