/*
 * Keeps the shop catalog read from one JSON object, split into exchange entries and four Goods
 * lists: items, charge, pack and hide. A purchase finds a Goods by ID and charges its price
 * against the player's cash or money through CommonSingeData. It then credits the money or cash
 * listed in the item's content tags and saves. ReadJson must run before any lookup, because the
 * lookups walk the arrays it allocates.
 */
using UnityEngine;

public class Shop : AbsJsonObject {
	public Exchange[] Exch;
	public Goods[] Items;
	public Goods[] Charge;
	public Goods[] Pack;
	public Goods[] Hide;

	public Shop() { }

	public override void ReadJson(LitJson.JsonData aData) {
		if (!IsObject(aData)) {return;}
		//兑换
		if (aData["exchange"] != null && aData["exchange"].Count>0) {
			Exch = new Exchange[aData["exchange"].Count];
			for (int aI=0;aI<aData["exchange"].Count;aI++) {
				// An entry that is not a JSON object leaves a null slot, because the array is
				// sized from the raw count.
				if (IsObject(aData["exchange"][aI])) {
					Exch[aI] = new Exchange();
					Exch[aI].ReadJson(aData["exchange"][aI]);
				}
			}
		}
		
		//物品
		if (aData["items"] != null && aData["items"].Count>0) {
			Items = new Goods[aData["items"].Count];
			for (int aI=0;aI<aData["items"].Count;aI++) {
				if (IsObject(aData["items"][aI])) {
					Items[aI] = new Goods();
					Items[aI].ReadJson(aData["items"][aI]);
				}
			}
		}
		
		//真实付费
		if (aData["pack"] != null && aData["pack"].Count>0) {
			Pack = new Goods[aData["pack"].Count];
			for (int aI=0;aI<aData["pack"].Count;aI++) {
				if (IsObject(aData["pack"][aI])) {
					Pack[aI] = new Goods();
					Pack[aI].ReadJson(aData["pack"][aI]);
				}
			}
		}
		
		//真实付费(和充值一样)
		if (aData["charge"] != null && aData["charge"].Count>0) {
			Charge = new Goods[aData["charge"].Count];
			for (int aI=0;aI<aData["charge"].Count;aI++) {
				if (IsObject(aData["charge"][aI])) {
					Charge[aI] = new Goods();
					Charge[aI].ReadJson(aData["charge"][aI]);
				}
			}
		}
		
		//隐藏物品
		if (aData["hide"] != null && aData["hide"].Count>0) {
			Hide = new Goods[aData["hide"].Count];
			for (int aI=0;aI<aData["hide"].Count;aI++) {
				if (IsObject(aData["hide"][aI])) {
					Hide[aI] = new Goods();
					Hide[aI].ReadJson(aData["hide"][aI]);
				}
			}
		}
	}

	//获取兑换项
	public Exchange GetExchange(int aID) {
		// Returns the first exchange whose ID matches, or null when none does.
		for (int aI=0;aI<Exch.Length;aI++) {
			if (Exch[aI].ID==aID) {return Exch[aI];}
		}
		return null;
	}

	//获取商品
	public Goods GetGoods(int aID) {
		//物品配置
		for (int aI=0;aI<Items.Length;aI++) {
			if (Items[aI].ID==aID) {return Items[aI];}
		}
		
		//真正付费配置
		for (int aI=0;aI<Charge.Length;aI++) {
			if (Charge[aI].ID==aID) {return Charge[aI];}
		}
		for (int aI=0;aI<Pack.Length;aI++) {
			if (Pack[aI].ID==aID) {return Pack[aI];}
		}
		
		//隐藏物品
		for (int aI=0;aI<Hide.Length;aI++) {
			if (Hide[aI].ID==aID) {return Hide[aI];}
		}
		return null;
	}

	//获取购买项
	public int BuyGoods(int aID) {
		//物品配置
		for (int aI=0;aI<Items.Length;aI++) {
			if (Items[aI].ID==aID) {
				return Buy(Items[aI]);
			}
		}
		
		//真正付费配置
		for (int aI=0;aI<Pack.Length;aI++) {
			if (Pack[aI].ID==aID) {
				return Buy(Pack[aI]);
			}
		}
		for (int aI=0;aI<Charge.Length;aI++) {
			if (Charge[aI].ID==aID) {
				return Buy(Charge[aI]);
			}
		}
		//隐藏物品
		for (int aI=0;aI<Hide.Length;aI++) {
			if (Hide[aI].ID==aID) {
				return Buy(Hide[aI]);
			}
		}
		return -2;
	}
	
	//购买
	//0:收费 -1:余额不足 1:购买成功
	private int Buy(Goods aItem, int aCount=1) {
		// Fee items return 0 without touching any balance. Otherwise the cost is Price times
		// aCount: a price of 30 with a count of 2 needs 60, and the method returns -1 if the
		// balance is below that.
		if (aItem.IsFee) {return 0;}
		
		if (aItem.IsCash) {
			if (CommonSingeData.Cash()<aItem.Price*aCount) {return -1;}
			CommonSingeData.SetCash(CommonSingeData.Cash()-aItem.Price*aCount);
		} else {
			if (CommonSingeData.Money()<aItem.Price*aCount) {return -1;}
			CommonSingeData.SetMoney(CommonSingeData.Money()-aItem.Price*aCount);
		}
		
		GetGoods(aItem, aCount);
		return 1;
	}
	//获取购买物
	public void GetGoods(Goods aItem, int aCount) {
		// Each content tag adds Count times aCount, so a 100-money tag bought twice adds 200.
		// Energy tags change nothing, and Save runs once after all tags.
		for (int aI=0;aI<aItem.ContentTag.Length;aI++) {
			if (aItem.ContentTag[aI].Type==ObjectContentTag.TagType.PlayerMoney) {
				CommonSingeData.SetMoney(CommonSingeData.Money()+(aItem.ContentTag[aI].Count*aCount));
			} else if (aItem.ContentTag[aI].Type==ObjectContentTag.TagType.PlayerCash) {
				CommonSingeData.SetCash(CommonSingeData.Cash()+(aItem.ContentTag[aI].Count*aCount));
			} else if (aItem.ContentTag[aI].Type==ObjectContentTag.TagType.PlayerEnergy) {
			}
		}
		CommonSingeData.Save();
	}
}
