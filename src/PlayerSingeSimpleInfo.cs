/// <summary>
/// Keeps a player's experience and energy with their maxima and an energy time. Exp and Energy
/// write three fields each, and their getters read back only the doubled negated copy.
/// </summary>
public class PlayerSingeSimpleInfo:RoleSinge
{
	private int iExp;

	private int iExpNegative;

	private int iExpReal;

	private int iExpMax;

	private int iEnergy;

	private int iEnergyNegative;

	private int iEnergyReal;

	private int iEnergyMax=1;

	private long iEnergyTime;

	/// <summary>
	/// Example: setting 5 stores 5, -5 and -10, and the getter returns -(-10 / 2) = 5.
	/// </summary>
	public int Exp
	{
		set
		{
			this.iExp = value;
			this.iExpNegative = -value;
			this.iExpReal = -value * 2;
		}
		get
		{
			return -(this.iExpReal / 2);
		}
	}

	public int ExpMax
	{
		set
		{
			this.iExpMax = value;
		}
		get
		{
			return this.iExpMax;
		}
	}

	public int Energy
	{
		set
		{
			this.iEnergy = value;
			this.iEnergyNegative = -value;
			this.iEnergyReal = -value * 2;
		}
		get
		{
			return -(this.iEnergyReal / 2);
		}
	}

	public int EnergyMax
	{
		set
		{
			this.iEnergyMax = value;
		}
		get
		{
			return this.iEnergyMax;
		}
	}

	public long EnergyTime
	{
		set
		{
			this.iEnergyTime = value;
		}
		get
		{
			return this.iEnergyTime;
		}
	}

	/// <summary>
	/// Values pass through the property setters, so all three copies of Exp and Energy are filled.
	/// </summary>
	public virtual void ReadJson(LitJson.JsonData aData)
	{
		base.ReadJson(aData);
		this.Exp = AbsJsonObject.ReadInt("exp", aData);
		this.ExpMax = AbsJsonObject.ReadInt("expMax", aData);
		this.Energy = AbsJsonObject.ReadInt("energy", aData);
		this.EnergyMax = AbsJsonObject.ReadInt("energyMax", aData);
		this.EnergyTime = AbsJsonObject.ReadLong("energyTime", aData);
	}

	public virtual string GetJsonBody()
	{
		return base.GetJsonBody();
	}
}
