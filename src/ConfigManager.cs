/*
 * Loads the game's text tables from resources and holds the save being played, with its lands,
 * buildings, money and buffs. Each table path gets a language suffix, and a second set of tables
 * is swapped per land by land index. Init must run first: it reads the language, loads the shared
 * tables, loads or creates the save from the PlayerPrefs key "LocalConfig", builds CurUseConfig
 * from it and then loads the current land's tables. Nearly every other method reads or changes
 * CurUseConfig.LandList[CurUseConfig.CurLandIndex] and then tells GameManager or a UI panel to
 * refresh. Time away is measured from Unix-second Leavetime stamps, which OfflineEarnings,
 * AddOrChangeLand and SaveGameConfig read and rewrite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ConfigManager
{

    /// <summary>
    /// Every path here has languagepath appended before it is loaded, so FlyConfigPath with "_en"
    /// loads "config/type_fly_en".
    /// </summary>
    public static string FlyConfigPath = "config/type_fly";
    public static string LanguageConfigPath = "config/type_language";
    public static string BuildCostPath = "config/type_building";
    public static string suffPath = "config/type_suffix";
    public static string shopPath = "config/type_shop";
    /// <summary>
    /// These four per-land paths start at land 1 and are rewritten by InitConfig and InitLanConfig
    /// before the land tables are reloaded.
    /// </summary>
    public static string ManagerPath = "config/type_1_manager";
    public static string LvUpConfigPath = "config/type_1_unlock";
    public static string UpGradeConfigPath = "config/type_1_Upgrade";
    public static string UpGradAngelConfigPath = "config/type_1_Upgrade_Angel";
    public static string TravelPath = "config/type_travel";
    public static string RulePath = "config/type_task";
    public static string ActRulePath = "config/type_acttask";
    /// <summary>
    /// The suffix is "_en" for language 1 and "_ft" for language 2, set by Init and InitLanConfig.
    /// Any other language number leaves the suffix it already held.
    /// </summary>
    public static string languagepath = "_en";




    /// <summary>
    /// The save in its stored form, as read from the PlayerPrefs key "LocalConfig". After Init the
    /// game works on CurUseConfig, and SaveGameConfig rebuilds the stored string from CurUseConfig,
    /// not from this field.
    /// </summary>
    public static LocalConfiguration LocalConfig;
    /// <summary>
    /// The save in play. LandList and LandCoinList are looked up by land id through ContainsKey,
    /// and CurLandIndex picks the land that nearly every method here acts on.
    /// </summary>
    public static ClientConfiguration CurUseConfig;

    /// <summary>
    /// Keyed by building id and read for cd, consume, icon, profit, profits and timemax. It must be
    /// loaded before CreateNewLand, AddOrChangeLand or ReleaseBuild runs, because each of them
    /// indexes it by the new building's id.
    /// </summary>
    public static Dictionary<int, BuildCostItem> BuildCostConfig;
    public static Dictionary<int, LanguageItem> ClinetLanguageConfig;
    /// <summary>
    /// Keyed by 1-based position in the suffix table, not by an id field.
    /// </summary>
    public static Dictionary<int, SuffixItem> SuffixTextConfig;
    /// <summary>
    /// Shop items bucketed by their type. Only types 3 and 5 have buckets.
    /// </summary>
    public static Dictionary<int, List<ShopItem>> ShopTextConfig;
    public static Dictionary<int, ManagerItem> ManagerItemTextConfig;
    /// <summary>
    /// The outer key is an item's buildid and the inner key is its id.
    /// </summary>
    public static Dictionary<int, Dictionary<int, LvUpEffectItem>> LvUpEffectClinetConfig;
    /// <summary>
    /// Both upgrade configs are reloaded from the current land's Upgrade and Upgrade_Angel tables
    /// each time InitConfig or InitLanConfig runs.
    /// </summary>
    public static UpGradeConfig UpGradeConfig;
    public static UpGradeConfig UpGradeAngelConfig;
    /// <summary>
    /// Keyed by mainland_id, so there is one entry per land.
    /// </summary>
    public static Dictionary<int, TravelConfigItem> TraveClinetConfig;
    public static Dictionary<int, FlyItem> FlyClinetConfig;



    public static RuleConfig ActRuleConfig;
    /// <summary>
    /// Rules grouped by mainland. InitRuleConfig rebuilds it with buckets 1, 2 and 3 only.
    /// </summary>
    public static Dictionary<int, List<RuleItem>> rulelist = new Dictionary<int, List<RuleItem>>();

    /// <summary>
    /// The order matters. The shared tables, BuildCostConfig above all, are loaded before
    /// CreateNewLand reads BuildCostConfig[1]. CurUseConfig is built before InitConfig uses its
    /// CurLandIndex. The saved timers are handed to GameIe last.
    /// </summary>
    public static void Init()
    {
        int language = 1;

        // A missing key means language 1. A stored value other than 1 or 2 leaves languagepath
        // unchanged.
        if (PlayerPrefs.HasKey("languagekey"))
        {
            language = PlayerPrefs.GetInt("languagekey");
        }
        else
        {
            language = 1;     //默认英文
        }


        if (language == 1)
        {
            languagepath = "_en";
        }
        else if (language == 2)
        {
            languagepath = "_ft";
        }


        Initsuffconfig();
        InitCostconfig();
        InitShopConfig();
        InitTravelConfig();
        InitFlyConfig();
        InitLanguageConfig();
        InitRuleConfig();
        InitActRuleConfig();

        LocalConfig = new LocalConfiguration();
        ////本地保存
        if (PlayerPrefs.HasKey("LocalConfig"))
        {
            string configstr = PlayerPrefs.GetString("LocalConfig");
            LocalConfig = new LocalConfiguration();
            LocalConfig.Unserialized(configstr);

        }
        else
        {
            // On first run the new save, holding land 1 and its first building, is written at
            // once, so the next Init reads it back instead of creating another.
            LocalConfig = CreateNewLand();
            PlayerPrefs.SetString("LocalConfig", LocalConfig.Serialized().ToString());
        }



        // CurUseConfig is filled from LocalConfig. This gives the keyed LandList and LandCoinList
        // that the rest of the class reads.
        CurUseConfig = new ClientConfiguration();
        CurUseConfig.Serialized(LocalConfig);
        // The per-land tables need CurLandIndex, so they can only load once CurUseConfig exists.
        InitConfig(CurUseConfig.CurLandIndex);

        // The saved timelist entries join GameIe's running list. ReincarnationCurLand later
        // removes the ones whose LandId matches the land being reset.
        GameIe.Self.CurRuleList.AddRange(CurUseConfig.timelist);

    }

    /// <summary>
    /// Rebuilds rulelist from the rule table. A rule whose mainland is not 1, 2 or 3 has no bucket,
    /// so indexing rulelist with it throws KeyNotFoundException.
    /// </summary>
    public static void InitRuleConfig()
    {
        rulelist = new Dictionary<int, List<RuleItem>>();
        rulelist.Add(1, new List<RuleItem>());
        rulelist.Add(2, new List<RuleItem>());
        rulelist.Add(3, new List<RuleItem>());
        RuleConfig ruleconfig = new RuleConfig();
        ruleconfig.Unserialized(ToolManager.Self.GetResourcesText(RulePath + ConfigManager.languagepath));
        for (int i = 0; i < ruleconfig.list.Count; i++)
        {
            rulelist[ruleconfig.list[i].mainland].Add(ruleconfig.list[i]);
        }
    }


    /// <summary>
    /// The parsed table is kept as it is; unlike rulelist, it is not grouped by land.
    /// </summary>
    public static void InitActRuleConfig()
    {
        ActRuleConfig = new RuleConfig();
        ActRuleConfig.Unserialized(ToolManager.Self.GetResourcesText(ConfigManager.ActRulePath + ConfigManager.languagepath));
    }



    /// <summary>
    /// Dictionary.Add throws ArgumentException on a repeated ID, so the fly table's IDs must be
    /// unique. The same holds for the language, travel, manager and cost tables below.
    /// </summary>
    public static void InitFlyConfig()
    {
        FlyClinetConfig = new Dictionary<int, FlyItem>();
        FlyConfig flyConfig = new FlyConfig();
        flyConfig.Unserialized(ToolManager.Self.GetResourcesText(ConfigManager.FlyConfigPath + ConfigManager.languagepath));
        for (int i = 0; i < flyConfig.list.Count; i++)
        {

            FlyClinetConfig.Add(flyConfig.list[i].ID, flyConfig.list[i]);
        }
    }


    public static void InitLanguageConfig()
    {
        ClinetLanguageConfig = new Dictionary<int, LanguageItem>();
        LanguageConfig languageConfig = new LanguageConfig();
        languageConfig.Unserialized(ToolManager.Self.GetResourcesText(ConfigManager.LanguageConfigPath + ConfigManager.languagepath));
        for (int i = 0; i < languageConfig.list.Count; i++)
        {

            ClinetLanguageConfig.Add(languageConfig.list[i].ID, languageConfig.list[i]);
        }
    }

    /// <summary>
    /// Each item goes into the bucket for its type. Only buckets 3 and 5 are created, so an item of
    /// any other type throws KeyNotFoundException.
    /// </summary>
    public static void InitShopConfig()
    {
        ShopTextConfig = new Dictionary<int, List<ShopItem>>();
        ShopConfig shopConfig = new ShopConfig();
        shopConfig.Unserialized(ToolManager.Self.GetResourcesText(ConfigManager.shopPath + ConfigManager.languagepath));
        ShopTextConfig.Add(3, new List<ShopItem>());
        ShopTextConfig.Add(5, new List<ShopItem>());
        for (int i = 0; i < shopConfig.list.Count; i++)
        {
            ShopTextConfig[shopConfig.list[i].type].Add(shopConfig.list[i]);
        }

    }

    /// <summary>
    /// Groups the current land's unlock table. The first item of a buildid creates its inner
    /// dictionary and later items add to it. Items (buildid 1, id 1), (1, 2) and (2, 1) give {1:
    /// {1, 2}, 2: {1}}. A repeated id under one buildid throws ArgumentException.
    /// </summary>
    public static void InitLvUpConfig()
    {
        LvUpEffectClinetConfig = new Dictionary<int, Dictionary<int, LvUpEffectItem>>();
        LvUpEffectConfig LvUpConfig = new LvUpEffectConfig();
        LvUpConfig.Unserialized(ToolManager.Self.GetResourcesText(ConfigManager.LvUpConfigPath + ConfigManager.languagepath));
        for (int i = 0; i < LvUpConfig.list.Count; i++)
        {
            if (LvUpEffectClinetConfig.ContainsKey(LvUpConfig.list[i].buildid))
            {
                LvUpEffectClinetConfig[LvUpConfig.list[i].buildid].Add(LvUpConfig.list[i].id, LvUpConfig.list[i]);
            }
            else
            {
                LvUpEffectClinetConfig.Add(LvUpConfig.list[i].buildid, new Dictionary<int, LvUpEffectItem>());
                LvUpEffectClinetConfig[LvUpConfig.list[i].buildid].Add(LvUpConfig.list[i].id, LvUpConfig.list[i]);
            }

        }
    }

    /// <summary>
    /// Switches language while the game runs. It reloads every shared table with the new suffix,
    /// then sets the per-land paths from CurUseConfig.CurLandIndex exactly as InitConfig does and
    /// reloads those tables. CurUseConfig must already exist.
    /// </summary>
    public static void InitLanConfig(int index)
    {
        if (index == 1)
        {
            languagepath = "_en";
        }
        else if (index == 2)
        {
            languagepath = "_ft";
        }
        Initsuffconfig();
        InitCostconfig();
        InitShopConfig();
        InitTravelConfig();
        InitFlyConfig();
        InitLanguageConfig();
        InitRuleConfig();
        InitActRuleConfig();
        // A land index outside 1 to 4 keeps the per-land paths from the last load.
        if (CurUseConfig.CurLandIndex == 1)
        {
            ConfigManager.ManagerPath = "config/type_1_manager";
            ConfigManager.LvUpConfigPath = "config/type_1_unlock";
            ConfigManager.UpGradeConfigPath = "config/type_1_Upgrade";
            ConfigManager.UpGradAngelConfigPath = "config/type_1_Upgrade_Angel";
        }
        else if (CurUseConfig.CurLandIndex == 2)
        {
            ConfigManager.ManagerPath = "config/type_2_manager";
            ConfigManager.LvUpConfigPath = "config/type_2_unlock";
            ConfigManager.UpGradeConfigPath = "config/type_2_Upgrade";
            ConfigManager.UpGradAngelConfigPath = "config/type_2_Upgrade_Angel";
        }
        else if (CurUseConfig.CurLandIndex == 3)
        {
            ConfigManager.ManagerPath = "config/type_3_manager";
            ConfigManager.LvUpConfigPath = "config/type_3_unlock";
            ConfigManager.UpGradeConfigPath = "config/type_3_Upgrade";
            ConfigManager.UpGradAngelConfigPath = "config/type_3_Upgrade_Angel";
        }
        else if (CurUseConfig.CurLandIndex == 4)
        {
            ConfigManager.ManagerPath = "config/type_4_manager";
            ConfigManager.LvUpConfigPath = "config/type_4_unlock";
            ConfigManager.UpGradeConfigPath = "config/type_4_Upgrade";
            ConfigManager.UpGradAngelConfigPath = "config/type_4_Upgrade_Angel";
        }
        InitLvUpConfig();
        InitUpgradeConifig();
        InitManagerConfig();
    }



    /// <summary>
    /// There is one travel entry per land, keyed by mainland_id.
    /// </summary>
    public static void InitTravelConfig()
    {
        TraveClinetConfig = new Dictionary<int, TravelConfigItem>();
        TravelConfig travelConfig = new TravelConfig();
        travelConfig.Unserialized(ToolManager.Self.GetResourcesText(ConfigManager.TravelPath + ConfigManager.languagepath));
        for (int i = 0; i < travelConfig.list.Count; i++)
        {

            TraveClinetConfig.Add(travelConfig.list[i].mainland_id, travelConfig.list[i]);
        }

    }


    /// <summary>
    /// Points the four per-land paths at the given land, then reloads the unlock, upgrade and
    /// manager tables. The paths must be set first because each loader reads them. A landindex
    /// outside 1 to 4 changes no path, so the previous land's tables are reloaded.
    /// </summary>
    public static void InitConfig(int landindex)
    {
        if (landindex == 1)
        {
            ConfigManager.ManagerPath = "config/type_1_manager";
            ConfigManager.LvUpConfigPath = "config/type_1_unlock";
            ConfigManager.UpGradeConfigPath = "config/type_1_Upgrade";
            ConfigManager.UpGradAngelConfigPath = "config/type_1_Upgrade_Angel";
        }
        else if (landindex == 2)
        {
            ConfigManager.ManagerPath = "config/type_2_manager";
            ConfigManager.LvUpConfigPath = "config/type_2_unlock";
            ConfigManager.UpGradeConfigPath = "config/type_2_Upgrade";
            ConfigManager.UpGradAngelConfigPath = "config/type_2_Upgrade_Angel";
        }
        else if (landindex == 3)
        {
            ConfigManager.ManagerPath = "config/type_3_manager";
            ConfigManager.LvUpConfigPath = "config/type_3_unlock";
            ConfigManager.UpGradeConfigPath = "config/type_3_Upgrade";
            ConfigManager.UpGradAngelConfigPath = "config/type_3_Upgrade_Angel";
        }
        else if (landindex == 4)
        {
            ConfigManager.ManagerPath = "config/type_4_manager";
            ConfigManager.LvUpConfigPath = "config/type_4_unlock";
            ConfigManager.UpGradeConfigPath = "config/type_4_Upgrade";
            ConfigManager.UpGradAngelConfigPath = "config/type_4_Upgrade_Angel";
        }
        InitLvUpConfig();
        InitUpgradeConifig();
        InitManagerConfig();
    }

    /// <summary>
    /// Loads the current land's manager table, keyed by ID.
    /// </summary>
    public static void InitManagerConfig()
    {
        ManagerItemTextConfig = new Dictionary<int, ManagerItem>();
        ManagerConfig ManagerConfig = new ManagerConfig();
        ManagerConfig.Unserialized(ToolManager.Self.GetResourcesText(ConfigManager.ManagerPath + ConfigManager.languagepath));
        for (int i = 0; i < ManagerConfig.list.Count; i++)
        {

            ManagerItemTextConfig.Add(ManagerConfig.list[i].ID, ManagerConfig.list[i]);
        }
    }


    /// <summary>
    /// The suffix table's list is an array. Its first element gets key 1, the second key 2, and so
    /// on.
    /// </summary>
    public static void Initsuffconfig()
    {
        SuffixConfig suffconfig = new SuffixConfig();
        suffconfig.Unserialized(ToolManager.Self.GetResourcesText(suffPath + languagepath));
        SuffixTextConfig = new Dictionary<int, SuffixItem>();
        for (int i = 0; i < suffconfig.list.Length; i++)
        {
            SuffixTextConfig.Add(i + 1, suffconfig.list[i]);
        }
    }

    /// <summary>
    /// The local variable has the same name as the static field, so the field is reached through
    /// ConfigManager.BuildCostConfig. The table is parsed before the field is replaced, so if
    /// parsing throws, the old dictionary stays.
    /// </summary>
    public static void InitCostconfig()
    {
        BuildCostConfig BuildCostConfig = new BuildCostConfig();
        BuildCostConfig.Unserialized(ToolManager.Self.GetResourcesText(ConfigManager.BuildCostPath + ConfigManager.languagepath));
        ConfigManager.BuildCostConfig = new Dictionary<int, BuildCostItem>();
        for (int i = 0; i < BuildCostConfig.list.Length; i++)
        {
            ConfigManager.BuildCostConfig.Add(BuildCostConfig.list[i].ID, BuildCostConfig.list[i]);
        }
    }

    /// <summary>
    /// Both lists are set to empty before Unserialized runs on the current land's two upgrade
    /// tables.
    /// </summary>
    public static void InitUpgradeConifig()
    {
        UpGradeConfig = new UpGradeConfig();
        UpGradeAngelConfig = new UpGradeConfig();
        UpGradeConfig.list = new List<UpGradeConfigItem>();
        UpGradeAngelConfig.list = new List<UpGradeConfigItem>();
        UpGradeConfig.Unserialized(ToolManager.Self.GetResourcesText(ConfigManager.UpGradeConfigPath + ConfigManager.languagepath));
        UpGradeAngelConfig.Unserialized(ToolManager.Self.GetResourcesText(ConfigManager.UpGradAngelConfigPath + ConfigManager.languagepath));

    }


    /// <summary>
    /// Sums Lv over every building of the current land, so buildings at levels 10 and 3 give 13.
    /// The current land must be in LandList, or the lookup throws KeyNotFoundException.
    /// </summary>
    public static int GetCurBuildMainLv()
    {
        int lv = 0;
        for (int i = 0; i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list.Count; i++)
        {
            lv += ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].Lv;
        }
        return lv;
    }

    /// <summary>
    /// Per-second style income of the current land, used for offline pay. Only auto-pick buildings
    /// count. For each one, base = profits * Lv * UnlockingPrice * GoldMod / 10 * Profit, as
    /// GetEarn counts it. For example, 5 * 2 * 1 * 10 / 10 * 1 = 10. With AngelcoinNub 0 that
    /// adds (0 * Angelmod / 100 + 100) * 10 / 100 = 10.
    /// </summary>
    public static BigInt EarningsCurLand()
    {
        // GetCurUseLand returns null for a missing land, and the next lines use the result
        // directly, so the current land must exist.
        LocalConfigurationLand CurLandConfig = GetCurUseLand();
        BigInt profit = new BigInt(0);
        LandConfig curLand = CurLandConfig.land;


        for (int i = 0; i < CurLandConfig.list.Count; i++)
        {
            if (CurLandConfig.list[i].AutoPick)
            {
                BigInt earnsBaseMod = new BigInt(ConfigManager.BuildCostConfig[CurLandConfig.list[i].BuildId].profits) * CurLandConfig.list[i].Lv * CurLandConfig.list[i].UnlockingPrice * CurLandConfig.list[i].GoldMod / 10 * new BigInt(CurLandConfig.list[i].Profit);
                // With AngelcoinNub 100 and Angelmod 2 the factor below is 100 * 2 / 100 + 100 =
                // 102. A base of 1000 and a cdMax of 3 then add 102 * 1000 / 100 * 3 = 3060.
                BigInt Angelcoin = new BigInt(curLand.AngelcoinNub);
                // This is the integer ratio of the table cd to the building's own Cd: a table cd
                // of 300 and a Cd of 100 give 3. A building Cd above the table cd gives 0, so that
                // building adds nothing.
                int cdMax = ConfigManager.BuildCostConfig[CurLandConfig.list[i].BuildId].cd / CurLandConfig.list[i].Cd;
               
                // Only this building's share is scaled by its ratio.
                profit += ((Angelcoin * curLand.Angelmod / 100 + 100) * earnsBaseMod) / 100 * cdMax;
            }
        }

        // The land's UnlockingPrice multiplies the sum, and the result is halved: 3060 with an
        // UnlockingPrice of 1 becomes 1530.
        profit = profit * CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.UnlockingPrice / 2;

        // Buffs then multiply the total: type 3 by BufUpClinet and type 4 by BufQuickCLinet, once
        // for each matching buff. Two type 3 buffs with BufUpClinet 2 give four times the total.
        // Other types leave it unchanged.
        for (int i = 0; i < curLand.Buflist.Count; i++)
        {
            if (curLand.Buflist[i].type == 3)
            {
                profit *= curLand.Buflist[i].BufUpClinet;
            }
            else if (curLand.Buflist[i].type == 4)
            {
                profit *= curLand.Buflist[i].BufQuickCLinet;
            }
        }

        return profit;
    }

    /// <summary>
    /// Unlike EarningsCurLand, this counts every building whether or not AutoPick is set. It leaves
    /// out the Profit field, the cd ratio, the halving and all buffs. It adds AngelcoinNub *
    /// Angelmod to 100 with no division by 100: AngelcoinNub 1 and Angelmod 2 give 102, so a base
    /// of 1000 becomes 1020 before the land's UnlockingPrice multiplies the sum.
    /// </summary>
    public static BigInt EarningsCurLandNoAutoPick()
    {
        LocalConfigurationLand CurLandConfig = GetCurUseLand();
        BigInt profit = new BigInt(0);
        for (int i = 0; i < CurLandConfig.list.Count; i++)
        {
            BigInt earnsBaseMod = new BigInt(ConfigManager.BuildCostConfig[CurLandConfig.list[i].BuildId].profits) * CurLandConfig.list[i].Lv * CurLandConfig.list[i].UnlockingPrice * CurLandConfig.list[i].GoldMod / 10;
            LandConfig curLand = CurLandConfig.land;
            BigInt Angelcoin = new BigInt(curLand.AngelcoinNub);
            profit += ((Angelcoin * curLand.Angelmod + 100) * earnsBaseMod) / 100;
        }
        profit *= CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.UnlockingPrice;
        return profit;
    }

    /// <summary>
    /// Sets GoldMod to 77 on the first building of the current land with this id and returns that
    /// building. It returns null if the land or the building is missing. The earnings formulas
    /// divide GoldMod by 10, so 77 gives 7.7 times what a GoldMod of 10 gives.
    /// </summary>
    public static BuildConfig SetBuildCoinMod(int buildindex)
    {
        if (ConfigManager.CurUseConfig.LandList.ContainsKey(ConfigManager.CurUseConfig.CurLandIndex))
        {
            for (int i = 0; i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list.Count; i++)
            {
                if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].BuildId == buildindex)
                {
                    ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].GoldMod = 77;
                    return ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// True only when more than 7200 seconds have passed since the current land's Leavetime.
    /// Leavetime must hold a whole number, or long.Parse throws.
    /// </summary>
    public static bool CanShowRolePanelTableUi()
    {
        long timenow = ConfigManager.GetCurrentTimeUnix();
        long timeleft = long.Parse(CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Leavetime);
        int timeOff = (int)(timenow - timeleft);
        if (timeOff > 2 * 60 * 60)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// On land 1 the answer depends on whether building 6 has been built there; every other land
    /// answers true. It reads LandList[1] directly, not the current land.
    /// </summary>
    public static bool CheckOpenAdvSpeed()
    {
        if (ConfigManager.CurUseConfig.CurLandIndex == 1)
        {
            bool isOpen = false;
            for (int i = 0; i < ConfigManager.CurUseConfig.LandList[1].list.Count; i++)
            {
                if (ConfigManager.CurUseConfig.LandList[1].list[i].BuildId == 6)
                {
                    isOpen = true;
                    break;
                }
            }
            return isOpen;
        }
        else
        {
            return true;
        }
    }


    /// <summary>
    /// Runs when the player returns after being away. It pays offline income, shows the ad and
    /// button animations by time away, advances the buffs and stamps Leavetime. The paid time is
    /// the time away less 600 seconds, capped at 86400. Away 2 hours pays 6600 seconds, away 3 days
    /// pays 86400, and away 5 minutes pays nothing.
    /// </summary>
    public static BigInt OfflineEarnings()
    {
        BigInt offline = new BigInt(0);
        long timenow = ConfigManager.GetCurrentTimeUnix();
        long timeleft = long.Parse(CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Leavetime);
        int timeOff = (int)(timenow - timeleft) - 10 * 60;

        if (timeOff > 60 * 60 * 24)
        {
            timeOff = 60 * 60 * 24;
        }
        if (timeOff > 0)
        {
            // The buffs are advanced once, by the loop further down.
            offline = ConfigManager.GetOfflineEarningsMath(timeOff, false);
            // The panel is shown half the computed amount, as in AddOrChangeLand. The offline
            // value returned to the caller is the full amount.
            if (offline > new BigInt(0))
            {
                UiOffline.Self.SetShow(offline / 2, timeOff);
            }
        }
        // The clock and Leavetime are read again here, so the thresholds below use the full time
        // away, not the paid time. After 15 minutes away the raw 900 seconds trigger the ad,
        // although only 300 seconds are paid.
        long rawTimenow = ConfigManager.GetCurrentTimeUnix();
        long rawTimeleft = long.Parse(CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Leavetime);
        int rawTimeOff = (int)(rawTimenow - rawTimeleft);
        if (rawTimeOff > 10 * 60)
        {
            AdMgr.Instance.ShowInterAd(1);
        }

        // At 3000 seconds or more, flypoint is reset and the turn animation starts.
        if (rawTimeOff > 50 * 60 - 1)
        {
            PlayerPrefs.SetInt("flypoint", 0);
            UiRolePanel.Self.ShowBtTurnAni();
        }
        // Set once a buff 99 is found; it decides how the cash button is handled below.
        bool bufIsExit = false;

        // Every buff is advanced by the raw time away. HaveRunTime counts in hundredths of a
        // second, so 10 seconds add 1000.
        for (int i = CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Buflist.Count - 1; i >= 0; i--)
        {
            // Both branches add the same amount. The buff 99 branch differs only in setting
            // bufIsExit.
            if (CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Buflist[i].BufIndex == 99)
            {
                bufIsExit = true;
                CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Buflist[i].HaveRunTime =
                     CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Buflist[i].HaveRunTime + (rawTimeOff * 100);
            }
            else
            {
                CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Buflist[i].HaveRunTime =
               CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Buflist[i].HaveRunTime + (rawTimeOff * 100);
            }

        }

        // More than 3600 seconds away resets PlayTableIndex and starts the cash animation.
        if (rawTimeOff > 60 * 60)
        {
            PlayerPrefs.SetInt("PlayTableIndex", 0);
            UiRolePanel.Self.ShowBtCashAni();
        }



        // A buff 99 is added only when none exists and the player was away more than 21600
        // seconds. That case has also passed the 3600-second check above, so the cash animation
        // has already started.
        if (!bufIsExit && rawTimeOff > 6 * 60 * 60)
        {
            CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Buflist.Add(new BufItem(99,  15 * 60 * 600, 5, 1, 1, 0, 0));
        }
        else if (bufIsExit)
        {
            // With no saved CashIndex, playtimes stays 0 and the button animates.
            int playtimes = 0;
            if (PlayerPrefs.HasKey("CashIndex"))
            {
                playtimes = PlayerPrefs.GetInt("CashIndex");
            }
            // A CashIndex of 4 hides the cash button. A value from 0 (the free claim still
            // waiting) to 3 animates it. A negative one hides it.
            if (playtimes == 4)
            {
                UiRolePanel.Self.Bt_Cash.SetActive(false);
            }
            else if (playtimes >= 0)
            {
                UiRolePanel.Self.ShowBtCashAni();
            }
            else
            {
                UiRolePanel.Self.Bt_Cash.SetActive(false);
            }
        }
        else
        {
            // With no buff 99 and 21600 seconds or less away, the button is hidden.
            UiRolePanel.Self.Bt_Cash.SetActive(false);
        }
        // The time away is paid and run off now: a second call on the same return (focus and
        // pause both start one) finds no time away.
        CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Leavetime = rawTimenow.ToString();
        return offline;
    }

    /// <summary>
    /// Offline pay for costtime seconds. profit already holds every type 3 boost, so one type 3
    /// buff (the last in the list) pays the period: bufTimeLeft is its remaining time in seconds,
    /// never below 0. For example, costtime 1000 and bufTimeLeft 400 give 400 * profit + 600 *
    /// profit / BufUpClinet.
    /// </summary>
    public static BigInt GetOfflineEarningsMath(int costtime, bool cancosttime = false)
    {
        // profit comes from EarningsCurLand, so the halving, the land price and every type 3 and
        // type 4 multiplier are already in it.
        BigInt offline = new BigInt();
        LocalConfigurationLand CurLandConfig = GetCurUseLand();
        BigInt profit = new BigInt(0);
        profit = EarningsCurLand();
        bool ishave = false;
        // The loop walks from the end, so the type 3 buff met first, which ishave then locks in,
        // is the last one in the list.
        for (int i = CurLandConfig.land.Buflist.Count - 1; i >= 0; i--)
        {
            if (CurLandConfig.land.Buflist[i].type == 3 && !ishave)
            {
                ishave = true;
                // TotalTime and HaveRunTime count hundredths of a second, and the int division
                // drops the remainder: TotalTime 60000 and HaveRunTime 20050 give 399 seconds.
                int bufTimeLeft = (CurLandConfig.land.Buflist[i].TotalTime - CurLandConfig.land.Buflist[i].HaveRunTime) / 100;
                if (bufTimeLeft < 0)
                {
                    bufTimeLeft = 0;

                }
                if (costtime > bufTimeLeft)
                {
                    offline += bufTimeLeft * profit;
                    offline += (costtime - bufTimeLeft) * profit / CurLandConfig.land.Buflist[i].BufUpClinet;
                }
                else
                {
                    offline += costtime * profit;
                }


            }
            // Applies to every buff in the list, not only type 3, and runs once per buff as the
            // loop goes. Buffs 95 to 100 are left: they are carried over from the land just left,
            // where they have already run.
            if (cancosttime && CurLandConfig.land.Buflist[i].BufIndex < 95)
            {
                ConfigManager.CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Buflist[i].HaveRunTime =
                ConfigManager.CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Buflist[i].HaveRunTime + costtime * 100;
            }
        }
        // With no type 3 buff the whole period pays at profit, so a costtime of 1000 gives 1000 *
        // profit.
        if (!ishave)
        {
            offline += costtime * profit;
        }

        return offline;
    }






    /// <summary>
    /// Builds a first-run save and also stores it in LocalConfig. The save holds land 1 with its
    /// coin entry, zero diamonds and gold, Angelmod 2, UnlockingPrice 1, Leavetime set to now, and
    /// building 1 made from BuildCostConfig[1]. AddOrChangeLand builds new lands with the same
    /// starting values.
    /// </summary>
    public static LocalConfiguration CreateNewLand()
    {
        LocalConfig = new LocalConfiguration();
        LocalConfig.LandCoinList = new List<LocalConfigurationLandCoin>();
        LocalConfigurationLandCoin ConfigurationLandCoin = new LocalConfigurationLandCoin();
        ConfigurationLandCoin.Landmoney = new LocalConfigurationMainLandCurrency();
        ConfigurationLandCoin.MainLandId = 1;
        ConfigurationLandCoin.Landmoney.AngelCoin = "0#0";
        ConfigurationLandCoin.Landmoney.BuildCoin = "0#0";
        ConfigurationLandCoin.Landmoney.AccumulatedBuildCoin = "0#0";
        LocalConfig.LandCoinList.Add(ConfigurationLandCoin);
        LocalConfig.LandList = new List<LocalConfigurationLand>();
        LocalConfig.Diamond = 0;
        LocalConfig.CurLandIndex = 1;
        LocalConfig.Gold = 0;
        LocalConfigurationLand ConfigurationLand = new LocalConfigurationLand();
        ConfigurationLand.land = new LandConfig();
        ConfigurationLand.land.Buflist = new List<BufItem>();
        ConfigurationLand.land.Angelmod = 2;
        ConfigurationLand.land.UnlockingPrice = 1;
        ConfigurationLand.land.Leavetime = GetCurrentTimeUnix().ToString();
        ConfigurationLand.land.AngelcoinNub = "0#0";
        ConfigurationLand.land.MainLandId = 1;
        ConfigurationLand.list = new List<BuildConfig>();

        ConfigurationLand.list.Add(new BuildConfig(1, 1, 10, "1#0", 1, ConfigManager.BuildCostConfig[1].cd, 0, ConfigManager.BuildCostConfig[1].consume, 0, ConfigManager.BuildCostConfig[1].icon, ConfigManager.BuildCostConfig[1].mamangericon));

        LocalConfig.LandList.Add(ConfigurationLand);

        return LocalConfig;

    }

    /// <summary>
    /// Switches to land LandId, creating it on the first visit. It stamps Leavetime on the land
    /// being left. For a land already owned, it pays that land's offline time with cancosttime
    /// true, so its own buffs advance. A new land gets a fresh coin entry and its first building.
    /// Last, buffs 95 to 100 move with the player: the target's copies are removed and the ones on
    /// the land left are added.
    /// </summary>
    public static void AddOrChangeLand(int LandId)
    {
        ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Leavetime = GetCurrentTimeUnix().ToString();
        // lastindex keeps the land being left. Once CurLandIndex changes, it is the only way to
        // reach that land's buffs.
        int lastindex = CurUseConfig.CurLandIndex;
        if (ConfigManager.CurUseConfig.LandList.ContainsKey(LandId))
        {
            ConfigManager.CurUseConfig.CurLandIndex = LandId;
            //回弹时候

            //离线时间
            long timenow = ConfigManager.GetCurrentTimeUnix();
            long timeleft = long.Parse(CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Leavetime);
            // Same rule as OfflineEarnings: the time away less 600 seconds, capped at 86400.
            int timeOff = (int)(timenow - timeleft) - 10 * 60;

            if (timeOff > 60 * 60 * 24)
            {
                timeOff = 60 * 60 * 24;
            }
            if (timeOff > 0)
            {
                BigInt offline = ConfigManager.GetOfflineEarningsMath(timeOff, true);
                if (offline > new BigInt(0))
                {
                    UiOffline.Self.SetShow(offline/2, timeOff);
                }
            }

            // Stamping the time now keeps a later OfflineEarnings call from paying the same time
            // again for this land.
            CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Leavetime = timenow.ToString();
        }
        else
        {
            // The first building id per land is 1, 11, 21 or 41 for lands 1 to 4. Any other LandId
            // leaves id 0, so BuildCostConfig[0] must exist or the lookup throws.
            int id = 0;
            if (LandId == 1) { id = 1; }
            else if (LandId == 2) { id = 11; UiTravelPrize.Self.SetShow(); }
            else if (LandId == 3) { id = 21; }
            else if (LandId == 4) { id = 41; }
            CurUseConfig.CurLandIndex = LandId;
            LocalConfigurationLandCoin LocalConfigLandCoin = new LocalConfigurationLandCoin();
            LocalConfigLandCoin.Landmoney = new LocalConfigurationMainLandCurrency();
            LocalConfigLandCoin.MainLandId = LandId;
            LocalConfigLandCoin.Landmoney.AngelCoin = "0#0";
            LocalConfigLandCoin.Landmoney.AccumulatedBuildCoin = "0#0";
            LocalConfigLandCoin.Landmoney.BuildCoin = "0#0";
            // LandCoinList.Add throws ArgumentException if a coin entry for LandId already exists
            // while its land does not.
            CurUseConfig.LandCoinList.Add(LandId, LocalConfigLandCoin);
            LocalConfigurationLand config = new LocalConfigurationLand();
            config.land = new LandConfig();
            config.land.Buflist = new List<BufItem>();
            config.land.Angelmod = 2;
            config.land.Leavetime = GetCurrentTimeUnix().ToString();
            config.land.UnlockingPrice = 1;
            config.land.AngelcoinNub = "0#0";
            config.land.MainLandId = LandId;
            config.list = new List<BuildConfig>();
            config.list.Add(new BuildConfig(1, id, 10, "1#0", 1, ConfigManager.BuildCostConfig[id].cd, 0, ConfigManager.BuildCostConfig[id].consume, 0, ConfigManager.BuildCostConfig[id].icon, ConfigManager.BuildCostConfig[id].mamangericon));
            CurUseConfig.LandList.Add(LandId, config);

            // Opening land 4 puts buff 100 on the land being left, not on the new one, so the copy
            // loop below carries it over to land 4.
            if (LandId == 4)
            {
                Debug.Log("增加100buf");
                Debug.Log("CurUseConfig.CurLandIndex=" + CurUseConfig.CurLandIndex);

                Debug.Log("CurUseConfig.CurLandIndex=" + CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Buflist.Count);
                CurUseConfig.LandList[lastindex].land.Buflist.Add(new BufItem(100, 120 * 60 * 600, 99, 1, 1, 0, 0));
            }
            // A stored SaveLandAddNub value replaces the default UnlockingPrice of 1 for this new
            // land.
            if (PlayerPrefs.HasKey("SaveLandAddNub" + LandId))
            {
                config.land.UnlockingPrice = PlayerPrefs.GetInt("SaveLandAddNub" + LandId);
            }
        }

        // Walking backwards keeps the indices valid while RemoveAt shifts the later items.
        for (int i = CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Buflist.Count - 1; i >= 0; i--)
        {
            if (CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Buflist[i].BufIndex == 95 || CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Buflist[i].BufIndex == 96 ||
CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Buflist[i].BufIndex == 97 || CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Buflist[i].BufIndex == 98 ||
CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Buflist[i].BufIndex == 100 ||
CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Buflist[i].BufIndex == 99)
            {
                CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Buflist.RemoveAt(i);
            }
        }


        // Each buff 95 to 100 on the land left is added unless the target already holds one with
        // the same BufIndex. If the land left has two with the same index, only the first comes
        // over.
        for (int i = 0; i < CurUseConfig.LandList[lastindex].land.Buflist.Count; i++)
        {
            if (CurUseConfig.LandList[lastindex].land.Buflist[i].BufIndex == 95 || CurUseConfig.LandList[lastindex].land.Buflist[i].BufIndex == 96 ||
            CurUseConfig.LandList[lastindex].land.Buflist[i].BufIndex == 98 ||
            CurUseConfig.LandList[lastindex].land.Buflist[i].BufIndex == 100
||
CurUseConfig.LandList[lastindex].land.Buflist[i].BufIndex == 99
||
CurUseConfig.LandList[lastindex].land.Buflist[i].BufIndex == 97
            )
            {
                bool bufIsExit2 = false;
                for (int z = 0; z < CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Buflist.Count; z++)
                {
                    if (CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Buflist[z].BufIndex == CurUseConfig.LandList[lastindex].land.Buflist[i].BufIndex)
                    {
                        bufIsExit2 = true;
                        break;
                    }

                }
                if (!bufIsExit2)
                {
                    CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Buflist.Add(CurUseConfig.LandList[lastindex].land.Buflist[i]);
                }
            }
        }

        UiFollowPanel.Self.UpdateUiBuildIndex(LandId);
        UiFollowPanel.Self.SetShow();
        UiRolePanel.Self.SetShow();
    }

    /// <summary>
    /// Counts seconds from 1970-01-01, converted to local time, up to DateTime.Now, with the cast
    /// dropping fractions of a second. Every Leavetime stamp and time-away figure in this class
    /// comes from here, so they all share this clock.
    /// </summary>
    public static long GetCurrentTimeUnix()
    {
        TimeSpan CurTime = DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        return (long)CurTime.TotalSeconds;
    }

    public static string ChangeUnit(BigInt val)
    {
        return val.GetUnitText();
    }


    /// <summary>
    /// Stamps Leavetime on the current land before CurUseConfig is turned back into its stored
    /// form, so the next OfflineEarnings measures from this moment. The string goes to the key Init
    /// reads.
    /// </summary>
    public static void SaveGameConfig()
    {
        GA_Ctrl.GA_EVENT("GamePlay", "GameOut", GetCurrentTimeUnix().ToString());
        CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.Leavetime = GetCurrentTimeUnix().ToString();
        PlayerPrefs.SetString("LocalConfig", CurUseConfig.Unserialized().Serialized().ToString());
    }

    public static void SaveConfigOfClouds()
    {
    }

    /// <summary>
    /// Returns null when CurLandIndex has no land. EarningsCurLand, GetOfflineEarningsMath and
    /// GetEarn use the result without a null check.
    /// </summary>
    public static LocalConfigurationLand GetCurUseLand()
    {
        if (CurUseConfig.LandList.ContainsKey(CurUseConfig.CurLandIndex))
        {
            return CurUseConfig.LandList[CurUseConfig.CurLandIndex];
        }
        return null;
    }

    /// <summary>
    /// Resets the current land and moves its Angel coin balance into AngelcoinNub. Without
    /// costDiamond, the saved auto and manager keys are deleted and the effect keys reset. Every
    /// building and this land's timers are then removed, and only the first building is restored.
    /// With costDiamond, 100 diamonds are spent and the buildings stay.
    /// </summary>
    public static void ReincarnationCurLand(bool costDiamond, bool isplaymv)
    {
        GA_Ctrl.GA_EVENT("UiReincarnation"+CurUseConfig.CurLandIndex, costDiamond.ToString(),true);

        if (CurUseConfig.LandList.ContainsKey(CurUseConfig.CurLandIndex))
        {
            // Both values are read before anything changes: lastAngel is the balance to move and
            // lastAngelCoinNub is the old total.
            BigInt lastAngel = new BigInt(CurUseConfig.LandCoinList[CurUseConfig.CurLandIndex].Landmoney.AngelCoin);
            BigInt lastAngelCoinNub = new BigInt(CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.AngelcoinNub);

            if (!costDiamond)
            {

                for (int i = 0; i < CurUseConfig.LandList[CurUseConfig.CurLandIndex].list.Count; i++)
                {
                    if (PlayerPrefs.HasKey("BuildAuto_" + CurUseConfig.LandList[CurUseConfig.CurLandIndex].list[i].BuildId))
                    {
                        PlayerPrefs.DeleteKey("BuildAuto_" + CurUseConfig.LandList[CurUseConfig.CurLandIndex].list[i].BuildId);
                    }
                }
                if (PlayerPrefs.HasKey("ManagerPar_" + CurUseConfig.CurLandIndex))
                {
                    PlayerPrefs.DeleteKey("ManagerPar_" + CurUseConfig.CurLandIndex);
                }
                if (CurUseConfig.CurLandIndex == 1)
                {
                    // Each land has ten effect keys, each set to (id - 1) * 200. Land 1, ids 1 to
                    // 10, gets 0 to 1800; land 2, ids 11 to 20, gets 2000 to 3800; land 4 covers
                    // ids 41 to 50.
                    for (int i = 1; i < 11; i++)
                    {
                        PlayerPrefs.SetInt("Build_Effect_" + i + "Landid_" + 1, (i - 1) * 200);
                    }
                }
                else if (CurUseConfig.CurLandIndex == 2)
                {
                    for (int i = 11; i < 21; i++)
                    {
                        PlayerPrefs.SetInt("Build_Effect_" + i + "Landid_" + 2, (i - 1) * 200);
                    }
                }
                else if (CurUseConfig.CurLandIndex == 3)
                {
                    for (int i = 21; i < 31; i++)
                    {
                        PlayerPrefs.SetInt("Build_Effect_" + i + "Landid_" + 3, (i - 1) * 200);
                    }
                }
                else if (CurUseConfig.CurLandIndex == 4)
                {
                    for (int i = 41; i < 51; i++)
                    {
                        PlayerPrefs.SetInt("Build_Effect_" + i + "Landid_" + 4, (i - 1) * 200);
                    }
                }
                for (int i = CurUseConfig.LandList[CurUseConfig.CurLandIndex].list.Count - 1; i >= 0; i--)
                {
                    CurUseConfig.LandList[CurUseConfig.CurLandIndex].list.RemoveAt(i);
                }
                // This land's timers are removed, so no cycle of a removed building keeps running.
                for (int i = GameIe.Self.CurRuleList.Count - 1; i >= 0; i--)
                {
                    if (GameIe.Self.CurRuleList[i].LandId == CurUseConfig.CurLandIndex)
                    {
                        GameIe.Self.CurRuleList.RemoveAt(i);
                    }
                }
                // These are the same first building ids as in AddOrChangeLand. A land index
                // outside 1 to 4 gets building 1.
                int curindex = 1;
                if (CurUseConfig.CurLandIndex == 1)
                {
                    curindex = 1;
                }
                else if (CurUseConfig.CurLandIndex == 2)
                {
                    curindex = 11;
                }
                else if (CurUseConfig.CurLandIndex == 3)
                {
                    curindex = 21;
                }
                else if (CurUseConfig.CurLandIndex == 4)
                {
                    curindex = 41;
                }
                CurUseConfig.LandList[CurUseConfig.CurLandIndex].list.Add(new BuildConfig(1, curindex, 10, "1#0", 1, ConfigManager.BuildCostConfig[curindex].cd, 0, ConfigManager.BuildCostConfig[curindex].consume, 0, ConfigManager.BuildCostConfig[curindex].icon, ConfigManager.BuildCostConfig[curindex].mamangericon));

                // Reads the same unchanged AngelcoinNub as lastAngelCoinNub; it is the starting
                // value of the animation.
                BigInt lastAngelCoinNub2 = new BigInt(CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.AngelcoinNub);
                BigInt CurAngelCoinNub;
                if (isplaymv)
                {

                    // With isplaymv the moved balance counts 1.2 times: AngelcoinNub 100 and a
                    // balance of 500 give 100 + 600 = 700, and 600 without it.
                    CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.AngelcoinNub = (lastAngelCoinNub + (lastAngel * 12 / 10)).SetToString();

                    CurAngelCoinNub = new BigInt(CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.AngelcoinNub);
                }
                else
                {

                    CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.AngelcoinNub = (lastAngelCoinNub + (lastAngel)).SetToString();

                    CurAngelCoinNub = new BigInt(CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.AngelcoinNub);
                }


                UiUpAni.Self.SetShow(lastAngelCoinNub2, CurAngelCoinNub, 2);
                // Subtracting each balance from itself sets it to zero: the Angel coin after it
                // has been moved, and the build coin for the reset. A build coin already equal to
                // BigInt(0, 0) hits the early return and is left as it is.
                UpdateAngle(new BigInt(CurUseConfig.LandCoinList[CurUseConfig.CurLandIndex].Landmoney.AngelCoin), false);
                UpdateCurLandBuildCoin(new BigInt(CurUseConfig.LandCoinList[CurUseConfig.CurLandIndex].Landmoney.BuildCoin), false);
                UiFollowPanel.Self.SetShow();
                UiRolePanel.Self.SetShow();

            }
            else
            {
                // 100 diamonds come off CurUseConfig.Diamond through UpdateDiamond.
                UpdateDiamond(100, false);
                BigInt lastAngelCoinNub2 = new BigInt(CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.AngelcoinNub);
                BigInt CurAngelCoinNub;
                if (isplaymv)
                {

                    CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.AngelcoinNub = (lastAngelCoinNub + (lastAngel * 12 / 10)).SetToString();

                    CurAngelCoinNub = new BigInt(CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.AngelcoinNub);
                }
                else
                {

                    CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.AngelcoinNub = (lastAngelCoinNub + (lastAngel)).SetToString();

                    CurAngelCoinNub = new BigInt(CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.AngelcoinNub);
                }
                UiUpAni.Self.SetShow(lastAngelCoinNub2, CurAngelCoinNub, 2);



                UpdateAngle(new BigInt(CurUseConfig.LandCoinList[CurUseConfig.CurLandIndex].Landmoney.AngelCoin), false);

                // AngelcoinNub has changed, so the earnings of each kept building are computed
                // again.
                for (int i = 0; i < CurUseConfig.LandList[CurUseConfig.CurLandIndex].list.Count; i++)
                {
                    GameManager.Self.UpdateEarns(CurUseConfig.LandList[CurUseConfig.CurLandIndex].list[i].BuildId);
                }
            }
        }
        // The panel is hidden in every case, even when the current land is missing and nothing
        // changed.
        UiReincarnationInfo.Self.Hide();
    }

    /// <summary>
    /// isAuto sets AutoPick and starts a cycle where none runs. Otherwise Up is stored as
    /// CostDiscount and the upgrade cost is refreshed. Every building matching the id is changed.
    /// </summary>
    public static void UpdateBuildAuto(int buildindex, bool isAuto, int Up)
    {
        if (ConfigManager.CurUseConfig.LandList.ContainsKey(ConfigManager.CurUseConfig.CurLandIndex))
        {
            for (int i = 0; i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list.Count; i++)
            {
                if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].BuildId == buildindex)
                {
                    if (isAuto)
                    {
                        ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].AutoPick = true;
                        // A building left full has no cycle running: the manager starts one.
                        GameIe.Self.AddRule(ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].Cd, 0, buildindex);
                    }
                    else
                    {
                        ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].CostDiscount = Up;
                        GameManager.Self.UpdateBuildUpCost(buildindex);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Appends a new building built from its table values. There is no check for an entry with this
    /// id: a second call adds another, and the lookups by BuildId here find the first.
    /// </summary>
    public static void ReleaseBuild(int BuildId)
    {
        if (ConfigManager.CurUseConfig.LandList.ContainsKey(ConfigManager.CurUseConfig.CurLandIndex))
        {
            ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list.Add(new BuildConfig(1, BuildId, 10, "1#0", 1, ConfigManager.BuildCostConfig[BuildId].cd, 0, ConfigManager.BuildCostConfig[BuildId].consume, 0, ConfigManager.BuildCostConfig[BuildId].icon, ConfigManager.BuildCostConfig[BuildId].mamangericon));
        }
    }

    /// <summary>
    /// Parsed from the current land's stored string, or BigInt 0 if the land has no coin entry.
    /// </summary>
    public static BigInt GetCurLandBuildCoin()
    {
        if (ConfigManager.CurUseConfig.LandCoinList.ContainsKey(ConfigManager.CurUseConfig.CurLandIndex))
        {
            return new BigInt(ConfigManager.CurUseConfig.LandCoinList[ConfigManager.CurUseConfig.CurLandIndex].Landmoney.BuildCoin);
        }
        return new BigInt(0);
    }



    public static BigInt GetCurLandAngle()
    {
        if (ConfigManager.CurUseConfig.LandCoinList.ContainsKey(ConfigManager.CurUseConfig.CurLandIndex))
        {
            return new BigInt(ConfigManager.CurUseConfig.LandCoinList[ConfigManager.CurUseConfig.CurLandIndex].Landmoney.AngelCoin);
        }
        return new BigInt(0);
    }

    /// <summary>
    /// Adds UpdateMoney to the current land's build coin when addoruse is true, and subtracts it
    /// otherwise, then refreshes the coin display. Only gains go through the upgrade guide check
    /// and the accumulator that turns build coin into Angel coin.
    /// </summary>
    public static void UpdateCurLandBuildCoin(BigInt UpdateMoney, bool addoruse = false)
    {
        if (UpdateMoney == new BigInt(0, 0))
        {
            return;
        }

        if (ConfigManager.CurUseConfig.LandCoinList.ContainsKey(ConfigManager.CurUseConfig.CurLandIndex))
        {

            BigInt cur = new BigInt(ConfigManager.CurUseConfig.LandCoinList[ConfigManager.CurUseConfig.CurLandIndex].Landmoney.BuildCoin);

            BigInt AccBuildCoin = new BigInt(ConfigManager.CurUseConfig.LandCoinList[ConfigManager.CurUseConfig.CurLandIndex].Landmoney.AccumulatedBuildCoin);

            ConfigManager.CurUseConfig.LandCoinList[ConfigManager.CurUseConfig.CurLandIndex].Landmoney.BuildCoin =
                addoruse ? (cur + UpdateMoney).SetToString() : (cur - UpdateMoney).SetToString();
            GameManager.Self.UpdateCoin();
            if (addoruse)
            {
                // The guide check runs only until UpGradeGuide is stored, only on land 1, and only
                // with more than one building and a balance above 250000 after this gain.
                if (!PlayerPrefs.HasKey("UpGradeGuide"))
                {
                    if (ConfigManager.CurUseConfig.CurLandIndex == 1)
                    {
                        if (ConfigManager.CurUseConfig.LandList[1].list.Count > 1 && new BigInt(ConfigManager.CurUseConfig.LandCoinList[1].Landmoney.BuildCoin) > new BigInt(250000))
                        {
                            string str = string.Empty;
                            if (PlayerPrefs.HasKey("UpGradeConfigIndex"))
                            {
                                str = PlayerPrefs.GetString("UpGradeConfigIndex");
                            }
                            else
                            {
                                // With no saved list, the default holds no part equal to 1, so the
                                // guide shows.
                                str = "-1#0";
                            }
                            // Each '#' separated part must parse as an int. A part equal to 1
                            // stores 5 under UpGradeGuide instead of showing the guide.
                            string[] boughtIds = str.Split('#');
                            bool useupbtn = false;
                            for (int i = 0; i < boughtIds.Length; i++)
                            {
                                if (int.Parse(boughtIds[i]) == 1)
                                {
                                    useupbtn = true;
                                    break;
                                }
                            }
                            if (useupbtn)
                            {
                                PlayerPrefs.SetInt("UpGradeGuide", 5);
                            }
                            else
                            {
                                UiGuide.Self.SetUpGradeGuide();
                            }
                        }
                    }
                }

                // AccBuildCoin collects gains across calls. addangle is that total divided by
                // BigInt(20000000, 6). Each unit of it adds 100 Angel coin and takes one threshold
                // off the total, and the rest carries to the next call. An addangle of 2 adds 200
                // and removes two thresholds.
                AccBuildCoin += UpdateMoney;
                BigInt addangle = AccBuildCoin / new BigInt(20000000, 6);
                if (addangle > new BigInt(0, 0))
                {
                    UpdateAngle(addangle * 100, true);
                    ConfigManager.CurUseConfig.LandCoinList[ConfigManager.CurUseConfig.CurLandIndex].Landmoney.AccumulatedBuildCoin = (AccBuildCoin - (addangle * new BigInt(20000000, 6))).SetToString();
                }
                else
                {
                    ConfigManager.CurUseConfig.LandCoinList[ConfigManager.CurUseConfig.CurLandIndex].Landmoney.AccumulatedBuildCoin = AccBuildCoin.SetToString();
                }
            }

        }
    }

    /// <summary>
    /// Diamond and Gold sit on CurUseConfig itself, yet they change only when the current land has
    /// a coin entry. addoruse true adds and false subtracts.
    /// </summary>
    public static void UpdateDiamond(int UpdateMoney, bool addoruse = false)
    {
        if (ConfigManager.CurUseConfig.LandCoinList.ContainsKey(ConfigManager.CurUseConfig.CurLandIndex))
        {

            ConfigManager.CurUseConfig.Diamond =
                      addoruse ? ConfigManager.CurUseConfig.Diamond + UpdateMoney : ConfigManager.CurUseConfig.Diamond - UpdateMoney;

            GameManager.Self.UpdateDimas();
        }
    }


    public static void UpdateGold(int UpdateMoney, bool addoruse = false)
    {
        if (ConfigManager.CurUseConfig.LandCoinList.ContainsKey(ConfigManager.CurUseConfig.CurLandIndex))
        {

            ConfigManager.CurUseConfig.Gold =
                      addoruse ? ConfigManager.CurUseConfig.Gold + UpdateMoney : ConfigManager.CurUseConfig.Gold - UpdateMoney;

            GameManager.Self.UpdateGlod();
        }
    }

    /// <summary>
    /// Same add or subtract rule as the build coin, applied to the Angel coin string, then the
    /// Angel display refreshes. Passing the current balance with false leaves it at zero, as
    /// ReincarnationCurLand does.
    /// </summary>
    public static void UpdateAngle(BigInt UpdateMoney, bool addoruse = false)
    {
        if (ConfigManager.CurUseConfig.LandCoinList.ContainsKey(ConfigManager.CurUseConfig.CurLandIndex))
        {

            BigInt angle = new BigInt(ConfigManager.CurUseConfig.LandCoinList[ConfigManager.CurUseConfig.CurLandIndex].Landmoney.AngelCoin);

            ConfigManager.CurUseConfig.LandCoinList[ConfigManager.CurUseConfig.CurLandIndex].Landmoney.AngelCoin =
                      addoruse ? (angle + UpdateMoney).SetToString() : (angle - UpdateMoney).SetToString();

            GameManager.Self.UpdateAngel();
        }
    }


    /// <summary>
    /// Apart from the -1 case, true when the current land has a building with this id.
    /// </summary>
    public static bool GetCurUseBuildConfigSwitch(int buildindex)
    {
        if (buildindex == -1)
        {
            return true;           //老版本逻辑  当构为-1时   6个建筑全激活
        }
        if (ConfigManager.CurUseConfig.LandList.ContainsKey(ConfigManager.CurUseConfig.CurLandIndex))
        {
            for (int i = 0; i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list.Count; i++)
            {
                if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].BuildId == buildindex)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Changes only the first matching building. Type 3 multiplies its Profit string by profit and
    /// refreshes earnings. Any other type divides Cd by profit, with a floor of 30, and only when
    /// Cd is above 30: Cd 100 and profit 4 give 25, raised to 30, while Cd 30 stays.
    /// </summary>
    public static void UpdateBuildProfit(int buildindex, int type, int profit)
    {
        if (ConfigManager.CurUseConfig.LandList.ContainsKey(ConfigManager.CurUseConfig.CurLandIndex))
        {
            for (int i = 0; i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list.Count; i++)
            {
                if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].BuildId == buildindex)
                {
                    if (type == 3)
                    {
                        ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].Profit = (new BigInt(ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].Profit) * profit).SetToString();
                        GameManager.Self.UpdateEarns(buildindex);
                    }
                    else
                    {
                        if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].Cd > 30)
                        {
                            ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].Cd =
                          ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].Cd / profit;
                            if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].Cd < 30) { ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].Cd = 30; }
                            GameManager.Self.UpdateCdUse(buildindex);
                        }
                    }

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns the first building of the current land with this id, or null.
    /// </summary>
    public static BuildConfig GetCurUseBuildConfig(int buildindex)
    {
        if (ConfigManager.CurUseConfig.LandList.ContainsKey(ConfigManager.CurUseConfig.CurLandIndex))
        {
            for (int i = 0; i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list.Count; i++)
            {
                if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].BuildId == buildindex)
                {

                    return ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// With isdepend true, timemax counts up by one, but only while it is below the table's timemax
    /// and AutoPick is off: with a table value of 3, a count of 2 goes to 3 and then stays. With
    /// isdepend false, the count resets to 0 and GameIe schedules a new cycle of Cd. Returns the
    /// building, or null if it is missing.
    /// </summary>
    public static BuildConfig GetCurUseBuildConfigAndSetEarn(int buildindex, bool isdepend)
    {
        if (ConfigManager.CurUseConfig.LandList.ContainsKey(ConfigManager.CurUseConfig.CurLandIndex))
        {
            for (int i = 0; i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list.Count; i++)
            {
                if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].BuildId == buildindex)
                {
                    if (isdepend)
                    {
                        if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].timemax < ConfigManager.BuildCostConfig[buildindex].timemax && !ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].AutoPick)
                        {
                            ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].timemax++;
                        }
                    }
                    else
                    {
                        ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].timemax = 0;
                        GameIe.Self.AddRule(ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].Cd, 0, buildindex);
                    }

                    return ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Resets timemax to 0 on every building with this id. Unlike GetCurUseBuildConfigAndSetEarn
    /// with isdepend false, it starts no cycle.
    /// </summary>
    public static void SetBuildMax(int buildindex)
    {
        if (ConfigManager.CurUseConfig.LandList.ContainsKey(ConfigManager.CurUseConfig.CurLandIndex))
        {
            for (int i = 0; i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list.Count; i++)
            {
                if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].BuildId == buildindex)
                {
                    ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].timemax = 0;
                }
            }
        }
    }

    /// <summary>
    /// Raises Lv by one and stores the next upgrade cost as a string. A nonzero costDiscount clears
    /// CostDiscount and stops at that building; with 0, every building with this id is raised.
    /// </summary>
    public static void AddCurUpBuildLv(int buildindex, BigInt Updatecosume, int costDiscount)
    {
        if (ConfigManager.CurUseConfig.LandList.ContainsKey(ConfigManager.CurUseConfig.CurLandIndex))
        {
            for (int i = 0; i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list.Count; i++)
            {
                if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].BuildId == buildindex)
                {
                    ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].Lv++;
                    ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].CurUpCost = Updatecosume.SetToString();
                    if (costDiscount != 0)
                    {
                        ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].CostDiscount = 0;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Earnings for one building: the table profit times Lv, the building's UnlockingPrice and
    /// GoldMod / 10, then the land's UnlockingPrice and the building's Profit. Then the factor (100
    /// + AngelcoinNub * Angelmod / 100) / 100 applies, then each type 3 buff. With AngelcoinNub 100
    /// and Angelmod 2, a base of 1000 becomes 102 * 1000 / 100 = 1020, and one buff with
    /// BufUpClinet 2 makes it 2040. It reads profit, not profits, and has no cd ratio, halving or
    /// type 4 buff.
    /// </summary>
    public static BigInt GetEarn(BuildConfig tmpbuild)
    {
        BigInt earns = new BigInt(ConfigManager.BuildCostConfig[tmpbuild.BuildId].profit)
            * tmpbuild.Lv * tmpbuild.UnlockingPrice * tmpbuild.GoldMod / 10;
        LandConfig curLand = ConfigManager.GetCurUseLand().land;
        BigInt Angelcoin = new BigInt(curLand.AngelcoinNub);
        earns *= CurUseConfig.LandList[CurUseConfig.CurLandIndex].land.UnlockingPrice;
        earns *= new BigInt(tmpbuild.Profit);
        earns = (100 + Angelcoin * curLand.Angelmod / 100) * earns / 100;
        for (int i = 0; i < curLand.Buflist.Count; i++)
        {
            if (curLand.Buflist[i].type == 3)
            {
                earns *= curLand.Buflist[i].BufUpClinet;
            }
        }
        return earns;
    }
}
