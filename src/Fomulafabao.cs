/*
 * Holds one crafting recipe: four required item IDs and a result ID. The four IDs are also
 * gathered into a list that Match checks against a candidate set of items.
 */
using System.Collections.Generic;

public class Fomulafabao
{
    public int Item1ID
    {
        get;
        private set;
    }

    public int Item2ID
    {
        get;
        private set;
    }

    public int Item3ID
    {
        get;
        private set;
    }

    public int Item4ID
    {
        get;
        private set;
    }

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
    public  Fomulafabao(int item1ID,
        int item2ID,
        int item3ID,
        int item4ID,
        int resID)
    {
        Item1ID = item1ID;
        Item2ID = item2ID;
        Item3ID = item3ID;
        Item4ID = item4ID;
        ResID = resID;
        needIdList.Add(Item1ID);
        needIdList.Add(Item2ID);
        needIdList.Add(Item3ID);
        needIdList.Add(Item4ID);
    }

    /// <summary>
    /// 从给定的道具ID的List中去执行需求道具的匹配
    /// 如果匹配成功则返回TRUE，否则返回FALSE
    /// </summary>
    /// <param name="idList"></param>
    /// <returns></returns>
    public bool Match(List<int> idList)
    {
        // Working on a copy leaves the caller's list untouched while each matched ID is removed,
        // so duplicates count. Needing {1,1,2,3} fails against {1,2,3,4} at the second 1, while
        // extra items are allowed.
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
