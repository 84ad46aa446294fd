/*
 * Turns a stack of one material into a product. putitem holds the input; hechengitem spends
 * Tocompletenumber units of it and stores one item with ID TocompleteId in getitem. The two Find
 * methods only ever offer putitem, so the panel takes a single input stack. SaveInventory and
 * LoadInventory keep slotList contents in HeChengData.Json, using the same per-slot record layout
 * as the crafting panels.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Text;
using UnityEngine;


public class  HechengPanel: Inventory
{
    private static  HechengPanel _instance;
    public Slot getitem;//合成物品栏
    public Slot putitem;  //放材料物品栏

    public static  HechengPanel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("Hechengpanel").GetComponent<HechengPanel>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Offers putitem only when it already holds an item of the same ID and type and IsFilled is
    /// false; returns null otherwise, including when putitem is empty.
    /// </summary>
    public Slot FindSameIdSlotinhecheng(Item item)
    {
        if (putitem.transform.childCount >= 1)
        {
            if (putitem.GetItemId() == item.ID && !putitem.IsFilled()&&putitem.GetItemType()==item.Type)
            {
                return putitem;
            }
        }
        
        return null;
    }

    /// <summary>
    /// putitem is the only slot ever offered; null once it holds anything.
    /// </summary>
    public Slot FindEmptySlotinhecheng()
    {
        if (putitem.transform.childCount == 0)
        {
            return putitem;
        }
        return null;
    }

    public void hechengitem()
    {
        if (putitem.transform.childCount > 0)
        {
            // The input stack is read as a Material; its Tocompletenumber, TocompleteId and
            // Typeofmaterial drive everything below.
            ItemUI item = putitem.transform.GetChild(0).GetComponent<ItemUI>();
            // A product slot that holds another product takes no new one until it is taken back.
            if (getitem.transform.childCount > 0 && getitem.GetItemId() != ((Material)item.Item).TocompleteId)
            {
                // This early return shows no tip and leaves the input stack untouched.
                return;
            }
            // Example: 7 units with Tocompletenumber 3 leave 4 and give one product; a second call
            // leaves 1; a third call shows the shortage tip.
            if (item.Amount >= ((Material)item.Item).Tocompletenumber)
            {
                item.ReduceAmount(((Material)item.Item).Tocompletenumber);//从背包里移除合成函的数目
                int id = ((Material)item.Item).TocompleteId;
                // A book-type material's product is looked up as a general item, any other kind's
                // as a material, the same split Material.gethechengitemname uses.
                if (((Material)item.Item).Typeofmaterial==Material.MaterialType.book)
                {
                    getitem.StoreItem(InventoryManager.Instance.GetItemById(id));
                }
                else
                {
                    getitem.StoreItem(InventoryManager.Instance.GetMaterialById(id));
                }
                
            }
            else
            {
                InventoryManager.Instance.tiptalk("需要合成的份数不够。");
            }
            // Runs after either branch; with 6 units at 3 per product, the second call brings
            // Amount to 0 and the empty stack object is removed at once.
            if (item.Amount == 0)//专门检查最后那个材料用完的状况
            {
                DestroyImmediate(item.gameObject);
            }
        }
    }

    public void SaveInventory()
    {
        // Writes "type*amount*json-" for each occupied slot and "x-" for each empty one, in
        // slotList order; an item type with no case adds nothing, which shifts later records
        // against their slots on load.
        StringBuilder sb = new StringBuilder();

        foreach (var slot in slotList)
        {
            if (slot.transform.childCount > 0)
            {
                ItemUI item = slot.transform.GetChild(0).GetComponent<ItemUI>();

                string json = JsonConvert.SerializeObject(item.Item);
                switch (item.Item.Type)
                {
                    case Item.ItemType.Consumable:
                        sb.Append(1 + "*" + item.Amount + "*"+json+"-");
                        break;
                    case Item.ItemType.Equipment:
                        sb.Append(2 + "*" + item.Amount + "*" + json + "-");
                        break;
                    case Item.ItemType.Material:
                        sb.Append(3 + "*" + item.Amount + "*" + json + "-");
                        break;
                    case Item.ItemType.LinggenEquipment:
                        sb.Append(4 + "*" + item.Amount + "*" + json + "-");
                        break;
                    case Item.ItemType.SkillEquipment:
                        sb.Append(5 + "*" + item.Amount + "*" + json + "-");
                        break;
                    case Item.ItemType.Seed:
                        sb.Append(6 + "*" + item.Amount + "*" + json + "-");
                        break;
                    case Item.ItemType.Book:
                        sb.Append(7 + "*" + item.Amount + "*" + json + "-");
                        break;
                    case Item.ItemType.Pet:
                        sb.Append(8 + "*" + item.Amount + "*" + json + "-");
                        break;
                    case Item.ItemType.Fabao:
                        sb.Append(9 + "*" + item.Amount + "*" + json + "-");
                        break;
                    default:
                        break;
                }
            }
            else
            {
                sb.Append("x-");
            }
        }

        string path = string.Empty;

        path = Application.persistentDataPath + "/HeChengData.Json";//当前保存位置

        FileInfo fi = new FileInfo(path);
        // Creates or overwrites HeChengData.Json, so each save replaces the previous contents.
        StreamWriter sw = fi.CreateText();

        sw.WriteLine(sb);
        sw.Close();
        sw.Dispose();
    }

    public void LoadInventory()
    {
        string path = string.Empty;
        string json = string.Empty;

        path = "file:///" + Application.persistentDataPath + "/HeChengData.Json";//当前保存位置

        WWW www = new WWW(path);

        while (true)
        {
            if (www.isDone)
            {
                break;
            }
        }
        json = www.text;
        string[] array = Item.SplitRecords(json);
        // The last element returned by Item.SplitRecords is never visited as a record.
        for (int i = 0; i < array.Length - 1; i++)
        {
            // Splitting into at most three pieces keeps any '*' inside the JSON intact.
            string[] arrayItem = array[i].Split('*', 3);
            // Record i belongs to slotList[i]; an "x" record leaves that slot as it is.
            if (array[i] != "x")
            {
                int type = int.Parse(arrayItem[0]);
                int count = int.Parse(arrayItem[1]);
                string itemJson = arrayItem[2];
                Item item = new Item();
                switch (type)
                {
                    case 1:
                        item = JsonConvert.DeserializeObject<Consumable>(itemJson);
                        break;
                    case 2:
                        item = JsonConvert.DeserializeObject<Equipment>(itemJson);
                        break;
                    case 3:
                        item = JsonConvert.DeserializeObject<Material>(itemJson);
                        break;
                    case 4:
                        item = JsonConvert.DeserializeObject<linggen>(itemJson);
                        break;
                    case 5:
                        item = JsonConvert.DeserializeObject<Skill>(itemJson);
                        break;
                    case 6:
                        item = JsonConvert.DeserializeObject<Seed>(itemJson);
                        break;
                    case 7:
                        item = JsonConvert.DeserializeObject<Book>(itemJson);
                        break;
                    case 8:
                        item = JsonConvert.DeserializeObject<Pet>(itemJson);
                        break;
                    case 9:
                        item = JsonConvert.DeserializeObject<Fabao>(itemJson);
                        break;
                    default:
                        break;
                }
                for (int j = 0; j < count; j++)
                {
                    // A saved amount of n makes n StoreItem calls on the slot.
                    slotList[i].StoreItem(item);
                }

            }


        }



    }
}
