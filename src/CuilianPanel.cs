/*
 * Runs a forging panel. On Start it loads recipes from the Formulasfabao resource. ForgeItem then
 * matches the item IDs in the panel's slots against those recipes, places the result in getitem,
 * and takes one unit of each required material from hechenglist. Saving and loading of slotList
 * use the same one-record-per-slot text as the chests, stored in ClForgeData.Json. formulaList is
 * filled only by Start, so ForgeItem depends on Start having run first.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class CuilianPanel : Inventory
{
    private static CuilianPanel _instance;

    /// <summary>
    /// Recipes are kept in resource-file order, and ForgeItem uses the first one whose Match
    /// accepts the inputs.
    /// </summary>
    private List<Fomulafabao> formulaList;//法宝合成公示列表

    /// <summary>
    /// Material slots searched by the two Find methods and drained by ForgeItem.
    /// </summary>
    public Slot[] hechenglist;
    /// <summary>
    /// Product slot. ForgeItem stores the forged result here.
    /// </summary>
    public Slot getitem;
    public static CuilianPanel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("CuilianPanel").GetComponent<CuilianPanel>();
            }
            return _instance;
        }
    }

    public override void Start()
    {
        base.Start();
        // Parsing has to happen here because ForgeItem reads formulaList without a null check.
        ParseFormulaJson();
    }

    private void ParseFormulaJson()
    {
        formulaList = new List<Fomulafabao>();

        //1.读取Json文件
        TextAsset t = Resources.Load<TextAsset>("Formulasfabao");
        string str = t.text;

        //2.实例化JSONObject json数据类型
        JSONObject j = new JSONObject(str);

        //3.遍历      
        foreach (JSONObject temp in j.list)
        {
            // Each number comes out of .n as a float and is truncated by the int cast, so the IDs
            // in the resource should be whole numbers.
            int item1ID = (int)temp["Item1ID"].n;
            int item2ID = (int)temp["Item2ID"].n;
            int item3ID = (int)temp["Item3ID"].n;
            int item4ID = (int)temp["Item4ID"].n;
            int resID = (int)temp["ResID"].n;
            //4.形成配方数据类对象存入formulaList
            Fomulafabao formula = new Fomulafabao(item1ID, item2ID, item3ID, item4ID, resID);
            formulaList.Add(formula);
        }
        Debug.Log("法宝配方解析完毕！");
    }
    public Slot FindSameIdSlotincuilian(Item item)
    {
        foreach (Slot slot in hechenglist)
        {
            // Unlike the chest lookup, this compares only the item ID, not the item type.
            if (slot.transform.childCount >= 1 && slot.GetItemId() == item.ID && !slot.IsFilled())
            {
                return slot;
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the first material slot with no child item object, or null when all of hechenglist
    /// is occupied.
    /// </summary>
    public Slot FindEmptySlotincuilian()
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
        // 从合成栏中收集物品进行匹配
        List<int> inputItems = new List<int>();
        // Input IDs come from slotList in slot order, one entry per occupied slot regardless of
        // stack size. A slot holding 5 of an item adds its ID only once.
        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount > 0)
            {
                ItemUI itemUI = slot.transform.GetChild(0).GetComponent<ItemUI>();
                inputItems.Add(itemUI.Item.ID);
            }
        }

        // 与合成公示配方建立联系
        Fomulafabao matchedFormula = null;
        foreach (Fomulafabao formula in formulaList)
        {
            bool isMatch = formula.Match(inputItems);
            if (isMatch == true)
            {
                matchedFormula = formula;
                // The search stops at the first match, so when two recipes accept the same inputs,
                // the one earlier in the resource file wins.
                break;
            }
        }

        // A product slot that holds another product takes no new one until it is taken back.
        if (matchedFormula != null && (getitem.transform.childCount == 0 || getitem.GetItemId() == matchedFormula.ResID))
        {
            // The product is stored first, and only afterwards are the materials taken from
            // hechenglist.
            getitem.StoreItem(InventoryManager.Instance.GetItemById(matchedFormula.ResID));

            // Each occurrence in NeedIdList consumes one unit, so an ID listed twice takes two
            // units, possibly both from the same stack.
            foreach (int requiredItemID in matchedFormula.NeedIdList)
            {
                // 进行材料的遍历查询，看是否有对应的材料放置
                foreach (Slot slot in hechenglist)
                {
                    if (slot.transform.childCount > 0)
                    {
                        ItemUI itemUI = slot.transform.GetChild(0).GetComponent<ItemUI>();
                        if (itemUI.Item.ID == requiredItemID && itemUI.Amount > 0)
                        {
                            itemUI.ReduceAmountfixed(1);
                            if (itemUI.Amount <= 0)
                            {
                                // DestroyImmediate, unlike Destroy, drops the slot's childCount at
                                // once. Later passes of this loop therefore skip the emptied slot
                                // instead of reading an item that is about to vanish.
                                DestroyImmediate(itemUI.gameObject);
                            }
                            // Only one unit is taken per required ID, because the slot search
                            // stops at the first slot that supplied it.
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes ClForgeData.Json with one record per slotList slot, in the same "type*amount*json-"
    /// or "x-" form the chests use.
    /// </summary>
    public void SaveInventory()
    {
        StringBuilder invStr = new StringBuilder();
        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount > 0)
            {
                ItemUI itemUI = slot.transform.GetChild(0).GetComponent<ItemUI>();
                string serializedItem = JsonConvert.SerializeObject(itemUI.Item);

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
        filePath = Application.persistentDataPath + "/ClForgeData.Json";

        //写文件
        FileInfo fileInfo = new FileInfo(filePath);
        // CreateText truncates any earlier forge save before writing.
        StreamWriter sw = fileInfo.CreateText();
        sw.WriteLine(invStr);
        sw.Close();
        sw.Dispose();
    }

    public void LoadInventory()
    {
        string path = string.Empty;
        string rdStr = string.Empty;
        path = "file:///" + Application.persistentDataPath + "/ClForgeData.Json";

        WWW wwws = new WWW(path);
        while (!wwws.isDone) { } //阻塞式等待

        rdStr = wwws.text;

        string[] invStr = Item.SplitRecords(rdStr);

        // Record index i is also the slotList index, so the slot order must be unchanged since
        // saving. The final element of the split is not read.
        for (int i = 0; i < invStr.Length - 1; i++)
        {
            // With a limit of three parts, the item JSON keeps any '*' it contains.
            string[] str = invStr[i].Split('*', 3);
            if (invStr[i] != "x")
            {
                int type = int.Parse(str[0]);
                int amount = int.Parse(str[1]);
                string itemJson = str[2];

                // This remains a bare Item when the code is outside 1 to 9.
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

                // The same deserialized object is stored once per unit; for example, an amount of
                // 4 means four StoreItem calls.
                for (int j = 0; j < amount; j++)
                {
                    slotList[i].StoreItem(tempItem);
                }
            }
        }
    }
}
