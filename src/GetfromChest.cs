/*
 * Gives the player one of two chest rewards: the items rolled once at Start, or a randomised coin
 * amount. getitem and getmoney share the haveopen flag, so whichever is called first uses up the
 * chest and the other then only reports that it was already opened.
 */
using UnityEngine;

public class GetfromChest : MonoBehaviour
{
    public static GetfromChest _instance;
    public static GetfromChest Instance {
        get
        {
            return _instance;
        }
    }
    private void Awake()
    {
        _instance = this;
    }
    public int[] itemarry;
    public int money;
    /// <summary>
    /// Only ever set to true here, so each chest instance pays out once.
    /// </summary>
    private bool haveopen = false;
    /// <summary>
    /// Holds at most 5 rolled ids, with -1 marking an empty slot; hits past the fifth are dropped.
    /// </summary>
    private int[] getitemarry=new int[] {-1,-1,-1,-1,-1};
    private void Start()
    {
        setitem();
    }
    //产生概率
    public void setitem()
    {
        int m = 0;
        for(int i = 0; i < itemarry.Length; i++)
        {
            // Integer Random.Range excludes its maximum, so a is 1 to 5 and each entry lands with
            // a one-in-five chance; with 10 entries about 2 are expected.
            int a=UnityEngine.Random.Range(1, 6);
            if (a == 1 && m < getitemarry.Length)
            {
                getitemarry[m] = itemarry[i];
                m++;
            }
        }
    }
    //拿到物品
    public void getitem()
    {
        if (haveopen==false)
        {
            int n = 0;
            foreach(var item in getitemarry)
            {
                if (item != -1)
                {
                    Item goalitem = InventoryManager.Instance.GetItemById(item);
                    clickmanager.Instance.talkfunction("你得到了"+goalitem.Name+"。", "green");
                    Knapsack.Instance.StoreItem(goalitem);
                }
                else
                {
                    n++;
                }
            }
            // n counts slots still at -1, so a count of 5 means no item was rolled.
            if (n == 5)
            {
                clickmanager.Instance.talkfunction("这个箱子空空如也，啥也没有。", "green");
            }
            haveopen = true;
        }
        else if (haveopen == true)
        {
            clickmanager.Instance.talkfunction("这里已经打开过了。", "red");
        }
    }
    //拿到灵石
    public void getmoney()
    {
        if (haveopen == false)
        {
            // a is 87 to 142 and integer division truncates: money 100 with a 120 gives 120, then
            // b adds 1 to 8, for example 123, and that result replaces the money field.
            int a = UnityEngine.Random.Range(87, 143);
            money = money * a / 100;
            int b = UnityEngine.Random.Range(1, 9);
            money += b;
            Player.Instance.CoinAmount += money;
            clickmanager.Instance.talkfunction("你得到了" + money + "的碎灵石。", "yellow");
            haveopen = true;
        }
        else if (haveopen == true)
        {
            clickmanager.Instance.talkfunction("这里已经打开过了。", "red");
        }
    }
}
