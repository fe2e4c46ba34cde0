/*
 * Keeps a second RuleTimeItem list behind a singleton; Awake makes the scene component the
 * instance, and Self creates one with new if it is read before any Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using MyJson;

public class GameIeAuto : MonoBehaviour
{
    #region 数据定义
    /// <summary>
    /// 【单例】管理对象
    /// </summary>
    private static GameIeAuto self = null;
 

    [HideInInspector]
    public static GameIeAuto Self
    {
        get
        {
            if (GameIeAuto.self == null)
            {
                GameIeAuto.self = new GameIeAuto();
            }
            return GameIeAuto.self;
        }
    }
    #endregion

    #region 构造方法
    private GameIeAuto()
    {
    }
    #endregion
    public List<RuleTimeItem> CurRuleList = new List<RuleTimeItem>();
    #region 其他方法
    public void Awake()
    {
        self = this;
    }
    #endregion
}
