using System.Collections.Generic;

/// <summary>
/// A crafting recipe of three ingredient ids that yields ResID (the alchemy furnace and the forge);
/// the four-ingredient twin is Fomulafabao.
/// </summary>
public class Formula
{
    public int ResID
    {
        get;
        private set;
    }

    List<int> needIdList = new List<int>();
    public List<int> NeedIdList
    {
        get
        {
            return needIdList;
        }
    }
    public Formula(int item1ID,
        int item2ID,
        int item3ID,
        int resID)
    {
        ResID = resID;
        needIdList.Add(item1ID);
        needIdList.Add(item2ID);
        needIdList.Add(item3ID);
    }

    /// <summary>
    /// 从给定的道具ID的List中去执行需求道具的匹配
    /// 如果匹配成功则返回TRUE，否则返回FALSE
    /// </summary>
    public bool Match(List<int> idList)
    {
        // Each needed id takes one entry from a copy, so an id named twice needs two; extra ids
        // are ignored.
        List<int> copyList = new List<int>(idList);
        foreach (var id in needIdList)
        {
            bool isSuccess = copyList.Remove(id);
            if (!isSuccess)
            {
                return false;
            }
        }
        return true;
    }
}
