/*
 * Runs a second crafting panel built the same way as DzForge, but with its own recipe asset, scene
 * object and save file. In Start, after the base setup, the recipe table is built. ForgeItem
 * matches the IDs found in slotList against it. A match stores one product in getitem and removes
 * one unit per needed ID from the hechenglist slots. Saving and loading go through ForgeData.Json,
 * with records mapped to slots by position, so the slot list must keep its length and order
 * between the two calls.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class Forge : Inventory
{
    private static Forge _instance;
    /// <summary>
    /// Built in Start by ParseFormulaJson; ForgeItem walks it in order and stops at the first
    /// match.
    /// </summary>
    private List<Formula> formulaList;
    public Slot[] hechenglist;
    public Slot getitem;//合成药的物品栏

    public static Forge Instance
    {
        get
        {
            if (_instance == null)
            {
                // Lazily fetched from the active scene object and cached; GameObject.Find does not
                // return inactive objects, so an inactive panel on first access yields no
                // instance.
                _instance = GameObject.Find("LdanPanel").GetComponent<Forge>();
            }
            return _instance;
        }
    }

    public override void Start()//重写父类的Start函数
    {
        base.Start();// 先调用父类的Start
        ParseFormulaJson();// 再调用子类的
    }

    private void ParseFormulaJson()
    {
        formulaList = new List<Formula>();
        // Every entry of the top-level JSON list becomes one Formula from its three ingredient IDs
        // and its result ID, each cast to int.
        TextAsset TongjiaoText = Resources.Load<TextAsset>("Formulasdanyao");
        string json = TongjiaoText.text;

        JSONObject jsonTable = new JSONObject(json);
        foreach (JSONObject obj in jsonTable.list)
        {
            int item1ID = (int)obj["Item1ID"].n;
            int item2ID = (int)obj["Item2ID"].n;
            int item3ID = (int)obj["Item3ID"].n;
            int resID = (int)obj["ResID"].n;

            Formula formula = new Formula(item1ID, item2ID, item3ID, resID);
            formulaList.Add(formula);
        }
        Debug.Log("丹药配方解析完毕！");
    }


    /// <summary>
    /// Gives back the first occupied ingredient slot with the same item ID whose IsFilled is false,
    /// or null; empty slots are passed over before GetItemId is called.
    /// </summary>
    public Slot FindSameIdSlotinforge(Item item)
    {
        foreach (var slot in hechenglist)
        {
            if (slot.transform.childCount < 1)
            {
                continue;
            }
            if (slot.GetItemId() == item.ID && !slot.IsFilled())
            {
                return slot;
            }
        }
        return null;
    }

    /// <summary>
    /// Gives the first ingredient slot without a child item object, or null if all of them hold
    /// one.
    /// </summary>
    public Slot FindEmptySlotinforge()
    {
        foreach (Slot slot in hechenglist)
        {
            if (slot.transform.childCount == 0)
            {
                return slot;
            }
        }
        return null;
    }

    public void ForgeItem()
    {
        // Each occupied slot adds its item ID once regardless of amount, so stacking five units in
        // one slot still counts as a single ingredient.
        List<int> list = new List<int>();

        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount > 0)
            {
                ItemUI item = slot.transform.GetChild(0).GetComponent<ItemUI>();
                list.Add(item.Item.ID);
            }
        }

        Formula resFormula = null;
        // Table order matters: an earlier formula that also matches hides any later one.
        foreach (Formula formula in formulaList)
        {
            // 和药方匹配，成功取出
            bool isMatch = formula.Match(list);
            if (isMatch)
            {
                resFormula = formula;
                break;
            }
        }


        // A product slot that holds another product takes no new one until it is taken back.
        if (resFormula != null && (getitem.transform.childCount == 0 || getitem.GetItemId() == resFormula.ResID))
        {

            // One product is added per call, before the ingredients are reduced.
            getitem.StoreItem(InventoryManager.Instance.GetItemById(resFormula.ResID));

            // Each needed ID takes one unit from the first ingredient slot that holds it, then
            // break ends the slot scan for that ID; duplicate IDs in the list take one unit each.
            foreach (int id in resFormula.NeedIdList)
            {
                foreach (Slot slot in hechenglist)
                {
                    if (slot.transform.childCount > 0)
                    {
                        ItemUI item = slot.transform.GetChild(0).GetComponent<ItemUI>();
                        if (item.Item.ID == id && item.Amount > 0)
                        {
                            item.ReduceAmountfixed(1);
                            if (item.Amount <= 0)
                            {
                                // Removing the empty stack immediately rather than at frame end
                                // means the next needed ID in this same pass sees that slot as
                                // empty.
                                DestroyImmediate(item.gameObject);
                            }
                            break;
                        }
                    }
                }
            }


        }

    }

    /// <summary>
    /// Writes one record per slot in slot order: "type*amount*json-", or "x-" for an empty slot.
    /// Types outside the switch write nothing, which shifts every later slot on load.
    /// </summary>
    public void SaveInventory()
    {
        // Example: an empty slot followed by a slot with 2 equipment items gives "x-2*2*{json}-".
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
                        sb.Append(1 + "*" + item.Amount + "*" + json + "-");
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

        path = Application.persistentDataPath + "/ForgeData.Json";//当前保存位置

        FileInfo fi = new FileInfo(path);
        // CreateText creates or overwrites the file, so the previous save is replaced in full;
        // WriteLine ends the data with a line break.
        StreamWriter sw = fi.CreateText();

        sw.WriteLine(sb);
        sw.Close();
        sw.Dispose();
    }


    public void LoadInventory()
    {
        string path = string.Empty;
        string json = string.Empty;

        path = "file:///" + Application.persistentDataPath + "/ForgeData.Json";//当前保存位置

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
        // Running to Length - 1 means the final element produced by Item.SplitRecords is never
        // treated as a slot record.
        for (int i = 0; i < array.Length - 1; i++)
        {
            // At most three pieces, so '*' characters inside the JSON stay in the third piece.
            string[] arrayItem = array[i].Split('*', 3);
            // Records match slots by position; an "x" record skips slotList[i] and keeps the
            // following records aligned.
            if (array[i] != "x")
            {
                int type = int.Parse(arrayItem[0]);
                int count = int.Parse(arrayItem[1]);
                string itemJson = arrayItem[2];
                Item item = new Item();

                // Codes 1 to 9 select the class to deserialize into, the inverse of SaveInventory;
                // any other code leaves the plain new Item().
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
                    // One StoreItem call per saved unit, each with the same deserialized item
                    // object.
                    slotList[i].StoreItem(item);
                }

            }


        }



    }
}
