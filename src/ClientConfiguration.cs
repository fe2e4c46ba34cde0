/*
 * Keeps a loaded save in lookup form. Serialized copies a LocalConfiguration into dictionaries
 * keyed by land id, and Unserialized builds a new LocalConfiguration from those dictionaries so it
 * can be written out.
 */
using System.Collections.Generic;

public  class ClientConfiguration
{
	public int CurLandIndex;//当前土地索引

	public int Gold;

	public int Diamond;

	public Dictionary<int,LocalConfigurationLandCoin> LandCoinList = new Dictionary<int, LocalConfigurationLandCoin> ();
	public Dictionary<int,LocalConfigurationLand> LandList=new Dictionary<int,LocalConfigurationLand>();

	public List<RuleTimeItem> timelist = new List<RuleTimeItem>();

	public ClientConfiguration(){
	
	}

	/// <summary>
	/// Call this once, on a fresh instance. Dictionary.Add throws on a repeated key, so a second
	/// call fails, and so do two entries that share a MainLandId. The dictionaries hold the same
	/// entry objects as the source lists.
	/// </summary>
	public void Serialized(LocalConfiguration config){
		CurLandIndex = config.CurLandIndex;

		for (int i = 0; i < config.LandCoinList.Count; i++) {
			LandCoinList.Add (config.LandCoinList[i].MainLandId, config.LandCoinList[i]);
		}

		Gold = config.Gold;
		Diamond = config.Diamond;

		for (int i = 0; i < config.LandList.Count; i++) {
			// The key comes from the nested land config, so each LandList entry needs a non-null
			// land.
			LandList.Add (config.LandList[i].land.MainLandId, config.LandList[i]);
		}

		if (config.timelist != null) {
			timelist.AddRange (config.timelist);
		} else {
			timelist = new List<RuleTimeItem> ();
		}
	}

	public LocalConfiguration Unserialized(){
		LocalConfiguration config=new LocalConfiguration();
		config.CurLandIndex = CurLandIndex;
		config.Diamond = Diamond;
		config.Gold = Gold;

		config.LandCoinList=new List<LocalConfigurationLandCoin>();
		foreach(var pair in LandCoinList){
			config.LandCoinList.Add (pair.Value);
		}

		config.LandList=new List<LocalConfigurationLand>();
		foreach(var pair in LandList){
			config.LandList.Add (pair.Value);
		}

		config.timelist=new List<RuleTimeItem>();
		// The saved time list is taken from GameIe.Self.CurRuleList at call time, not from this
		// object's timelist.
		config.timelist.AddRange (GameIe.Self.CurRuleList);	

		return config;
	}
}
