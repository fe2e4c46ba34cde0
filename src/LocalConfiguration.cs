/*
 * These classes are save and config records that convert to and from a MyJson node tree. Each
 * derives from VoBase and pairs two overrides: Serialized builds a JsonNode_Object from the
 * fields, and Unserialized reads the fields back from one. LocalConfiguration is the root. It
 * nests land-coin entries (each wrapping a currency record), land entries (each with a LandConfig
 * holding BufItem entries plus a BuildConfig list) and time rules. Each nested object is written
 * and read by calling that object's own pair. Null values travel as jsonNull nodes, which the
 * readers skip through IsNull checks. SuffixConfig, BuildCostConfig and ShopConfig are separate
 * list wrappers that follow the same pattern.
 */
using System.Collections.Generic;
using MyJson;

/// <summary>
/// The JSON keys repeat the field names as literal strings, so renaming a field leaves the saved
/// format unchanged unless the key string is changed too.
/// </summary>
public class LocalConfiguration : VoBase
{
	public int CurLandIndex;//当前土地索引
	public List<LocalConfigurationLandCoin> LandCoinList;
	public int Diamond;

	public int Gold;
	public List<LocalConfigurationLand> LandList;//土地配置
	public List<RuleTimeItem> timelist;
	public LocalConfiguration ()
	{
	}
	/// <summary>
	/// A null list is written as a JSON null rather than being left out. A null element becomes a
	/// null entry, so each array's length equals its list's count.
	/// </summary>
	public override IJsonNode Serialized ()
	{
		var jo = new  JsonNode_Object ();
		//==============
		if (LandCoinList != null) {
			var jarr_LandCoinList = new JsonNode_Array ();
			foreach (var v in LandCoinList) {
				jarr_LandCoinList.Add (v != null ? v.Serialized () : jsonNull ());
			}
			jo ["LandCoinList"] = jarr_LandCoinList;
		} else {
			jo ["LandCoinList"] = jsonNull ();
		}
		//========------===
		jo ["CurLandIndex"] = new JsonNode_ValueNumber (CurLandIndex);
		jo ["Diamond"] = new JsonNode_ValueNumber (Diamond);

		jo ["Gold"] = new JsonNode_ValueNumber (Gold);
		//=========-------=
		if (LandList != null) {
			var jarr_LandList = new JsonNode_Array ();
			foreach (var v in LandList) {
				jarr_LandList.Add (v != null ? v.Serialized () : jsonNull ());
			}
			jo ["LandList"] = jarr_LandList;
		} else {
			jo ["LandList"] = jsonNull ();
		}
		//=========
		if (timelist != null) {
			var jarr_timelist = new JsonNode_Array ();
			foreach (var v in timelist) {
				jarr_timelist.Add (v != null ? v.Serialized () : jsonNull ());
			}
			jo ["timelist"] = jarr_timelist;
		} else {
			jo ["timelist"] = jsonNull ();
		}

		return jo;
	}

	/// <summary>
	/// A field is only assigned when its key is present and non-null; otherwise it keeps its
	/// current value. For example, JSON without "Gold" leaves Gold at 0 on a new object, or at its
	/// old value on a reused one. The order in which keys are read does not matter.
	/// </summary>
	public override void Unserialized (IJsonNode json)
	{
		var jo = json as JsonNode_Object;
		if (jo.ContainsKey ("LandCoinList") && !jo ["LandCoinList"].IsNull ()) {
			var jarr_LandCoinList = jo ["LandCoinList"] as JsonNode_Array;
			// A new list replaces the old one, and null array entries are dropped. For example,
			// [a, null, b] reads back as a two-item list, so the positions of later items shift.
			LandCoinList = new List<LocalConfigurationLandCoin> ();
			foreach (var v in jarr_LandCoinList) {
				if (!v.IsNull ()) {
					var tmp = new LocalConfigurationLandCoin ();
					tmp.Unserialized (v as JsonNode_Object);
					LandCoinList.Add (tmp);
				}
			}
		}
		if (jo.ContainsKey ("CurLandIndex") && !jo ["CurLandIndex"].IsNull ()) {
			// The number node is converted through the cast that MyJson defines for
			// JsonNode_ValueNumber.
			CurLandIndex = (int)(jo ["CurLandIndex"] as JsonNode_ValueNumber);
		}
		if (jo.ContainsKey ("Diamond") && !jo ["Diamond"].IsNull ()) {
			Diamond = (int)(jo ["Diamond"] as JsonNode_ValueNumber);
		}
		if (jo.ContainsKey ("Gold") && !jo ["Gold"].IsNull ()) {
			Gold = (int)(jo ["Gold"] as JsonNode_ValueNumber);
		}
		if (jo.ContainsKey ("LandList") && !jo ["LandList"].IsNull ()) {
			var jarr_LandList = jo ["LandList"] as JsonNode_Array;
			LandList = new List<LocalConfigurationLand> ();
			foreach (var v in jarr_LandList) {
				if (!v.IsNull ()) {
					var tmp = new LocalConfigurationLand ();
					tmp.Unserialized (v as JsonNode_Object);
					LandList.Add (tmp);
				}
			}
		}
		if (jo.ContainsKey ("timelist") && !jo ["timelist"].IsNull ()) {
			var jarr_timelist = jo ["timelist"] as JsonNode_Array;
			timelist = new List<RuleTimeItem> ();
			foreach (var v in jarr_timelist) {
				if (!v.IsNull ()) {
					var tmp = new RuleTimeItem ();
					tmp.Unserialized (v as JsonNode_Object);
					timelist.Add (tmp);
				}
			}
		}
	}

}

//-----------------------分割线-------------------------
//本地存储类内中间类对象
public class LocalConfigurationLandCoin : VoBase
{
	/// <summary>
	/// This is the id that ClientConfiguration uses as its dictionary key for the entry.
	/// </summary>
	public int MainLandId;  //土地id
	public LocalConfigurationMainLandCurrency Landmoney;//土地中金币

	public LocalConfigurationLandCoin ()
	{
	}
	public override IJsonNode Serialized ()
	{
		// A null Landmoney is written as jsonNull, so the reader below leaves Landmoney null.
		return new JsonNode_Object () {
			["MainLandId"] = new JsonNode_ValueNumber (MainLandId),
			["Landmoney"] = Landmoney != null ? Landmoney.Serialized () : jsonNull (),
		};
	}
	public override void Unserialized (IJsonNode json)
	{
		// If the key is absent or null, MainLandId stays 0 on a new object.
		var jo = json as JsonNode_Object;
		if (jo.ContainsKey ("MainLandId") && !jo ["MainLandId"].IsNull ()) {
			MainLandId = (int)(jo ["MainLandId"] as JsonNode_ValueNumber);
		}
		if (jo.ContainsKey ("Landmoney") && !jo ["Landmoney"].IsNull () && !jo ["Landmoney"].IsNull ()) {
			var tmp = new LocalConfigurationMainLandCurrency ();
			tmp.Unserialized (jo ["Landmoney"] as JsonNode_Object);
			Landmoney = tmp;
		}
	}


}
//本地配置的金币
//每块土地的金币
public class LocalConfigurationMainLandCurrency : VoBase
{
	/// <summary>
	/// All three amounts are kept as strings and written as string nodes, not number nodes.
	/// </summary>
	public string BuildCoin;
	public string AngelCoin;
	public string AccumulatedBuildCoin;

	public LocalConfigurationMainLandCurrency ()
	{
	}
	/// <summary>
	/// Null strings go straight into JsonNode_ValueString; they are not turned into jsonNull here.
	/// </summary>
	public override IJsonNode Serialized ()
	{
		return new JsonNode_Object () {
			["BuildCoin"] = new JsonNode_ValueString (BuildCoin),
			["AngelCoin"] = new JsonNode_ValueString (AngelCoin),
			["AccumulatedBuildCoin"] = new JsonNode_ValueString (AccumulatedBuildCoin),
		};
	}
	public override void Unserialized (IJsonNode json)
	{
		var jo = json as JsonNode_Object;
		if (jo.ContainsKey ("BuildCoin") && !jo ["BuildCoin"].IsNull ()) {
			BuildCoin = (string)(jo ["BuildCoin"] as JsonNode_ValueString);
		}
		if (jo.ContainsKey ("AngelCoin") && !jo ["AngelCoin"].IsNull ()) {
			AngelCoin = (string)(jo ["AngelCoin"] as JsonNode_ValueString);
		}
		if (jo.ContainsKey ("AccumulatedBuildCoin") && !jo ["AccumulatedBuildCoin"].IsNull ()) {
			AccumulatedBuildCoin = (string)(jo ["AccumulatedBuildCoin"] as JsonNode_ValueString);
		}
	}
}
public class LocalConfigurationLand : VoBase
{
	/// <summary>
	/// This holds the land's own settings; ClientConfiguration reads land.MainLandId to key the
	/// entry.
	/// </summary>
	public LandConfig land;
	/// <summary>
	/// These are the building configs of this land, in saved order.
	/// </summary>
	public List<BuildConfig> list;

	public LocalConfigurationLand ()
	{
	}
	public override IJsonNode Serialized ()
	{
		var jo = new JsonNode_Object ();
		// A null land is written as a JSON null; the reader then keeps land null.
		jo ["land"] = land != null ? land.Serialized () : jsonNull ();
		if (list != null) {
			var jarr_list = new JsonNode_Array ();
			foreach (var v in list) {
				jarr_list.Add (v != null ? v.Serialized () : jsonNull ());
			}
			jo ["list"] = jarr_list;
		} else {
			jo ["list"] = jsonNull ();
		}
		return jo;
	}

	public override void Unserialized (IJsonNode json)
	{
		var jo = json as JsonNode_Object;
		if (jo.ContainsKey ("land") && !jo ["land"].IsNull () && !jo ["land"].IsNull ()) {
			var tmp = new LandConfig ();
			tmp.Unserialized (jo ["land"] as JsonNode_Object);
			land = tmp;
		}
		// A missing or null "list" key leaves list as it was, which on a new object is null rather
		// than empty.
		if (jo.ContainsKey ("list") && !jo ["list"].IsNull ()) {
			var jarr_list = jo ["list"] as JsonNode_Array;
			list = new List<BuildConfig> ();
			foreach (var v in jarr_list) {
				if (!v.IsNull ()) {
					var tmp = new BuildConfig ();
					tmp.Unserialized (v as JsonNode_Object);
					list.Add (tmp);
				}
			}
		}
	}
}
//----------------
public class BuildConfig : VoBase
{
	/// <summary>
	/// Field initializers supply the defaults, such as GoldMod 10, Profit "1#0", UnlockingPrice 1
	/// and timemax 1. Unserialized only overwrites keys that are present and non-null, so these
	/// defaults survive when the JSON lacks a key.
	/// </summary>
	public int Lv= 0;//建筑等级
		
	public int BuildId;//建筑id
	public bool AutoPick;//自
	public int  GoldMod=10;//建筑倍增系数
	public string Profit="1#0";//建筑收益产出	 
	public int UnlockingPrice=1;//解锁升级价格的倍数
	public int Cd;//cd 时间
	public int CostDiscount;//建筑升级消耗倍增系数
	public string CurUpCost;//建筑当前等级消耗
	public int timemax = 1;//升级时间
	public string icon = string.Empty;
	public string mamangericon = string.Empty;

	public BuildConfig ()
	{
	}
	/// <summary>
	/// Parameters map to fields in order: coinAddCient to GoldMod, defultUpClinet to Profit,
	/// unlockUpClinet to UnlockingPrice and the last two to the icon names. AutoPick is not a
	/// parameter, so it stays false.
	/// </summary>
	public BuildConfig (int grade,int buildid,int coinAddCient,string defultUpClinet,int unlockUpClinet,int cd,int costDiscount,string curupcost,int Timemax,string Icon,string Managericon)
	{
		Lv = grade;
		BuildId = buildid;
		GoldMod=coinAddCient;
		Profit = defultUpClinet;
		UnlockingPrice=unlockUpClinet;
		Cd = cd;
		CostDiscount = costDiscount;
		CurUpCost=curupcost;
		timemax = Timemax;
		icon = Icon;
		mamangericon = Managericon;
	}

	public override IJsonNode Serialized ()
	{
		return new JsonNode_Object () {
			["Lv"] = new JsonNode_ValueNumber (Lv),
			["BuildId"] = new JsonNode_ValueNumber (BuildId),
			["GoldMod"] = new JsonNode_ValueNumber (GoldMod),
			["Profit"] = new JsonNode_ValueString (Profit),
			["UnlockingPrice"] = new JsonNode_ValueNumber (UnlockingPrice),
			["Cd"] = new JsonNode_ValueNumber (Cd),
			["CostDiscount"] = new JsonNode_ValueNumber (CostDiscount),
			["CurUpCost"] = new JsonNode_ValueString (CurUpCost),
			["timemax"] = new JsonNode_ValueNumber (timemax),
			["AutoPick"] = new JsonNode_ValueNumber (AutoPick),
			["icon"] = new JsonNode_ValueString (icon),
			["mamangericon"] = new JsonNode_ValueString (mamangericon),
		};
	}
	/// <summary>
	/// The keys are read in a different order from the one Serialized writes them in. This does no
	/// harm, because each key is looked up on its own.
	/// </summary>
	public override void Unserialized (IJsonNode json)
	{
		var jo = json as JsonNode_Object;

		if (jo.ContainsKey ("mamangericon") && !jo ["mamangericon"].IsNull ()) {
			mamangericon = (string)(jo ["mamangericon"] as JsonNode_ValueString);
		}
		if (jo.ContainsKey ("Lv") && !jo ["Lv"].IsNull ()) {
			Lv = (int)(jo ["Lv"] as JsonNode_ValueNumber);
		}
		if (jo.ContainsKey ("BuildId") && !jo ["BuildId"].IsNull ()) {
			BuildId = (int)(jo ["BuildId"] as JsonNode_ValueNumber);
		}
		if (jo.ContainsKey ("GoldMod") && !jo ["GoldMod"].IsNull ()) {
			GoldMod = (int)(jo ["GoldMod"] as JsonNode_ValueNumber);
		}
		if (jo.ContainsKey ("Profit") && !jo ["Profit"].IsNull ()) {
			Profit = (string)(jo ["Profit"] as JsonNode_ValueString);
		}
		if (jo.ContainsKey ("AutoPick") && !jo ["AutoPick"].IsNull ()) {
			AutoPick = (bool)(jo ["AutoPick"] as JsonNode_ValueNumber);
		}
		if (jo.ContainsKey ("UnlockingPrice") && !jo ["UnlockingPrice"].IsNull ()) {
			UnlockingPrice = (int)(jo ["UnlockingPrice"] as JsonNode_ValueNumber);
		}
		if (jo.ContainsKey ("CurUpCost") && !jo ["CurUpCost"].IsNull ()) {
			CurUpCost = (string)(jo ["CurUpCost"] as JsonNode_ValueString);
		}
		if (jo.ContainsKey ("Cd") && !jo ["Cd"].IsNull ()) {
			Cd = (int)(jo ["Cd"] as JsonNode_ValueNumber);
		}
		if (jo.ContainsKey ("timemax") && !jo ["timemax"].IsNull ()) {
			timemax = (int)(jo ["timemax"] as JsonNode_ValueNumber);
		}
		if (jo.ContainsKey ("CostDiscount") && !jo ["CostDiscount"].IsNull ()) {
			CostDiscount = (int)(jo ["CostDiscount"] as JsonNode_ValueNumber);
		}
		if (jo.ContainsKey ("icon") && !jo ["icon"].IsNull ()) {
			icon = (string)(jo ["icon"] as JsonNode_ValueString);
		}
	}
}

//-------------------------------
public class LandConfig : VoBase
{
	public int MainLandId;//土地矿场Id
	/// <summary>
	/// This is kept as a string and written and read back unchanged; this class does not parse it.
	/// </summary>
	public string Leavetime;//离线时间
	/// <summary>
	/// The initializer starts this as an empty list. When the JSON has a null or missing "Buflist",
	/// Unserialized keeps that empty list, so a saved null reads back as empty.
	/// </summary>
	public List<BufItem> Buflist = new List<BufItem> ();
	public string AngelcoinNub =string.Empty;//天使币
	public int Angelmod=2;//天使币系数
	public int UnlockingPrice=1;//升级解锁价格

	public LandConfig ()
	{
	}
	/// <summary>
	/// Buflist follows the same null-list and null-element rules as the root record. The remaining
	/// scalars are written after it.
	/// </summary>
	public override IJsonNode Serialized ()
	{
		var jo = new JsonNode_Object ();
		jo ["MainLandId"] = new JsonNode_ValueNumber (MainLandId);
		if (Buflist != null) {
			var jarr_Buflist = new JsonNode_Array ();
			foreach (var v in Buflist) {
				jarr_Buflist.Add (v != null ? v.Serialized () : jsonNull ());
			}
			jo ["Buflist"] = jarr_Buflist;
		} else {
			jo ["Buflist"] = jsonNull ();
		}
		jo ["AngelcoinNub"] = new JsonNode_ValueString (AngelcoinNub);
		jo ["Angelmod"] = new JsonNode_ValueNumber (Angelmod);
		jo ["UnlockingPrice"] = new JsonNode_ValueNumber (UnlockingPrice);
		jo ["Leavetime"] = new JsonNode_ValueString (Leavetime);
		return jo;
	}

	public override void Unserialized (IJsonNode json)
	{
		var jo = json as JsonNode_Object;
		if (jo.ContainsKey ("MainLandId") && !jo ["MainLandId"].IsNull ()) {
			MainLandId = (int)(jo ["MainLandId"] as JsonNode_ValueNumber);
		}
		if (jo.ContainsKey ("Buflist") && !jo ["Buflist"].IsNull ()) {
			var jarr_Buflist = jo ["Buflist"] as JsonNode_Array;
			// A new list replaces the default one, and null entries are dropped.
			Buflist = new List<BufItem> ();
			foreach (var v in jarr_Buflist) {
				if (!v.IsNull ()) {
					var tmp = new BufItem ();
					tmp.Unserialized (v as JsonNode_Object);
					Buflist.Add (tmp);
				}
			}
		}
		if (jo.ContainsKey ("AngelcoinNub") && !jo ["AngelcoinNub"].IsNull ()) {
			AngelcoinNub = (string)(jo ["AngelcoinNub"] as JsonNode_ValueString);
		}
		if (jo.ContainsKey ("Angelmod") && !jo ["Angelmod"].IsNull ()) {
			Angelmod = (int)(jo ["Angelmod"] as JsonNode_ValueNumber);
		}
		if (jo.ContainsKey ("UnlockingPrice") && !jo ["UnlockingPrice"].IsNull ()) {
			UnlockingPrice = (int)(jo ["UnlockingPrice"] as JsonNode_ValueNumber);
		}
		if (jo.ContainsKey ("Leavetime") && !jo ["Leavetime"].IsNull ()) {
			Leavetime = (string)(jo ["Leavetime"] as JsonNode_ValueString);
		}
	}

}
/// <summary>
/// These are timer-style fields (TotalTime, HaveRunTime) plus integer settings, all saved as number
/// nodes under their field names.
/// </summary>
public class BufItem : VoBase
{
	public int BufIndex;
	public int type;
	public int TotalTime;
	public int HaveRunTime;
	public int BufUpClinet;
	public int BufQuickCLinet;
	public int CostClinet;


	public BufItem ()
	{
	}
	/// <summary>
	/// The parameter order differs from the field order. The second argument is totalTime and the
	/// third is Type, so callers must follow this signature.
	/// </summary>
	public BufItem(int bufindex,int totalTime ,int Type,int bufQuickCLinet,int costClinet,int bufUpClinet,int haveruntime)
	{
		BufIndex = bufindex;
		type = Type;
		BufQuickCLinet = bufQuickCLinet;
		CostClinet = costClinet;
		HaveRunTime = haveruntime;
		TotalTime = totalTime;
		BufUpClinet = bufUpClinet;

	}
	/// <summary>
	/// All seven fields are written unconditionally; a field left unset saves as 0.
	/// </summary>
	public override IJsonNode Serialized ()
	{
		return new JsonNode_Object () {
			["BufIndex"] = new JsonNode_ValueNumber (BufIndex),
			["type"] = new JsonNode_ValueNumber (type),
			["BufUpClinet"] = new JsonNode_ValueNumber (BufUpClinet),
			["BufQuickCLinet"] = new JsonNode_ValueNumber (BufQuickCLinet),
			["CostClinet"] = new JsonNode_ValueNumber (CostClinet),
			["TotalTime"] = new JsonNode_ValueNumber (TotalTime),
			["HaveRunTime"] = new JsonNode_ValueNumber (HaveRunTime),
		};
	}

	public override void Unserialized (IJsonNode json)
	{
		var jo = json as JsonNode_Object;
		if (jo.ContainsKey ("BufIndex") && !jo ["BufIndex"].IsNull ()) {
			BufIndex = (int)(jo ["BufIndex"] as JsonNode_ValueNumber);
		}
		if (jo.ContainsKey ("type") && !jo ["type"].IsNull ()) {
			type = (int)(jo ["type"] as JsonNode_ValueNumber);
		}
		if (jo.ContainsKey ("BufUpClinet") && !jo ["BufUpClinet"].IsNull ()) {
			BufUpClinet = (int)(jo ["BufUpClinet"] as JsonNode_ValueNumber);
		}
		if (jo.ContainsKey ("BufQuickCLinet") && !jo ["BufQuickCLinet"].IsNull ()) {
			BufQuickCLinet = (int)(jo ["BufQuickCLinet"] as JsonNode_ValueNumber);
		}
		if (jo.ContainsKey ("CostClinet") && !jo ["CostClinet"].IsNull ()) {
			CostClinet = (int)(jo ["CostClinet"] as JsonNode_ValueNumber);
		}
		if (jo.ContainsKey ("TotalTime") && !jo ["TotalTime"].IsNull ()) {
			TotalTime = (int)(jo ["TotalTime"] as JsonNode_ValueNumber);
		}
		if (jo.ContainsKey ("HaveRunTime") && !jo ["HaveRunTime"].IsNull ()) {
			HaveRunTime = (int)(jo ["HaveRunTime"] as JsonNode_ValueNumber);
		}
	}

}
/// <summary>
/// This is the base for every record here. It supplies a do-nothing pair of conversion methods, a
/// string entry point and the jsonNull helper.
/// </summary>
public class VoBase
{
	public VoBase ()
	{
	}
	/// <summary>
	/// The base version returns null, so a subclass that does not override this produces no node.
	/// </summary>
	public virtual IJsonNode Serialized ()
	{
		return null;
	}
	public virtual void Unserialized (IJsonNode json)
	{
	}
	/// <summary>
	/// The string overload parses text with MyJson.MyJson.Parse and then dispatches to the
	/// overriding node reader. An empty string leaves the object unchanged.
	/// </summary>
	public void Unserialized (string json)
	{
		if (json != string.Empty) {
			Unserialized (MyJson.MyJson.Parse (json));
		}
	}
	/// <summary>
	/// Null is represented as a number node flagged through SetNull. Readers detect it with IsNull
	/// and skip the field or entry.
	/// </summary>
	protected JsonNode_ValueNumber jsonNull ()
	{
		var tmp = new JsonNode_ValueNumber ();
		tmp.SetNull ();
		return tmp;
	}
}
/// <summary>
/// This wrapper holds a fixed-size array instead of a List.
/// </summary>
public class SuffixConfig : VoBase
{
	public SuffixItem[] list;
	public SuffixConfig ()
	{
	}
	public override IJsonNode Serialized ()
	{
		var jo = new JsonNode_Object ();
		if (list != null) {
			var jarr_list = new JsonNode_Array ();
			foreach (var v in list) {
				jarr_list.Add (v != null ? v.Serialized () : jsonNull ());
			}
			jo ["list"] = jarr_list;
		} else {
			jo ["list"] = jsonNull ();
		}
		return jo;
	}
	public override void Unserialized (IJsonNode json)
	{
		var jo = json as JsonNode_Object;
		if (jo.ContainsKey ("list") && !jo ["list"].IsNull ()) {
			var jarr_list = jo ["list"] as JsonNode_Array;
			// The array is sized to the JSON count and null entries leave null slots. For example,
			// [a, null, b] gives length 3 with index 1 null, whereas the List-based readers would
			// give two items.
			list = new SuffixItem[jarr_list.Count];
			for (int i = 0; i < list.Length; i++) {
				if (!jarr_list [i].IsNull ()) {
					var tmp = new SuffixItem ();
					tmp.Unserialized (jarr_list [i] as JsonNode_Object);
					list [i] = tmp;
				}
			}
		}
	}
}
public class SuffixItem : VoBase
{
	public string id;
	public SuffixItem ()
	{
	}
	public override IJsonNode Serialized ()
	{
		// A null id is passed straight into a string node rather than through jsonNull.
		return new JsonNode_Object () {
			["id"] = new JsonNode_ValueString (id),
		};
	}
	public override void Unserialized (IJsonNode json)
	{
		var jo = json as JsonNode_Object;
		if (jo.ContainsKey ("id") && !jo ["id"].IsNull ()) {
			id = (string)(jo ["id"] as JsonNode_ValueString);
		}
	}
}
public class BuildCostConfig : VoBase
{
	/// <summary>
	/// Like SuffixConfig, this is an array whose null slots from the JSON are kept.
	/// </summary>
	public BuildCostItem[] list;
	public BuildCostConfig ()
	{
	}
	public override IJsonNode Serialized ()
	{
		var jo = new JsonNode_Object ();
		if (list != null) {
			var jarr_list = new JsonNode_Array ();
			foreach (var v in list) {
				jarr_list.Add (v != null ? v.Serialized () : jsonNull ());
			}
			jo ["list"] = jarr_list;
		} else {
			jo ["list"] = jsonNull ();
		}
		return jo;
	}
	public override void Unserialized (IJsonNode json)
	{
		var jo = json as JsonNode_Object;
		if (jo.ContainsKey ("list") && !jo ["list"].IsNull ()) {
			var jarr_list = jo ["list"] as JsonNode_Array;
			// The length equals the JSON array count, including null entries, which stay null in
			// the array.
			list = new BuildCostItem[jarr_list.Count];
			for (int i = 0; i < list.Length; i++) {
				if (!jarr_list [i].IsNull ()) {
					var tmp = new BuildCostItem ();
					tmp.Unserialized (jarr_list [i] as JsonNode_Object);
					list [i] = tmp;
				}
			}
		}
	}
}
public class BuildCostItem : VoBase
{
	/// <summary>
	/// This record uses lowercase keys, and unlike BuildConfig it keeps unlockingprice and profit
	/// as strings.
	/// </summary>
	public int ID;
	public int mainland;
	public string consume;
	public int growup;
	public int cd;
	public int timemax;
	public string unlockingprice;
	public string profit;
	public string icon;
	public string mamangericon;
	public string profits;
	public BuildCostItem ()
	{
	}
	public override IJsonNode Serialized ()
	{
		return new JsonNode_Object () {
			["ID"] = new JsonNode_ValueNumber (ID),
			["mainland"] = new JsonNode_ValueNumber (mainland),
			["consume"] = new JsonNode_ValueString (consume),
			["growup"] = new JsonNode_ValueNumber (growup),
			["cd"] = new JsonNode_ValueNumber (cd),
			["unlockingprice"] = new JsonNode_ValueString (unlockingprice),
			["profit"] = new JsonNode_ValueString (profit),
			["timemax"] = new JsonNode_ValueNumber (timemax),
			["profits"] = new JsonNode_ValueString (profits),
			["icon"] = new JsonNode_ValueString (icon),
			["mamangericon"] = new JsonNode_ValueString (mamangericon),
		};
	}
	/// <summary>
	/// Each key is read on its own, in an order unrelated to the write order; absent or null keys
	/// leave fields at 0 or null.
	/// </summary>
	public override void Unserialized (IJsonNode json)
	{
		var jo = json as JsonNode_Object;
		if (jo.ContainsKey ("ID") && !jo ["ID"].IsNull ()) {
			ID = (int)(jo ["ID"] as JsonNode_ValueNumber);
		}
		if (jo.ContainsKey ("mainland") && !jo ["mainland"].IsNull ()) {
			mainland = (int)(jo ["mainland"] as JsonNode_ValueNumber);
		}
		if (jo.ContainsKey ("profits") && !jo ["profits"].IsNull ()) {
			profits = (string)(jo ["profits"] as JsonNode_ValueString);
		}
		if (jo.ContainsKey ("mamangericon") && !jo ["mamangericon"].IsNull ()) {
			mamangericon = (string)(jo ["mamangericon"] as JsonNode_ValueString);
		}
		if (jo.ContainsKey ("consume") && !jo ["consume"].IsNull ()) {
			consume = (string)(jo ["consume"] as JsonNode_ValueString);
		}
		if (jo.ContainsKey ("growup") && !jo ["growup"].IsNull ()) {
			growup = (int)(jo ["growup"] as JsonNode_ValueNumber);
		}
		if (jo.ContainsKey ("cd") && !jo ["cd"].IsNull ()) {
			cd = (int)(jo ["cd"] as JsonNode_ValueNumber);
		}
		if (jo.ContainsKey ("unlockingprice") && !jo ["unlockingprice"].IsNull ()) {
			unlockingprice = (string)(jo ["unlockingprice"] as JsonNode_ValueString);
		}
		if (jo.ContainsKey ("icon") && !jo ["icon"].IsNull ()) {
			icon = (string)(jo ["icon"] as JsonNode_ValueString);
		}
		if (jo.ContainsKey ("profit") && !jo ["profit"].IsNull ()) {
			profit = (string)(jo ["profit"] as JsonNode_ValueString);
		}
		if (jo.ContainsKey ("timemax") && !jo ["timemax"].IsNull ()) {
			timemax = (int)(jo ["timemax"] as JsonNode_ValueNumber);
		}
	}
}
public class ShopConfig : VoBase
{
	/// <summary>
	/// The shop list is List-based, so null JSON entries are dropped when it is read.
	/// </summary>
	public List<ShopItem> list;
	public ShopConfig ()
	{
	}
	public override IJsonNode Serialized ()
	{
		var jo = new JsonNode_Object ();
		if (list != null) {
			var jarr_list = new JsonNode_Array ();
			foreach (var v in list) {
				jarr_list.Add (v != null ? v.Serialized () : jsonNull ());
			}
			jo ["list"] = jarr_list;
		} else {
			jo ["list"] = jsonNull ();
		}
		return jo;
	}
	public override void Unserialized (IJsonNode json)
	{
		var jo = json as JsonNode_Object;
		// When the key is missing or null, list stays unchanged, which is null on a new object.
		if (jo.ContainsKey ("list") && !jo ["list"].IsNull ()) {
			var jarr_list = jo ["list"] as JsonNode_Array;
			list = new List<ShopItem> ();
			foreach (var v in jarr_list) {
				if (!v.IsNull ()) {
					var tmp = new ShopItem ();
					tmp.Unserialized (v as JsonNode_Object);
					list.Add (tmp);
				}
			}
		}
	}
}
