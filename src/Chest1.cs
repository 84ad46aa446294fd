/*
 * Runs a second, independent chest that works exactly as Chest does but uses its own scene object,
 * ChestPanel1, and its own file, ChestData1.Json, so the two chests never overwrite each other's
 * save. The Find methods search chestslotlist, while saving and loading walk the inherited
 * slotList one record per slot. Record i of the file always returns to slotList[i].
 */
using Newtonsoft.Json;
using System.IO;
using System.Text;
using UnityEngine;

public class Chest1 : Inventory
{
    /// <summary>
    /// Cached component for Instance. It is refreshed whenever Unity reports the cached one as
    /// destroyed, because a destroyed component compares equal to null.
    /// </summary>
    private static Chest1 _instance;

    /// <summary>
    /// Slots searched by the two Find methods only. This class never fills the array, so it must be
    /// assigned from outside.
    /// </summary>
    public Slot[] chestslotlist;

    public static Chest1 Instance
    {
        get
        {
            if (_instance == null)
            {
                // This lookup fails with an exception if no active object named ChestPanel1 is in
                // the scene when Instance is first read.
                _instance = GameObject.Find("ChestPanel1").GetComponent<Chest1>();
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
        foreach (Slot slot in chestslotlist)
        {
            // Searches chestslotlist, while save and load use slotList.
            // Items, materials and seeds are numbered apart, so the type is compared too.
            if (slot.transform.childCount >= 1 && slot.GetItemId() == item.ID && slot.GetItemType() == item.Type && !slot.IsFilled())
            {
                // The earliest slot in chestslotlist wins. A null result means no partly filled
                // stack of this exact ID and type exists.
                return slot;
            }
        }
        return null;
    }

    //用来找空槽
    public Slot FindEmptySlotinchest()
    {
        // Gives back the first chestslotlist slot that has no child item object, or null when all
        // of them hold something.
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
    /// One "type*amount*json-" or "x-" record per slot in order.
    /// </summary>
    public void SaveInventory()
    {
        // For instance, one equipment piece followed by two empty slots is written as
        // "2*1*{...}-x-x-", with the item JSON in place of {...}.
        StringBuilder invStr = new StringBuilder();
        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount > 0)
            {
                ItemUI itemUI = slot.transform.GetChild(0).GetComponent<ItemUI>();
                string serializedItem = JsonConvert.SerializeObject(itemUI.Item);

                // These codes are the only link to the class chosen on load, so adding an item
                // type means adding a case both here and in LoadInventory.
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
        filePath = Application.persistentDataPath + "/ChestData1.Json";

        //写文件
        FileInfo fileInfo = new FileInfo(filePath);
        // CreateText truncates ChestData1.Json, so the file always reflects only the latest save.
        StreamWriter sw = fileInfo.CreateText();
        sw.WriteLine(invStr);
        sw.Close();
        sw.Dispose();
    }

    public void LoadInventory()
    {
        string path = string.Empty;
        string rdStr = string.Empty;
        path = "file:///" + Application.persistentDataPath + "/ChestData1.Json";

        WWW wwws = new WWW(path);
        while (!wwws.isDone) { } //阻塞式等待

        rdStr = wwws.text;

        string[] invStr = Item.SplitRecords(rdStr);

        // Records and slots are matched purely by position i. The final element of the split is
        // not read.
        for (int i = 0; i < invStr.Length - 1; i++)
        {
            // Splitting into at most three parts protects any '*' that appears inside the
            // serialized item.
            string[] str = invStr[i].Split('*', 3);
            if (invStr[i] != "x")
            {
                int type = int.Parse(str[0]);
                int amount = int.Parse(str[1]);
                string itemJson = str[2];

                // This placeholder survives only if the code lies outside 1 to 9.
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

                // The same deserialized object is handed to StoreItem once per unit, so an amount
                // of 5 means five calls on slotList[i].
                for (int j = 0; j < amount; j++)
                {
                    slotList[i].StoreItem(tempItem);
                }
            }
        }
    }
}
