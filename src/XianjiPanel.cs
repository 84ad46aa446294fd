/*
 * Runs a sacrifice altar. The single slot putitem takes the offering, and xianji turns the stack
 * into a score that sets how many monsters are spawned. Each spawn pairs monsters[i] with maps[i]
 * for a random i from 0 to 4, and judgewhere labels that index in the chat message. A sacrifice
 * consumes the whole stack and sets Player.Instance.canxianji to 0, so another needs that flag set
 * back to 1. Slot contents persist to XjForgeData.Json in the same record format as the crafting
 * panels.
 */
using Newtonsoft.Json;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class XianjiPanel : Inventory
{
    private static XianjiPanel _instance;
    public Slot putitem;  //放材料物品栏
    /// <summary>
    /// Indexed together with monsters; both need at least five entries, since spawn indices run
    /// from 0 to 4.
    /// </summary>
    public GameObject[] maps;
    public GameObject[] monsters;

    public static XianjiPanel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("XianjiPanel").GetComponent<XianjiPanel>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// putitem is the only slot offered; null once it is occupied.
    /// </summary>
    public Slot FindEmptySlotinxianji()
    {
        if (putitem.transform.childCount == 0)
        {
            return putitem;
        }
        return null;
    }

    /// <summary>
    /// Returns putitem when it holds the same ID and type and IsFilled is false; otherwise null.
    /// </summary>
    public Slot FindSameIdSlotinxianji(Item item)
    {
        if (putitem.transform.childCount >= 1)
        {
            if (putitem.GetItemId() == item.ID && !putitem.IsFilled() && putitem.GetItemType() == item.Type)
            {
                return putitem;
            }
        }


        return null;
    }

    // 判断物品是否为献祭物
    public bool isrightitem(ItemUI item)
    {
        
        // A non-Material returns false before the cast, so the cast below only runs on a Material.
        if (item.Item is Material)
        {
            if (((Material)item.Item).Typeofmaterial==Material.MaterialType.xianji)
            {
                return true;
            }
            
        }
        return false;
    }

    public void xianji()
    {
        // canxianji must equal 1; any other value only shows the waiting tip.
        if (Player.Instance.canxianji==1)
        {
            if (putitem.transform.childCount > 0)
            {
                // The int overload of Random.Range excludes its maximum, so the bonus is 100 to
                // 199.
                int addz =Random.Range(100, 200);

                // The whole stack counts: Amount times the per-unit Xianjizhi. Example: 4 units at
                // 30 each plus a bonus of 150 give 270, which falls in the below-300 band and
                // spawns two monsters.
                int xianjizhi = putitem.transform.GetChild(0).GetComponent<ItemUI>().Amount * ((Material)putitem.transform.GetChild(0).GetComponent<ItemUI>().Item).Xianjizhi;
                int getz = xianjizhi + addz;
                clickmanager.Instance.talkfunction("献祭值=" + getz);
                // Bands of 100 set the spawn count: one below 200, then one more per band, up to
                // five at 500 or above.
                if (getz<100)
                {
                    clickmanager.Instance.talkfunction("献祭没有任何反应，你的贡品太过寒酸。", "red");
                }
                else if (getz<200)
                {
                    // The same index picks the monster, its map and the location label; draws
                    // inside a loop are independent, so one map can receive several monsters.
                    int index = Random.Range(0, 5);
                    reproducemonster(monsters[index], maps[index]);
                    clickmanager.Instance.talkfunction("一道妖光乍起,出现在" + judgewhere(index) + "灵台。","yellow");
                }
                else if (getz<300)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        int index = Random.Range(0, 5);
                        reproducemonster(monsters[index], maps[index]);
                        clickmanager.Instance.talkfunction("一道妖光乍起,出现在" + judgewhere(index) + "灵台。", "yellow");
                    }
                        
                }
                else if (getz<400)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        int index = Random.Range(0,5);
                        reproducemonster(monsters[index],maps[index]);
                        clickmanager.Instance.talkfunction("一道妖光乍起,出现在" + judgewhere(index) + "灵台。", "yellow");
                    }

                }
                else if (getz <500)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        int index = Random.Range(0, 5);
                        reproducemonster(monsters[index], maps[index]);
                        clickmanager.Instance.talkfunction("一道妖光乍起,出现在" + judgewhere(index) + "灵台。", "yellow");
                    }
                }
                else
                {
                    for (int i = 0; i < 5; i++)
                    {
                        int index = Random.Range(0, 5);
                        reproducemonster(monsters[index], maps[index]);
                        clickmanager.Instance.talkfunction("一道妖光乍起,出现在" + judgewhere(index) + "灵台。", "yellow");
                    }
                }
                

                // Destroy removes the offering at the end of the frame, whichever band was
                // reached.
                Destroy(putitem.transform.GetChild(0).gameObject);       
                InventoryManager.Instance.tiptalk("邪神拿走了祭品。");
                // Cleared even for the weakest offering, so every sacrifice uses up the flag.
                Player.Instance.canxianji = 0;


            }
            else
            {
                InventoryManager.Instance.tiptalk("献祭台里空空如也。");
            }
        }
        else
        {
            InventoryManager.Instance.tiptalk("没有恢复献祭时间。");
        }
    }

    public void reproducemonster(GameObject monsterget, GameObject map)
    {
        // The copy is parented to the map and placed at the map's local origin.
        GameObject newmonster = Instantiate(monsterget);
        newmonster.transform.SetParent(map.transform);
        newmonster.transform.localPosition = Vector3.zero;
        // Instantiate gives the copy a "(Clone)" suffix; resetting the name and the first child
        // Text label shows the prefab's own name instead.
        newmonster.name = monsterget.name;
        newmonster.GetComponentInChildren<Text>().text = monsterget.name;
    }

    /// <summary>
    /// Turns a spawn index into the location text for the message; any index outside 0 to 4 yields
    /// null.
    /// </summary>
    public string judgewhere(int a)
    {
        switch (a)
        {
            case 1:
                return "西方，金";
            case 4:
                return "东方，木";
            case 0:
                return "北方，水";
            case 2:
                return "东南方，火";
            case 3:
                return "西南方，土";
        }

        return null;
    }




    public void SaveInventory()
    {
        // One record per slot in slotList order, "type*amount*json-" or "x-" when empty; an item
        // type with no case writes nothing, so later records shift against their slots on load.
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

        path = Application.persistentDataPath + "/XjForgeData.Json";//当前保存位置

        FileInfo fi = new FileInfo(path);
        // Creates or overwrites XjForgeData.Json, replacing the previous save.
        StreamWriter sw = fi.CreateText();

        sw.WriteLine(sb);
        sw.Close();
        sw.Dispose();
    }


    public void LoadInventory()
    {
        string path = string.Empty;
        string json = string.Empty;

        path = "file:///" + Application.persistentDataPath + "/XjForgeData.Json";//当前保存位置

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
        // The final element returned by Item.SplitRecords is never read as a record.
        for (int i = 0; i < array.Length - 1; i++)
        {
            // At most three pieces, so a '*' inside the JSON stays in the third piece.
            string[] arrayItem = array[i].Split('*', 3);
            // Record i maps to slotList[i]; an "x" record skips its slot and keeps the rest
            // aligned.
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
                    // A saved amount of n calls StoreItem n times on slot i with the same item
                    // object.
                    slotList[i].StoreItem(item);
                }

            }


        }



    }
}
