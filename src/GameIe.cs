/*
 * Runs a 0.1-second game clock in a coroutine started from Awake. Each tick adds play time, shows
 * an interstitial ad every 100 seconds, triggers a role-panel animation every 120 seconds once the
 * current land has more than two buildings, and advances the current land's buff timers and the
 * per-building cycles in CurRuleList, each by 10 per tick. Progress and remaining time go out
 * through GameManager's UpdateBuffer and UpdateBuildEarnType delegates, and finished entries are
 * removed. AddRule adds at most one cycle per building, and UpdateBuildCd, subscribed to
 * GameManager.UpdateCdUse in Start, replaces a listed building's TotalTime from config.
 * RuleTimeItem holds one cycle and converts to and from MyJson nodes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MyJson;

public class GameIe : MonoBehaviour
{
    #region 数据定义
    /// <summary>
    /// 【单例】管理对象
    /// </summary>
    private static GameIe self = null;
 
    private int time;

    /// <summary>
    /// Seconds since Awake in steps of 0.1; repeated float addition drifts, so tests round it
    /// first.
    /// </summary>
    public float costAlltime;

    public float costbadmvtime;
    /// <summary>
    /// Reset to 0 each time the 120-second animation fires.
    /// </summary>
    private int flychoosecount = 0;




    [HideInInspector]
    public static GameIe Self
    {
        get
        {
            return GameIe.self;
        }
    }
    #endregion

    #region 构造方法
    private GameIe()
    {
    }
    #endregion
    public List<RuleTimeItem> CurRuleList = new List<RuleTimeItem>();
    #region 其他方法
    public void Awake()
    {
        self = this;
        StartCoroutine(TimeOut());
    }

    public void Start()
    {
        GameManager.Self.UpdateCdUse += UpdateBuildCd;
    }

    /// <summary>
    /// Only the first matching entry is changed, and HaveRunTime is kept, so progress continues
    /// against the new total.
    /// </summary>
    private void UpdateBuildCd(int BuildId)
    {
        for(int i=0;i<CurRuleList.Count;i++)
        {
            if (CurRuleList[i].BuildId == BuildId)
            {
                CurRuleList[i].TotalTime = ConfigManager.GetCurUseBuildConfig(BuildId).Cd;
                break;
            }
        }
    }
     
    /// <summary>
    /// 【协同程序】Timer
    /// </summary>
    private IEnumerator TimeOut()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            costAlltime = costAlltime + 0.1f;
            costbadmvtime += 0.1f;
            // Rounding to one decimal absorbs the drift, so 100.0, 200.0 and so on match; the
            // first tick is 0.1, so time 0 never fires.
            if (System.Math.Round(costAlltime, 1) % 100 == 0)
            {
                AdMgr.Instance.ShowInterAd(17);
            }
            if (costAlltime > 59 && ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list.Count > 2)
            {
                // After the first minute, with more than two buildings on the current land, this
                // fires on the one tick (counted in tenths, rounded as above) that reaches a
                // multiple of 120 seconds.
                int count = (int)System.Math.Round(costAlltime * 10) % 1200;
                if (count == 0)
                {
                    flychoosecount = 0;
                    UiRolePanel.Self.SetRanAni();
                }
            }
            LandConfig curland = ConfigManager.GetCurUseLand().land;
            // Walked backwards so RemoveAt(i) does not skip the following buff.
            for (int i = curland.Buflist.Count - 1;i>=0;i--)
            {
                curland.Buflist[i].HaveRunTime= curland.Buflist[i].HaveRunTime+10;
                 float progress = (float)curland.Buflist[i].HaveRunTime / curland.Buflist[i].TotalTime;
                // For a buff with TotalTime 300, after 30 ticks HaveRunTime is 300, progress 1.0
                // and havecd 0, and it is removed in the same tick.
                int havecd = curland.Buflist[i].TotalTime - curland.Buflist[i].HaveRunTime;
                GameManager.Self.UpdateBuffer(curland.Buflist[i].BufIndex, progress, havecd); 
                if (curland.Buflist[i].HaveRunTime >= curland.Buflist[i].TotalTime)
                {
                    // Buff index 99 clears the CashIndex preference when it ends; index 100 sets
                    // hasselldimland, refreshes the active-rule panel if shown and starts the
                    // new-land animation.
                    if (curland.Buflist[i].BufIndex == 99)
                    {
                        PlayerPrefs.SetInt("CashIndex", 0);
                    }
                    if (curland.Buflist[i].BufIndex == 100)
                    {
                        PlayerPrefs.SetInt("hasselldimland", 1);
                        if (UiActiveRule.Self.Father.activeSelf == true)
                        {
                            UiActiveRule.Self.SetShow();
                        }
                        StartCoroutine(UiRolePanel.Self.PlayNewLandRootAni());
                    }
                    ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist.RemoveAt(i);
                    // Earnings are recomputed without the ended buff.
                    GameManager.Self.UpdateAllBuildEarn();
                }
            } 
            for (int i = 0; i < CurRuleList.Count; i++)
            {
                // Cycles started on another land keep their HaveRunTime until that land becomes
                // current again.
                if(CurRuleList[i].LandId!= ConfigManager.CurUseConfig.CurLandIndex)
                {
                    continue;
                }
                int totaltime = CurRuleList[i].TotalTime;
                // Each type-4 buff divides the length by its BufQuickCLinet with integer division,
                // floored at 30: 300 with factors 2 and 3 gives 150 then 50, while 600 with factor
                // 25 gives 24, raised to 30. A length already at or under 30 becomes exactly 30
                // only when such a buff exists.
                for(int j=0;j< curland.Buflist.Count; j++)
                {
                     if(curland.Buflist[j].type== 4)
                    {
                        if (totaltime <= 30)
                        {
                            totaltime = 30;
                            break;
                        }
                        else
                        {
                            totaltime = totaltime / curland.Buflist[j].BufQuickCLinet;
                            if (totaltime <= 30)
                            {
                                totaltime = 30;
                                break;
                            }
                        }
                    }
                }
                CurRuleList[i].HaveRunTime += 10;
                float progress = (float)CurRuleList[i].HaveRunTime / totaltime;
                // A cycle at the 30 floor is reported as issofast to the earnings callback.
                bool issofast = totaltime <= 30;
                int buildid= CurRuleList[i].BuildId;
                int havecd = totaltime - CurRuleList[i].HaveRunTime;
                // The entry is removed before the callback, with i-- so the next entry is not
                // skipped; the callback still gets the final progress of at least 1 and a havecd
                // of 0 or less.
                if (CurRuleList[i].HaveRunTime >= totaltime)
                {
                    CurRuleList.RemoveAt(i);
                    i--;
                }
                GameManager.Self.UpdateBuildEarnType(buildid, progress, issofast, havecd);
            }

                time += 1;
        }
    }

    /// <summary>
    /// A building already listed is not added again and its running entry is left untouched; a new
    /// entry records the current land, so it only advances while that land is current.
    /// </summary>
    public void AddRule(int TotalTime, int HaveRunTime,int buildid)
    {
        bool ishaverule = false;
        for (int i = 0; i < CurRuleList.Count; i++)
        {
            if(CurRuleList[i].BuildId == buildid)
            {
                ishaverule = true;
            }
        }
        if(!ishaverule)
        { 
            CurRuleList.Add(new RuleTimeItem(TotalTime, HaveRunTime, buildid,ConfigManager.CurUseConfig.CurLandIndex));
        }
    }
    #endregion
}
/// <summary>
/// One timed cycle of a building on a land; timer is not written by Serialized or read by
/// Unserialized.
/// </summary>
public class RuleTimeItem : VoBase
{
    public int BuildId;
    public float timer;
    public int TotalTime;
    public int LandId;
    public int HaveRunTime;
   
    public RuleTimeItem(int totaltime,int haveruntime, int buildid,int landId)
    {
        TotalTime = totaltime;
        HaveRunTime = haveruntime;
        BuildId = buildid;
        LandId = landId;
    }
    public RuleTimeItem()
    {
    }

    public override IJsonNode Serialized()
    {
        return new JsonNode_Object
        {
            ["BuildId"] = new JsonNode_ValueNumber(BuildId),
            ["TotalTime"] = new JsonNode_ValueNumber(TotalTime),
            ["HaveRunTime"] = new JsonNode_ValueNumber(HaveRunTime),
            ["LandId"] = new JsonNode_ValueNumber(LandId),
        };
    }
    /// <summary>
    /// Keys that are absent or null keep the field's current value, so a partial object only
    /// overwrites what it contains.
    /// </summary>
    public override void Unserialized(IJsonNode json)
    {
        var data = json as JsonNode_Object;
        if (data.ContainsKey("BuildId") && !data["BuildId"].IsNull())
        {
            BuildId = (int)(data["BuildId"] as JsonNode_ValueNumber);
        }
        if (data.ContainsKey("TotalTime") && !data["TotalTime"].IsNull())
        {
            TotalTime = (int)(data["TotalTime"] as JsonNode_ValueNumber);
        }

        if (data.ContainsKey("HaveRunTime") && !data["HaveRunTime"].IsNull())
        {
            HaveRunTime = (int)(data["HaveRunTime"] as JsonNode_ValueNumber);
        }
        if (data.ContainsKey("LandId") && !data["LandId"].IsNull())
        {
            LandId = (int)(data["LandId"] as JsonNode_ValueNumber);
        }
    }
}
