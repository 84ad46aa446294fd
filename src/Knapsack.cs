/*
 * Runs the player's bag and also writes the whole-game saves. It stores items by seed or material
 * ID, answers name lookups, removes counted amounts and packs items toward the front. It also
 * writes and reads three files under persistentDataPath: the bag, the player's values and the
 * mission flags. The bag file uses the per-slot record text shared with the chests, so record i
 * maps to slotList[i]. The player file is a JSON object keyed by field name, and the mission file
 * is the serialized mission dictionary; each load reads its file through a blocking WWW request
 * and expects the matching save to exist.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Knapsack : Inventory
{
    private static Knapsack _instance;
    /// <summary>
    /// Scratch list rebuilt by reclearbag on every call. It holds the item objects, not the slots.
    /// </summary>
    public List<GameObject> baglist;

    public static Knapsack Instance
    {
        get
        {
            if (_instance == null)
            {
                // The component is cached after the first call. If no object named Allbagpart
                // exists, GetComponent is called on null and throws.
                _instance = GameObject.Find("Allbagpart").GetComponent<Knapsack>();
            }
            return _instance;
        }
    }

    public override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Seeds and materials are looked up in their own ID tables, so the same number can mean
    /// different items. These two methods pick the table, then hand off to the inherited StoreItem
    /// and return its result.
    /// </summary>
    public bool StoreSeed(int id)
    {
        Item itemToStore = InventoryManager.Instance.GetSeedById(id);
        return StoreItem(itemToStore);
    }

    public bool StoreMaterial(int id)
    {
        Item itemToStore = InventoryManager.Instance.GetMaterialById(id);
        return StoreItem(itemToStore);
    }

    /// <summary>
    /// Returns true as soon as any occupied slot holds an item whose Name equals the string
    /// exactly. An empty bag gives false.
    /// </summary>
    public bool returnifeuqiment(string equimentname)
    {
        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount > 0)
            {
                if (slot.transform.GetChild(0).GetComponent<ItemUI>().Item.Name == equimentname)
                {
                    return true;
                }
            }
        }
        return false;
    }

    //用来找空槽
    public Slot FindEmptySlotinbag()
    {
        // Returns the first slot of slotList with no child item object, or null when the bag is
        // full. reclearbag relies on it always returning the lowest such slot.
        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount == 0)
            {
                return slot;
            }
        }
        return null;
    }

    public void reclearbag()
    {
        // A full bag has no gap to close.
        if (FindEmptySlotinbag() == null)
        {
            return;
        }
        // Items are gathered first and moved afterwards, because reparenting inside the slot loop
        // would change which slots hold children while they are still being read.
        baglist = new List<GameObject> { };
        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount > 0)
            {
                baglist.Add(slot.transform.GetChild(0).gameObject);
            }
        }
        // Each item moves to the lowest slot that is empty at that moment. Example: slots A,
        // empty, B, empty. A moves to slot 1, then B moves to slot 0, ending as B, A, empty,
        // empty, so the gaps close but the order can change.
        foreach (GameObject item in baglist)
        {
            Debug.Log(item.name);
            // There is always an empty slot here: the bag had one, and each move keeps the number
            // of occupied slots.
            item.transform.SetParent(FindEmptySlotinbag().transform);
            // SetParent keeps the world position by default, so the local position is reset to
            // place the item at the slot's centre.
            item.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Only the first slot whose child Text matches is checked. With 5 units there and number 3, it
    /// leaves 2 and returns true; with only 2 there, it returns false without looking at later
    /// slots.
    /// </summary>
    public bool removeitems(string equimentname, int number)
    {
        foreach (Slot slot in slotList)
        {
            if (slot.transform.childCount > 0)
            {
                // The match uses the child's Text component, not Item.Name as returnifeuqiment
                // does.
                if (slot.transform.GetChild(0).GetComponent<Text>().text == equimentname)
                {
                    if (slot.transform.GetChild(0).GetComponent<ItemUI>().Amount >= number)
                    {
                        slot.transform.GetChild(0).GetComponent<ItemUI>().Amount -= number;
                        // SetAmount receives the value just stored, which keeps the displayed
                        // count in step with Amount.
                        slot.transform.GetChild(0).GetComponent<ItemUI>().SetAmount(slot.transform.GetChild(0).GetComponent<ItemUI>().Amount);
                        if (slot.transform.GetChild(0).GetComponent<ItemUI>().Amount == 0)
                        {
                            // Destroy takes effect at the end of the frame, so within the same
                            // frame this slot still reports a child.
                            Destroy(slot.transform.GetChild(0).gameObject);
                        }
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// One "type*amount*json-" or "x-" record per slot, in order.
    /// </summary>
    public void SaveInventory()
    {
        // Example: a bag holding 1 equipment followed by an empty slot produces "2*1*{...}-x-",
        // with the item JSON in place of {...}.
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
        filePath = Application.persistentDataPath + "/KnapsackData.Json";

        //写文件
        FileInfo fileInfo = new FileInfo(filePath);
        // CreateText overwrites KnapsackData.Json on every save.
        StreamWriter sw = fileInfo.CreateText();
        sw.WriteLine(invStr);
        sw.Close();
        sw.Dispose();
    }

    public void LoadInventory()
    {
        string path = string.Empty;
        string rdStr = string.Empty;
        path = "file:///" + Application.persistentDataPath + "/KnapsackData.Json";

        WWW wwws = new WWW(path);
        while (!wwws.isDone) { } //阻塞式等待

        rdStr = wwws.text;

        string[] invStr = Item.SplitRecords(rdStr);

        // i indexes the records and slotList together, so the bag's slot order must match the
        // save. The last element of the split is never read.
        for (int i = 0; i < invStr.Length - 1; i++)
        {
            // A limit of 3 keeps any '*' inside the item JSON whole. For "x" only one part exists,
            // which is why str is not indexed on that path.
            string[] str = invStr[i].Split('*', 3);
            if (invStr[i] != "x")
            {
                int type = int.Parse(str[0]);
                int amount = int.Parse(str[1]);
                string itemJson = str[2];

                // This stays a plain Item only when the code matches no case.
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

                // Makes amount calls, one unit each, all with the same object; for example,
                // "3*10*{...}" stores ten times.
                for (int j = 0; j < amount; j++)
                {
                    slotList[i].StoreItem(tempItem);
                }
            }
        }
    }

    /// <summary>
    /// The player's own values as one JSON object in PlayerData.Json, the file whose presence
    /// Controlpanel takes for a save.
    /// </summary>
    public void Saveplayerdata()
    {
        // Each value is written under its field name, and Loadplayerdata reads back the same
        // names, so a renamed key must change in both methods.
        Player player = Player.Instance;
        JObject data = new JObject();
        data["Playername"] = player.Playername;
        data["xingbie"] = player.xingbie;
        data["age"] = player.age;
        data["nian"] = player.nian;
        data["dengji"] = player.dengji;
        data["yanzhi"] = player.yanzhi;
        // The realm is saved by enum name and read back with Enum.Parse. Renaming a Jingjie member
        // therefore breaks old saves, while reordering members does not.
        data["myjingjie"] = player.myjingjie.ToString();
        data["duan"] = player.duan;
        data["currentjinjiezhi"] = player.currentjinjiezhi;
        data["iscanshengji"] = player.iscanshengji;
        data["maxhp"] = player.maxhp;
        data["currenthp"] = player.currenthp;
        data["maxneiyuan"] = player.maxneiyuan;
        data["currentneiyuan"] = player.currentneiyuan;
        data["attackpeed"] = player.attackpeed;
        data["basicQili"] = player.basicQili;
        data["basicLingdong"] = player.basicLingdong;
        data["basicDongcha"] = player.basicDongcha;
        data["basicHuti"] = player.basicHuti;
        data["basicGedang"] = player.basicGedang;
        data["basicKuangbao"] = player.basicKuangbao;
        data["basicfuyun"] = player.basicfuyun;
        data["basiccaiyuan"] = player.basiccaiyuan;
        data["basicmingwu"] = player.basicmingwu;
        data["basicwudao"] = player.basicwudao;
        data["coinAmount"] = player.coinAmount;
        data["lingyuan"] = player.lingyuan;
        data["shizhanglilian"] = player.shizhanglilian;
        data["basictili"] = player.basictili;
        data["currentili"] = player.currentili;
        data["basicdanyaorongliang"] = player.basicdanyaorongliang;
        data["currentdanyaoronglang"] = player.currentdanyaoronglang;
        data["canxianji"] = player.canxianji;
        data["tilitime"] = player.tilitime;
        data["yaoxiaotime"] = player.yaoxiaotime;
        data["xianjitime"] = player.xianjitime;
        // The list is stored as a JSON array and read back as a List<string>.
        data["idlelist"] = JArray.FromObject(player.idlelist);
        // Positions as x, y, z, so the save does not depend on how Vector3 serializes.
        data["currentpositon"] = new JArray(player.currentpositon.x, player.currentpositon.y, player.currentpositon.z);
        data["beforeposition"] = new JArray(player.beforeposition.x, player.beforeposition.y, player.beforeposition.z);
        data["currenttime"] = player.currenttime;

        string filePath = Application.persistentDataPath + "/PlayerData.Json";
        FileInfo fileInfo = new FileInfo(filePath);
        // CreateText replaces any earlier player file.
        StreamWriter sw = fileInfo.CreateText();
        sw.WriteLine(data.ToString());
        sw.Close();
        sw.Dispose();
    }

    /// <summary>
    /// Reads PlayerData.Json back into the player; the money goes through CoinAmount so the money
    /// text shows it.
    /// </summary>
    public void Loadplayerdata()
    {
        string path = "file:///" + Application.persistentDataPath + "/PlayerData.Json";
        WWW wwws = new WWW(path);
        while (!wwws.isDone) { } //阻塞式等待
        // JObject.Parse throws on text that is not a JSON object, such as an empty file.
        JObject data = JObject.Parse(wwws.text);

        Player player = Player.Instance;
        // Every key read here must be spelled exactly as Saveplayerdata writes it, including
        // currentpositon.
        player.Playername = (string)data["Playername"];
        player.xingbie = (string)data["xingbie"];
        player.age = (int)data["age"];
        player.nian = (int)data["nian"];
        player.dengji = (int)data["dengji"];
        player.yanzhi = (int)data["yanzhi"];
        player.myjingjie = (Player.Jingjie)System.Enum.Parse(typeof(Player.Jingjie), (string)data["myjingjie"]);
        player.duan = (int)data["duan"];
        player.currentjinjiezhi = (int)data["currentjinjiezhi"];
        player.iscanshengji = (int)data["iscanshengji"];
        player.maxhp = (int)data["maxhp"];
        player.currenthp = (int)data["currenthp"];
        player.maxneiyuan = (int)data["maxneiyuan"];
        player.currentneiyuan = (int)data["currentneiyuan"];
        player.attackpeed = (float)data["attackpeed"];
        player.basicQili = (int)data["basicQili"];
        player.basicLingdong = (int)data["basicLingdong"];
        player.basicDongcha = (int)data["basicDongcha"];
        player.basicHuti = (int)data["basicHuti"];
        player.basicGedang = (int)data["basicGedang"];
        player.basicKuangbao = (int)data["basicKuangbao"];
        player.basicfuyun = (int)data["basicfuyun"];
        player.basiccaiyuan = (int)data["basiccaiyuan"];
        player.basicmingwu = (int)data["basicmingwu"];
        player.basicwudao = (int)data["basicwudao"];
        player.CoinAmount = (int)data["coinAmount"];
        player.lingyuan = (int)data["lingyuan"];
        player.shizhanglilian = (int)data["shizhanglilian"];
        player.basictili = (int)data["basictili"];
        player.currentili = (int)data["currentili"];
        player.basicdanyaorongliang = (int)data["basicdanyaorongliang"];
        player.currentdanyaoronglang = (int)data["currentdanyaoronglang"];
        player.canxianji = (int)data["canxianji"];
        player.tilitime = (float)data["tilitime"];
        player.yaoxiaotime = (float)data["yaoxiaotime"];
        player.xianjitime = (float)data["xianjitime"];
        player.idlelist = data["idlelist"].ToObject<List<string>>();
        JArray position = (JArray)data["currentpositon"];
        // Rebuilds the vector from the three floats written by Saveplayerdata, in x, y, z order.
        player.currentpositon = new Vector3((float)position[0], (float)position[1], (float)position[2]);
        position = (JArray)data["beforeposition"];
        player.beforeposition = new Vector3((float)position[0], (float)position[1], (float)position[2]);
        player.currenttime = (string)data["currenttime"];
    }

    /// <summary>
    /// The MissionData flags as one JSON object in MissionData.Json.
    /// </summary>
    public void Newsavemission()
    {
        string filePath = Application.persistentDataPath + "/MissionData.Json";
        FileInfo fileInfo = new FileInfo(filePath);
        StreamWriter sw = fileInfo.CreateText();
        // Serializes missiondic as it stands, one JSON property per key.
        sw.WriteLine(JsonConvert.SerializeObject(MissionData.Instance.missiondic));
        sw.Close();
        sw.Dispose();
    }

    /// <summary>
    /// Writes the saved flags over the table; a key the save does not have keeps its 0 from
    /// MissionData.MissionSave.
    /// </summary>
    public void Newreadmission()
    {
        string path = "file:///" + Application.persistentDataPath + "/MissionData.Json";
        WWW wwws = new WWW(path);
        while (!wwws.isDone) { } //阻塞式等待
        // The values are read as integers, matching the int flags that Newsavemission writes.
        Dictionary<string, int> saved = JsonConvert.DeserializeObject<Dictionary<string, int>>(wwws.text);
        foreach (KeyValuePair<string, int> mission in saved)
        {
            // The indexer adds keys the table lacks and overwrites the rest. Keys already in the
            // table but absent from the save are left untouched.
            MissionData.Instance.missiondic[mission.Key] = mission.Value;
        }
    }
}
