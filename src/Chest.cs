/*
 * Keeps one chest's contents and saves them to disk. Two lookups scan chestslotlist for a stack
 * with room or for an empty slot. SaveInventory and LoadInventory walk the inherited slotList in
 * order and map it to ChestData.Json under persistentDataPath, one record per slot. Because of
 * that, the saved text and slotList share indexes, and loading puts record i back into
 * slotList[i]. Other code reaches the component through Instance, which finds the scene object
 * named ChestPanel on first use and caches it.
 */
using Newtonsoft.Json;
using System.IO;
using System.Text;
using UnityEngine;

public class Chest : Inventory
{
    /// <summary>
    /// Cache behind Instance. Unity's null check also treats a destroyed component as null, so
    /// after the chest object is destroyed the next read of Instance looks it up again.
    /// </summary>
    private static Chest _instance;

    /// <summary>
    /// Only the two Find methods read these slots. Nothing in this class assigns the array, so it
    /// has to be set from outside before either lookup runs.
    /// </summary>
    public Slot[] chestslotlist;

    public static Chest Instance
    {
        get
        {
            if (_instance == null)
            {
                // GameObject.Find returns null when no active object named ChestPanel exists, and
                // the GetComponent call then throws.
                _instance = GameObject.Find("ChestPanel").GetComponent<Chest>();
            }
            return _instance;
        }
    }

    public override void Start()
    {
        base.Start();
    }

    //用来帮助存储物品
    public Slot FindSameIdSlotinchest(Item item)
    {
        // Walks chestslotlist in array order and returns the first slot that holds an item with
        // the same ID and type and still has room, or null when there is none.
        foreach (Slot slot in chestslotlist)
        {
            // Searches chestslotlist, while save and load use slotList.
            // Items, materials and seeds are numbered apart, so the type is compared too.
            if (slot.transform.childCount >= 1 && slot.GetItemId() == item.ID && slot.GetItemType() == item.Type && !slot.IsFilled())
            {
                return slot;
            }
        }
        return null;
    }

    //用来找空槽
    public Slot FindEmptySlotinchest()
    {
        // Returns the first slot in chestslotlist with no child item object, or null when every
        // slot is occupied.
        foreach (Slot slot in chestslotlist)
        {
            if (slot.transform.childCount == 0)
            {
                return slot;
            }
        }
        return null;
    }

    public void firstitems()
    {
    }

    /// <summary>
    /// Writes one "type*amount*json-" record per slot, or "x-" when empty, so slot positions
    /// survive a reload.
    /// </summary>
    public void SaveInventory()
    {
        // Example: a slotList holding 2 consumables followed by an empty slot produces
        // "1*2*{...}-x-", where {...} is the item's JSON.
        StringBuilder invStr = new StringBuilder();
        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount > 0)
            {
                ItemUI itemUI = slot.transform.GetChild(0).GetComponent<ItemUI>();
                string serializedItem = JsonConvert.SerializeObject(itemUI.Item);

                // The number written here is what LoadInventory's switch turns back into a
                // concrete class, so codes 1 to 9 must pair with the same classes on both sides.
                switch (itemUI.Item.Type)
                {
                    case Item.ItemType.Consumable:
                        invStr.Append("1*" + itemUI.Amount + "*" + serializedItem + "-");
                        break;

                    case Item.ItemType.Equipment:
                        invStr.Append("2*" + itemUI.Amount + "*" + serializedItem + "-");
                        break;

                    case Item.ItemType.Material:
                        invStr.Append("3*" + itemUI.Amount + "*" + serializedItem + "-");
                        break;

                    case Item.ItemType.LinggenEquipment:
                        invStr.Append("4*" + itemUI.Amount + "*" + serializedItem + "-");
                        break;

                    case Item.ItemType.SkillEquipment:
                        invStr.Append("5*" + itemUI.Amount + "*" + serializedItem + "-");
                        break;

                    case Item.ItemType.Seed:
                        invStr.Append("6*" + itemUI.Amount + "*" + serializedItem + "-");
                        break;

                    case Item.ItemType.Book:
                        invStr.Append("7*" + itemUI.Amount + "*" + serializedItem + "-");
                        break;

                    case Item.ItemType.Pet:
                        invStr.Append("8*" + itemUI.Amount + "*" + serializedItem + "-");
                        break;

                    case Item.ItemType.Fabao:
                        invStr.Append("9*" + itemUI.Amount + "*" + serializedItem + "-");
                        break;
                }
            }
            else
            {
                invStr.Append("x-");
            }
        }

        string filePath = string.Empty;
        filePath = Application.persistentDataPath + "/ChestData.Json";

        //写文件
        FileInfo fileInfo = new FileInfo(filePath);
        // CreateText replaces any existing file, so each save fully overwrites the previous chest
        // state.
        StreamWriter sw = fileInfo.CreateText();
        sw.WriteLine(invStr);
        sw.Close();
        sw.Dispose();
    }

    public void LoadInventory()
    {
        string path = string.Empty;
        string rdStr = string.Empty;
        path = "file:///" + Application.persistentDataPath + "/ChestData.Json";

        WWW wwws = new WWW(path);
        while (!wwws.isDone) { } //阻塞式等待

        rdStr = wwws.text;

        string[] invStr = Item.SplitRecords(rdStr);

        // Index i addresses both the records and slotList, so the chest must have the same slot
        // order as when it was saved. The bound Length - 1 leaves the last element of the split
        // unread.
        for (int i = 0; i < invStr.Length - 1; i++)
        {
            // A limit of 3 keeps any '*' inside the item JSON together in str[2]. An empty-slot
            // record "x" gives a one-element array, which is why str is only indexed after the "x"
            // check.
            string[] str = invStr[i].Split('*', 3);
            if (invStr[i] != "x")
            {
                int type = int.Parse(str[0]);
                int amount = int.Parse(str[1]);
                string itemJson = str[2];

                // This stays a plain Item only when the type code matches none of the cases below.
                Item tempItem = new Item();

                switch (type)
                {
                    case 1:
                        tempItem = JsonConvert.DeserializeObject<Consumable>(itemJson);
                        break;

                    //装备类
                    case 2:
                        tempItem = JsonConvert.DeserializeObject<Equipment>(itemJson);
                        break;

                    //材料类
                    case 3:
                        tempItem = JsonConvert.DeserializeObject<Material>(itemJson);
                        break;

                    //灵根
                    case 4:
                        tempItem = JsonConvert.DeserializeObject<linggen>(itemJson);
                        break;

                    //技能
                    case 5:
                        tempItem = JsonConvert.DeserializeObject<Skill>(itemJson);
                        break;

                    //种子
                    case 6:
                        tempItem = JsonConvert.DeserializeObject<Seed>(itemJson);
                        break;

                    //书籍
                    case 7:
                        tempItem = JsonConvert.DeserializeObject<Book>(itemJson);
                        break;

                    //灵宠
                    case 8:
                        tempItem = JsonConvert.DeserializeObject<Pet>(itemJson);
                        break;

                    //法宝
                    case 9:
                        tempItem = JsonConvert.DeserializeObject<Fabao>(itemJson);
                        break;
                }

                // StoreItem is called once per unit. For example, the record "6*3*{...}" stores
                // the same Seed object three times into slotList[i].
                for (int j = 0; j < amount; j++)
                {
                    slotList[i].StoreItem(tempItem);
                }
            }
        }
    }
}
