/*
 * Runs the equipment panel for spiritual roots: placing and removing linggen items, checking the
 * dantian slot before a realm breakthrough, and saving and loading the panel's slots. PutOn sends
 * Za-type roots to the slots in zalinggenArray and other roots to the first matching slot in
 * slotList. Any item it displaces goes back to Knapsack. returndantian combines a fullness test on
 * the dantian item with juggdeisrightdantian's realm-specific name check. SaveInventory writes one
 * record per slotList entry in order, and LoadInventory restores records by that same index, so
 * slot order must match between the two.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
public class linggenpanel:Inventory
{
    /// <summary>
    /// When both slots are full, the item in index 1 is the one swapped out; index 0 is never
    /// replaced by PutOn.
    /// </summary>
    public LingenSlot[] zalinggenArray;//存放杂灵根装备格子，只能存放两个，一个1，另一个2
    public Slot slotfordantian;//存放丹田格子
    private static linggenpanel _instance;//这里做静态方法，为了写其他代码的时候方便访问
    public static linggenpanel Instance
    {
        get
        {
            
            if (_instance == null)
            {
                // The lookup runs only while the cache is null. If no object named LingenPanel
                // exists, GetComponent is called on null and throws.
                _instance = GameObject.Find("LingenPanel").GetComponent<linggenpanel>();
            }
            return _instance;
        }
    }
    Player player;
    Text propertyText;
    public override void Start()
    {
        // Inventory's Start must run first, since the methods below read slotList.
        base.Start();
        propertyText = GameObject.Find("updatestate").GetComponent<Text>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        
        
    }
  
    /// <summary>
    /// The item is cast to linggen, so any other item type throws here.
    /// </summary>
    public void PutOn(Item item)
    {
        
        Item item2=null;//用item2来表示背包里要替换的装备

        
        if (((linggen)item).Leixing == linggen.linggenleixing.Za)
        {
            int countforlingen = 0;
            for(int i=0;i<zalinggenArray.Length;i++)
            {
                
                //当杂灵根格子都已占满时才会执行替换
                if (zalinggenArray[i].transform.childCount > 0)
                {
                    countforlingen++;
                    
                }
                else
                {
                    // Slots fill in index order and the loop stops after the first empty one, so
                    // index 0 is filled before index 1.
                    zalinggenArray[i].StoreItem(item);
                    break;
                }
                // With two slots, the count reaches 2 only at i = 1 when both are occupied. Slot
                // 1's display then switches to the new item at amount 1, and its old item is kept
                // for the knapsack.
                if (countforlingen == 2)
                {
                    ItemUI tempitemUI = zalinggenArray[i].transform.GetChild(0).GetComponent<ItemUI>();
                    item2 = tempitemUI.Item;
                    tempitemUI.SetItem(item, 1);
                }
                
            }
        
        }
        else
        {
            for (int i = 0; i < this.slotList.Count; i++)
            {
                // Each entry of slotList is cast to LingenSlot, so the panel must hold only that
                // slot type.
                LingenSlot slot = (LingenSlot)slotList[i];
                if (slot.IsRightItem(item))
                {
                    if (slot.transform.childCount > 0)
                    {
                        ItemUI itemUI1 = slot.transform.GetChild(0).GetComponent<ItemUI>();
                        item2 = itemUI1.Item;
                        itemUI1.SetItem(item, 1);
                    }
                    else
                    {
                        slot.StoreItem(item);
                    }
                    
                    // Only the first slot that accepts the item is used. If none accepts it, PutOn
                    // does nothing with it.
                    break;
                }
            }
        }
        if (item2 != null)
        {
            // Runs after placement, so the displaced root goes back to Knapsack only once the new
            // one is shown.
            Knapsack.Instance.StoreItem(item2);
        }
       
        
    }
    public void PutOff(Item item)
    {
        // Only adds the item to Knapsack; this panel's slots are not touched here.
        Knapsack.Instance.StoreItem(item);
    }
    public int returnlinggennunber()
    {
        int linggennumber=0;
        for (int i = 0; i < this.slotList.Count; i++)
        {
            // Any child counts, whatever item it holds.
            if (slotList[i].transform.childCount > 0)
            {
                linggennumber++;
            }
        }
        return linggennumber;
    }
    public bool juggdeisrightdantian()
    {
        // An empty slot, or a realm other than the four listed, returns false without a message.
        // Each listed realm needs one item name in the dantian, and any other name posts the
        // mismatch warning.
        if (slotfordantian.transform.childCount > 0)
        {
            ItemUI itemUI = slotfordantian.transform.GetChild(0).GetComponent<ItemUI>();
            if (Player.Instance.myjingjie == Player.Jingjie.Fanren)
            {
                if (itemUI.Item.Name == "一口浊气")
                {
                    return true;
                }
                else
                {
                    clickmanager.Instance.talkfunction("丹田不匹配！", "red");
                    return false;
                }

            }
            else if (Player.Instance.myjingjie == Player.Jingjie.Lianti)
            {
                if (itemUI.Item.Name == "混沌灵气")
                {
                    return true;
                }
                else
                {
                    clickmanager.Instance.talkfunction("丹田不匹配！", "red");
                    return false;
                }

            }
            else if (Player.Instance.myjingjie == Player.Jingjie.Lianqi)
            {
                if (itemUI.Item.Name == "一团仙气")
                {
                    return true;
                }
                else
                {
                    clickmanager.Instance.talkfunction("丹田不匹配！", "red");
                    return false;
                }

            }
            else if (Player.Instance.myjingjie == Player.Jingjie.Zhuji)
            {
                if (itemUI.Item.Name == "金丹胚胎")
                {
                    return true;
                }
                else
                {
                    clickmanager.Instance.talkfunction("丹田不匹配！", "red");
                    return false;
                }

            }
            else
            {
                return false; 
            }
        }
        else
        {
            return false;
        }
    }
    public bool returndantian()
    {
        if (slotfordantian.transform.childCount > 0)
        {
            ItemUI itemUI = slotfordantian.transform.GetChild(0).GetComponent<ItemUI>();
            // The fullness test requires CurrentExp to equal the Qi clamp value and to be nonzero.
            // Because of &&, the name check runs only when the dantian is full. A full dantian
            // with the wrong name therefore posts both the mismatch warning and the not-full
            // message below. The dantian item is cast to linggen, so any other type throws.
            if (((linggen)itemUI.Item).CurrentExp == ((linggen)itemUI.Item).NextnianExp && ((linggen)itemUI.Item).CurrentExp!=0 && juggdeisrightdantian())
            {
                return true;
            }
            else
            {
                clickmanager.Instance.talkfunction("你丹田内的灵气尚未充盈，无法进行冲击境界。", "red");
                return false;
            }
        }
        else
        {
            clickmanager.Instance.talkfunction( "不知何故你的丹田空空如也，无法修行。","red");
            return false;
        }
    }
    /// <summary>
    /// 保存灵根栏位的道具数据
    /// </summary>
    public void SaveInventory()
    {
        // Each slot writes typeCode*amount*json followed by '-', and an empty slot writes "x-".
        // Example: two empty slots then one root give "x-x-4*1*{...}-". An item type not listed
        // writes nothing, which would shift every later record one slot earlier on load.
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < this.slotList.Count; i++)
        {
            if (slotList[i].transform.childCount > 0)
            {
                ItemUI itemUI = slotList[i].transform.GetChild(0).GetComponent<ItemUI>();
                string jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(itemUI.Item);
                switch (itemUI.Item.Type)
                {
                    case Item.ItemType.Consumable:
                        sb.Append(1 + "*" + itemUI.Amount + "*" + jsonString + "-");
                        break;
                    case Item.ItemType.Equipment:
                        sb.Append(2 + "*" + itemUI.Amount + "*" + jsonString + "-");
                        break;
                    case Item.ItemType.Material:
                        sb.Append(3 + "*" + itemUI.Amount + "*" + jsonString + "-");
                        break;
                    case Item.ItemType.LinggenEquipment:
                        sb.Append(4 + "*" + itemUI.Amount + "*" + jsonString + "-");
                        break;
                    case Item.ItemType.SkillEquipment:
                        sb.Append(5 + "*" + itemUI.Amount + "*" + jsonString + "-");
                        break;
                    case Item.ItemType.Seed:
                        sb.Append(6 + "*" + itemUI.Amount + "*" + jsonString + "-");
                        break;
                    case Item.ItemType.Book:
                        sb.Append(7 + "*" + itemUI.Amount + "*" + jsonString + "-");
                        break;
                    case Item.ItemType.Pet:
                        sb.Append(8 + "*" + itemUI.Amount + "*" + jsonString + "-");
                        break;
                    case Item.ItemType.Fabao:
                        sb.Append(9 + "*" + itemUI.Amount + "*" + jsonString + "-");
                        break;
                }
            }
            else
            {
                sb.Append("x-");
            }
        }
        string path = string.Empty;
        
            path = Application.persistentDataPath + "/LinggenData.Json";
        
        System.IO.FileInfo fileInfo = new System.IO.FileInfo(path);
        // CreateText creates the file or overwrites an existing one, and WriteLine adds a line
        // break after the last '-'.
        System.IO.StreamWriter streamWriter = fileInfo.CreateText();
        streamWriter.WriteLine(sb);
        streamWriter.Close();
        streamWriter.Dispose();
    }
    /// <summary>
    /// 载入灵根背包中的道具数据
    /// </summary>
    public void LoadInventory()
    {
        string path = string.Empty;
        string str = string.Empty;
        // The file is read through a file URL, and the empty loop blocks the calling thread until
        // the read completes.
        path = "file:///" + Application.persistentDataPath + "/LinggenData.Json";
        
        WWW www = new WWW(path);
        while (!www.isDone) { }
        str = www.text;
        string[] allItemString = Item.SplitRecords(str);//x-x-x-4*1*String
        // The final element is skipped, since the piece after the last '-' terminator holds no
        // record.
        for (int i = 0; i < allItemString.Length - 1; i++)
        {
            if (allItemString[i] != "x")
            {
                // The limit of 3 keeps any '*' inside the JSON within the third piece.
                string[] itemInfo = allItemString[i].Split('*', 3);
                int itemType = int.Parse(itemInfo[0]);
                int itemAmount = int.Parse(itemInfo[1]);
                string jsonString = itemInfo[2];
                // The codes match those written by SaveInventory; an unknown code leaves this
                // plain Item in place.
                Item item = new Item();
                switch (itemType)
                {
                    case 1:
                        item = Newtonsoft.Json.JsonConvert.DeserializeObject<Consumable>(jsonString);
                        break;
                    case 2:
                        item = Newtonsoft.Json.JsonConvert.DeserializeObject<Equipment>(jsonString);
                        break;
                    case 3:
                        item = Newtonsoft.Json.JsonConvert.DeserializeObject<Material>(jsonString);
                        break;
                    case 4:
                        item = Newtonsoft.Json.JsonConvert.DeserializeObject<linggen>(jsonString);
                        break;
                    case 5:
                        item = Newtonsoft.Json.JsonConvert.DeserializeObject<Skill>(jsonString);
                        break;
                    case 6:
                        item = Newtonsoft.Json.JsonConvert.DeserializeObject<Seed>(jsonString);
                        break;
                    case 7:
                        item = Newtonsoft.Json.JsonConvert.DeserializeObject<Book>(jsonString);
                        break;
                    case 8:
                        item = Newtonsoft.Json.JsonConvert.DeserializeObject<Pet>(jsonString);
                        break;
                    case 9:
                        item = Newtonsoft.Json.JsonConvert.DeserializeObject<Fabao>(jsonString);
                        break;

                }
                // The same item instance is stored amount times into the slot with the record's
                // index, so the file must not list more records than slotList holds.
                for (int j = 0; j < itemAmount; j++)
                {
                    slotList[i].StoreItem(item);
                }
            }
        }
    }
}
