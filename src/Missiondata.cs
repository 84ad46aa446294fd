/*
 * Holds quest progress as string keys mapped to integers in a dictionary reached through a static
 * Instance. Awake registers the instance and seeds every key with 0. changemissionidlebykill sets
 * a flag to 1 when given one of its listed names, and judgemission reads a flag back as a bool.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Newtonsoft.Json;

public class MissionData : MonoBehaviour
{
    public static MissionData _instance;
    public static MissionData Instance
    {
        get { return _instance; }
    }
    /// <summary>
    /// Keys exist only after MissionSave has run. The flag keys take 0 or 1, and worktime and
    /// advantruetime also start at 0.
    /// </summary>
    public Dictionary<string, int> missiondic=new Dictionary<string, int>();
    public int isfirst = 1;

    /// <summary>
    /// Uses Dictionary.Add, which throws ArgumentException for a key already present. It may
    /// therefore run only once on a given dictionary, as it does from Awake.
    /// </summary>
    public void MissionSave()
    {
        #region 原有的键
        missiondic.Add("isgivemoney", 0);
        missiondic.Add("iskillnigui", 0);
        missiondic.Add("isgetfromshiti", 0);
        missiondic.Add("iskilldog", 0);
        missiondic.Add("iskillguanjia", 0);
        missiondic.Add("iskilllimao", 0);
        missiondic.Add("isdefeatgra", 0);
        missiondic.Add("isgivehamer", 0);
        missiondic.Add("iskillperi", 0);
        missiondic.Add("isfinddocter", 0);
        missiondic.Add("iscanpass", 0);
        missiondic.Add("iscanpassmiaoyu", 0);
        missiondic.Add("isgetgengxin1", 0);
        missiondic.Add("isgetfromtangyuan", 0);
        missiondic.Add("isdefeatshouwei", 0);
        missiondic.Add("isgetxianyandan", 0);
        missiondic.Add("istuikaijushi", 0);
        missiondic.Add("isgetxiaogenxin", 0);
        missiondic.Add("istiandaochengfa", 0);
        missiondic.Add("isdefeattengshei", 0);
        missiondic.Add("isgiveyaoteng", 0);
        missiondic.Add("isgetgenxin2", 0);
        missiondic.Add("isgetgenxin3", 0);
        missiondic.Add("isfindyunwai", 0);
        missiondic.Add("isfindfeiqi", 0);
        missiondic.Add("isfinddahuang", 0);
        missiondic.Add("isfindqinghe", 0);
        missiondic.Add("isfindshili", 0);
        missiondic.Add("isfingxuanya", 0);
        #endregion
        #region 新增的键  
        missiondic.Add("worktime", 0);
        missiondic.Add("advantruetime", 0);
        #endregion
        
    }
    private void Awake()
    {
        _instance = this;
        MissionSave();
    }

    /// <summary>
    /// Writes through the static Instance rather than this object. Two names set Dataforcangjian
    /// booleans instead of a dictionary flag. Unmatched names change nothing, and a repeated call
    /// just sets 1 again.
    /// </summary>
    public void changemissionidlebykill(string missionname)
    {
        switch (missionname)
        {
            case "大黑狗":
                    Instance.missiondic["iskilldog"] = 1;
               
                break;
            case "泥鬼":
                    Instance.missiondic["iskillnigui"] = 1;
                
                break;
            case "守矿老人":
                    Instance.missiondic["isdefeatgra"] = 1;
               
                break;
            case "牛家管家":
                    Instance.missiondic["iskillguanjia"] = 1;
                
                break;
            case "雪狸猫":
                    Instance.missiondic["iskilllimao"] = 1;
               
                break;
            case "林中小妖":
                    Instance.missiondic["iskillperi"] = 1;
                
                break;
            case "铁傀儡":
                    Instance.missiondic["isdefeatshouwei"] = 1;
                
                break;
            case "守阵人":
                Dataforcangjian.Instance.iscanmovemen = true;

                break;
            case "无名剑神":
                Dataforcangjian.Instance.iscanmovetai = true;

                break;
            case "螣蛇":
                    Instance.missiondic["isdefeattengshei"] = 1;
                
                break;
            case "守庙僧人":
                    Instance.missiondic["iscanpassmiaoyu"] = 1;
               
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The indexer throws KeyNotFoundException for an unknown key rather than returning false. Any
    /// stored value other than 1 counts as false.
    /// </summary>
    public bool judgemission(string missionname)
    {
        if (missiondic[missionname]==1)
        {
            return true;
        }
        return false;
    }
}
