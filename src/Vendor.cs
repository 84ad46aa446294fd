using Newtonsoft.Json;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The shop (DealPanel): its VendorSlots sit under "AllvenderSlot", which carries this component.
/// The goods are put on the shelves when the shop opens and taken off when it closes; buying and
/// selling pay in the player's coins. Saved to VendorData.Json like the other panels.
/// </summary>
public class Vendor : Inventory
{
    private static Vendor _instance;

    /// <summary>
    /// The goods, one a shelf: 干粮, 小还丹, 回气散, 后院钥匙, the tools (鹤嘴镐, 小铲子, 钓竿, 猎弓,
    /// 丹炉盖), 泥地靴 and the books of the six crafts.
    /// </summary>
    private int[] goodslist = new int[] { 17, 127, 128, 170, 171, 172, 173, 174, 176, 177, 100, 101, 102, 103, 104, 106 };

    public static Vendor Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("AllvenderSlot").GetComponent<Vendor>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Good i goes on shelf i, unless that shelf still holds it (a shop saved while open).
    /// </summary>
    public void setitemtobuy()
    {
        for (int i = 0; i < goodslist.Length; i++)
        {
            if (slotList[i].transform.childCount == 0)
            {
                slotList[i].StoreItem(InventoryManager.Instance.GetItemById(goodslist[i]));
            }
        }
    }

    public void clearshop()
    {
        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount > 0)
            {
                Destroy(slot.transform.GetChild(0).gameObject);
            }
        }
    }

    /// <summary>
    /// Reached by SendMessage from ItemButton.gmfunction. The shelf keeps its good; the coins are
    /// paid only when the bag has room for it.
    /// </summary>
    public void BuyItem(Item item)
    {
        if (Player.Instance.CoinAmount >= item.BuyPrice)
        {
            if (Knapsack.Instance.StoreItem(item))
            {
                Player.Instance.CoinAmount -= item.BuyPrice;
                clickmanager.Instance.talkfunction("你花了" + item.BuyPrice + "碎灵石，买下了" + item.Name + "。", "yellow");
            }
        }
        else
        {
            clickmanager.Instance.talkfunction("你的碎灵石不够，买不起" + item.Name + "。", "red");
            InventoryManager.Instance.tiptalk("碎灵石不够。");
        }
    }

    /// <summary>
    /// Reached by SendMessage from ItemButton.mcfunction, which then removes the whole stack, so
    /// the whole stack is paid for.
    /// </summary>
    public void SellItem1(ItemUI itemUI)
    {
        int money = itemUI.Item.SellPrice * itemUI.Amount;
        Player.Instance.CoinAmount += money;
        clickmanager.Instance.talkfunction("你卖出了" + itemUI.Amount + "个" + itemUI.Item.Name + "，得到了" + money + "碎灵石。", "yellow");
    }

    /// <summary>
    /// One "type*amount*json-" or "x-" record per slot, in order.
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

                // Type numbers must agree with LoadInventory.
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
        filePath = Application.persistentDataPath + "/VendorData.Json";

        //写文件
        FileInfo fileInfo = new FileInfo(filePath);
        StreamWriter sw = fileInfo.CreateText();
        sw.WriteLine(invStr);
        sw.Close();
        sw.Dispose();
    }

    /// <summary>
    /// Slot i gets record i, so slotList must keep its save-time length and order.
    /// </summary>
    public void LoadInventory()
    {
        string path = string.Empty;
        string rdStr = string.Empty;
        path = "file:///" + Application.persistentDataPath + "/VendorData.Json";

        WWW wwws = new WWW(path);
        while (!wwws.isDone) { } //阻塞式等待

        rdStr = wwws.text;

        string[] invStr = Item.SplitRecords(rdStr);

        // Skips the last element, the newline after the final '-'.
        for (int i = 0; i < invStr.Length - 1; i++)
        {
            string[] str = invStr[i].Split('*', 3);
            if (invStr[i] != "x")
            {
                int type = int.Parse(str[0]);
                int amount = int.Parse(str[1]);
                string itemJson = str[2];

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

                for (int j = 0; j < amount; j++)
                {
                    slotList[i].StoreItem(tempItem);
                }
            }
        }
    }
}
