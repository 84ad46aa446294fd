/*
 * Loads the game's fixed catalogues (maps, items, materials, seeds, skills and characters) from
 * JSON text assets in Resources during Awake, and serves linear lookups over them by id or name.
 * It also drives saving and loading: each save or load method calls the matching routine on every
 * panel singleton in one fixed order, and loading then rebuilds the scene through readgame (found
 * maps, unkilled quest monsters, idle state). Update autosaves every 60 seconds, but only once
 * cansave is true, which Loadgame and Savegameforfirst set. Loadgame also applies one-time
 * adjustments, each guarded by its own flag in MissionData.missiondic.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;


public class InventoryManager : MonoBehaviour
{
    /// <summary>
    /// Cached singleton reference; Instance fills it lazily on first access when it is still null.
    /// </summary>
    public static InventoryManager _instance;

    

    public static InventoryManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // Requires a scene object named exactly "InventoryManager" that carries this
                // component; if none exists, Find returns null and the GetComponent call throws a
                // NullReferenceException.
                _instance = GameObject.Find("InventoryManager").GetComponent<InventoryManager>();
            }
            return _instance;
        }
    }

    #region 属性
    
    //当前游戏场景
    public GameObject[] currentmaps;
    //当前场景的角色
    public GameObject[] missioncharacter;
    //当前场景的角色存放地
    public GameObject[] missionmaps;

    /// <summary>
    /// Prefab cloned by both tiptalk overloads; it must carry a Tip component, and clones are
    /// parented under tipposition.
    /// </summary>
    public GameObject Tippanel;
    public GameObject tipposition;
        

    /// <summary>
    /// One entry of maplist, holding a name and its description text; returndescription matches on
    /// name exactly.
    /// </summary>
    public struct map
    {
        public string name;
        public string mapdecribtion;
    }

    //储存普通物品信息的列表
    public List<Item> itemList;
    //储存地图信息的列表
    List<map> maplist;

    /// <summary>
    /// Characters built by ParseJsoncharacter and searched by name in GetaiByname.
    /// </summary>
    List<AI> ailist;

    //储存技能信息的列表
    List<Skill> skilllist;

    //储存材料信息的列表
    List<Item> materiallist;

    /// <summary>
    /// Seeds built by ParsetSeedJson and searched by id in GetSeedById.
    /// </summary>
    List<Seed> seedlist;
    #endregion


    //储存计时器
    float timesincesave = 0;
    /// <summary>
    /// Gates the autosave in Update; it stays false until Loadgame or Savegameforfirst sets it, so
    /// nothing is saved before a game has been loaded or created.
    /// </summary>
    public bool cansave;
    


    public void Update()
    {
        if (cansave == true)
        {
            // Frame time accumulates only while saving is enabled, so the time spent before
            // cansave is set does not count toward the first autosave.
            timesincesave += Time.deltaTime;//不断监测	
            // When the total reaches 60 it saves and resets to 0, dropping any overshoot; for
            // example 59.98 plus a 0.033 frame gives 60.013, one save, and the 0.013 is discarded.
            if (timesincesave >= 60)
            {
                Savegameforupdate();
                timesincesave = 0;
            }
        }

    }

    /// <summary>
    /// 通过id获得道具
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Item finditembyid(int id)
    {
        // Goes through the singleton rather than this instance, so a second InventoryManager would
        // still read the singleton's itemList.
        return Instance.GetItemById(id);
    }




    /// <summary>
    /// Each parser creates a new list and fills it from its own asset; none reads another's list,
    /// so their order here only sets the order of the log lines. Running in Awake fills the
    /// catalogues before other scripts' Start methods call the lookups.
    /// </summary>
    void Awake()
    {
   
        parsetjsonmap();
        ParseItemJson();
        parsetjsonskill();
        ParsetMaterialJson();
        ParsetSeedJson();
        ParseJsoncharacter();
   
    }


    /// <summary>
    /// Reads the SeedData asset and turns every element of its top-level JSON list into a Seed. A
    /// missing asset makes Resources.Load return null, and reading .text then throws; a type or
    /// quality string that is not an enum name makes Enum.Parse throw ArgumentException.
    /// </summary>
    private void ParsetSeedJson()
    {
        seedlist = new List<Seed>();
        TextAsset txtData = Resources.Load<TextAsset>("SeedData");
        string jsonStr = txtData.text;
        JSONObject jsonObject = new JSONObject(jsonStr);
        foreach (JSONObject obj in jsonObject.list)
        {
            string thetype = obj["type"].str;
            Item.ItemType type = (Item.ItemType)Enum.Parse(typeof(Item.ItemType), thetype);
            // JSON numbers come back as floats and the cast truncates toward zero, so 3.9 becomes
            // 3.
            int id = (int)obj["id"].n;
            string name = obj["name"].str;
            Item.ItemQuality quality = (Item.ItemQuality)Enum.Parse(typeof(Item.ItemQuality), obj["quality"].str);
            string description = obj["description"].str;
            int capacity = (int)obj["capacity"].n;
            int price = (int)obj["buyPrice"].n;
            int sellprice = (int)obj["sellPrice"].n;
            int planttime = (int)obj["planttime"].n;
            int achievementid = (int)obj["achievementid"].n;
            Seed thenewseed = new Seed(id, name, type, quality, description, capacity, price, sellprice, planttime, achievementid);
            seedlist.Add(thenewseed);
        }
        Debug.Log("种子解析完毕！");
    }





    /// <summary>
    /// Reads MaterialData. Every record must carry all of the material fields, including
    /// typeofmarterial, because they are parsed before the type is checked.
    /// </summary>
    private void ParsetMaterialJson()
    {

        materiallist = new List<Item>();
        TextAsset txtData = Resources.Load<TextAsset>("MaterialData");
        string jsonStr = txtData.text;
        JSONObject jsonObject = new JSONObject(jsonStr);
        foreach (JSONObject obj in jsonObject.list)
        {
            string thetype = obj["type"].str;
            Item.ItemType type = (Item.ItemType) Enum.Parse(typeof(Item.ItemType),thetype);
            int id = (int)obj["id"].n;
            string name = obj["name"].str;
            Item.ItemQuality quality = (Item.ItemQuality)Enum.Parse(typeof(Item.ItemQuality), obj["quality"].str);
            string description= obj["description"].str;
            int capacity = (int)obj["capacity"].n;
            int price= (int)obj["buyPrice"].n;
            int sellprice= (int)obj["sellPrice"].n;
            int tocompleteid= (int)obj["tocompleteid"].n;
            int iswanjian =(int) obj["iswangzhen"].n;
            int tocompletenumber = (int)obj["tocompletenumber"].n;
            int xianjizhi = (int)obj["xianjizhi"].n;
            Material.MaterialType materialtype = (Material.MaterialType)System.Enum.Parse(typeof(Material.MaterialType), obj["typeofmarterial"].str);
            // Only records whose type is Material produce an object; for any other type this null
            // is what gets added to materiallist.
            Item thenewmaterial = null;
            switch (type)
            {
                case Item.ItemType.Material:
                    thenewmaterial = new Material(id, name, type, quality, description, capacity,price,sellprice,tocompletenumber,tocompleteid, materialtype,iswanjian, xianjizhi);
                    break;
             }
            materiallist.Add(thenewmaterial);
        }
        Debug.Log("材料解析完毕！");

    }
    
       

























         /// <summary>
         /// Reads the Items asset. Fields shared by every item are parsed first, then the switch
         /// reads the extra keys that each item type needs; a type without a case here leaves
         /// thenewitem null, and that null is added to itemList.
         /// </summary>
         private void ParseItemJson()
    {

        itemList = new List<Item>();
        TextAsset txtData = Resources.Load<TextAsset>("Items");
        string jsonStr = txtData.text;
        JSONObject jsonObject = new JSONObject(jsonStr);
        foreach (JSONObject obj in jsonObject.list)
        {
            string thetype = obj["type"].str;
            Item.ItemType type = (Item.ItemType) Enum.Parse(typeof(Item.ItemType),thetype);
            int id = (int)obj["id"].n;
            string name = obj["name"].str;
            Item.ItemQuality quality = (Item.ItemQuality)Enum.Parse(typeof(Item.ItemQuality), obj["quality"].str);
            string description= obj["description"].str;
            int capacity = (int)obj["capacity"].n;
            int price= (int)obj["buyPrice"].n;
            int sellprice= (int)obj["sellPrice"].n;
            Item thenewitem = null;
            switch (type)
            {
                case Item.ItemType.Consumable:
                    thenewitem =new Consumable(id, name, type, quality, description, capacity,price,sellprice);
                    break;
                case Item.ItemType.Book:
                    int booktype = (int)obj["booktype"].n;
                    int returnid = (int)obj["returnid"].n;
                    thenewitem = new Book(id, name, type, quality, description, capacity,price,sellprice, booktype, returnid);
                    break;
                case Item.ItemType.Equipment:
                    int jingli = (int)obj["jingli"].n;
                    int lingdong = (int)obj["lingdong"].n;
                    int jingzhun = (int)obj["jingzhun"].n;
                    int huti = (int)obj["huti"].n;
                    int gedang = (int)obj["gedang"].n;
                    int kuangbao = (int)obj["kuangbao"].n;
                    int isspecial = (int)obj["isspecial"].n;
                    Equipment.EquipmentType equipType = (Equipment.EquipmentType)System.Enum.Parse(typeof(Equipment.EquipmentType), obj["equipType"].str);
                    Equipment.EquipmentPinJi equipPinJi = (Equipment.EquipmentPinJi)System.Enum.Parse(typeof(Equipment.EquipmentPinJi), obj["equipPinJi"].str);
                    thenewitem = new Equipment(id, name, type, quality, description, capacity, price, sellprice, jingli, lingdong, jingzhun, huti, gedang, kuangbao, equipType, equipPinJi, isspecial);
                    break;
                case Item.ItemType.LinggenEquipment:
                    // LinggenEquipment reuses the six equipment stat keys and adds the content and
                    // leixing keys.
                    int shuxing1 = (int)obj["jingli"].n;
                    int shuxing2 = (int)obj["lingdong"].n;
                    int shuxing3 = (int)obj["jingzhun"].n;
                    int shuxing4 = (int)obj["huti"].n;
                    int shuxing5 = (int)obj["gedang"].n;
                    int shuxing6 = (int)obj["kuangbao"].n;
                    int shuxing7 = (int)obj["content"].n;
                    // The grade (dengji) is rolled at random, not read from the JSON. Only the
                    // category (leixing) comes from data.
                    linggen.linggendengji thedengji =randomlinggendengji();
                    linggen.linggenleixing theleixing = (linggen.linggenleixing)System.Enum.Parse(typeof(linggen.linggenleixing), obj["leixing"].str);
                    thenewitem = new linggen(id, name, type, quality, description, capacity, price, sellprice, shuxing1, shuxing2, shuxing3, shuxing4, shuxing5, shuxing6, thedengji, theleixing,shuxing7);
                    break;
                case Item.ItemType.Pet:
                    int addwudao = (int)obj["wudao"].n;
                    int addmingwu = (int)obj["mingwu"].n;
                    int addfuyun = (int)obj["fuyun"].n;
                    int addcaiyuan = (int)obj["caiyuan"].n;
                    int addgongsu = (int)obj["gongsu"].n;
                    int addyanzhi = (int)obj["yanzhi"].n;
                    // The Pet constructor receives caiyuan before fuyun and yanzhi before gongsu,
                    // which is not the order the keys are read in above.
                    thenewitem = new Pet(id, name, type, quality, description, capacity, price, sellprice, addwudao, addmingwu, addcaiyuan, addfuyun, addyanzhi, addgongsu);
                    break;
                case Item.ItemType.Fabao:
                    int jingli1 = (int)obj["jingli"].n;
                    int lingdong1= (int)obj["lingdong"].n;
                    int jingzhun1= (int)obj["jingzhun"].n;
                    int huti1= (int)obj["huti"].n;
                    int gedang1= (int)obj["gedang"].n;
                    int kuangbao1= (int)obj["kuangbao"].n;
                    int dengji1 = (int)obj["dengji"].n;
                    Fabao.EquipmentPinJi equipPinJi1= (Fabao.EquipmentPinJi)System.Enum.Parse(typeof(Fabao.EquipmentPinJi), obj["equipPinJi"].str);
                    thenewitem = new Fabao(id, name, type, quality, description, capacity, price, sellprice, jingli1, lingdong1, jingzhun1, huti1, gedang1, kuangbao1, equipPinJi1, dengji1);
                    break;
              }
            itemList.Add(thenewitem);
         
        }
        Debug.Log("道具解析完毕！");
    }





    /// <summary>
    /// Reads SkillData and builds one Skill per record. Every record must supply all of the stat,
    /// layer, growth, cooldown, Hp/Mp and move-name keys, since there is no per-type branch.
    /// </summary>
    void parsetjsonskill()
    {
        skilllist = new List<Skill>();
        TextAsset txtData = Resources.Load<TextAsset>("SkillData");
        string jsonStr = txtData.text;
        JSONObject jsonObject = new JSONObject(jsonStr);
        foreach (JSONObject obj in jsonObject.list)
        {
            string thetype = obj["type"].str;
            Item.ItemType type = (Item.ItemType)Enum.Parse(typeof(Item.ItemType), thetype);
            int price = (int)obj["buyPrice"].n;
            int sellprice = (int)obj["sellPrice"].n;
            int id = (int)obj["id"].n;
            string name = obj["name"].str;
            Item.ItemQuality quality = (Item.ItemQuality)Enum.Parse(typeof(Item.ItemQuality), obj["quality"].str);
            string description = obj["description"].str;
            int capacity = (int)obj["capacity"].n;
            int shuxing1 = (int)obj["jingli"].n;
            int shuxing2 = (int)obj["lingdong"].n;
            int shuxing3 = (int)obj["jingzhun"].n;
            int shuxing4 = (int)obj["huti"].n;
            int shuxing5 = (int)obj["gedang"].n;
            int shuxing6 = (int)obj["kuangbao"].n;
            int shuxing7 = (int)obj["maxcengshu"].n;
            int shuxing8 = (int)obj["chengzhang"].n;
            int shuxing9 = (int)obj["cd"].n;
            int shuxing10 = (int)obj["Hp"].n;
            int shuxing11 = (int)obj["Mp"].n;
            string shuxing12 = obj["zhaoshiname"].str;
            string shuxing13 = obj["zhaoshides"].str;
            Skill.SkillType skillType = (Skill.SkillType)System.Enum.Parse(typeof(Skill.SkillType), obj["skilltype"].str);
            // Argument order differs from read order: after cd comes the move name (shuxing12),
            // then Hp and Mp, and the move description goes last.
            Skill thenewskill = new Skill(id, name, type, quality, description, capacity, price, sellprice, shuxing1, shuxing2, shuxing3, shuxing4, shuxing5, shuxing6, skillType, shuxing7, shuxing8, shuxing9,shuxing12,shuxing10,shuxing11,shuxing13);
            skilllist.Add(thenewskill);
        }
        Debug.Log("技能解析完毕");

    }

    /// <summary>
    /// Splits a fixed comma string and logs it three ways. With the four parts shown it logs
    /// "12,23,34,45,", then "45", then "12,23,34,45,-1,-1,-1,", because the seven-slot array keeps
    /// -1 in every slot the loop does not fill.
    /// </summary>
    void test()
    {
        string incoming = "12,23,34,45";
        string[] temp = incoming.Split(',');

        string c = string.Empty;
        foreach (string a in temp)
        {
            c = c + a + ",";
        }
        Debug.Log(c);

        Debug.Log(temp[temp.Length - 1]);

         c = string.Empty;

        int[] atemp = new int[] { -1, -1, -1, -1, -1, -1, -1 };
        for(int i = 0; i < temp.Length; i++)
        {
            atemp[i] = int.Parse(temp[i]);
        }
        foreach (int i in atemp)
        {
            c = c + i + ",";
        }
        Debug.Log(c);
    }
    /// <summary>
    /// Reads the allcharacter asset and builds one AI per record; every record is treated the same
    /// way, whatever its AItype.
    /// </summary>
    void ParseJsoncharacter()
    {

        ailist = new List<AI>();
        TextAsset txtData = Resources.Load<TextAsset>("allcharacter");
        string jsonStr = txtData.text;
        JSONObject jsonObject = new JSONObject(jsonStr);
        foreach (JSONObject obj in jsonObject.list)
        {
            string name = obj["name"].str;
            AI.AItype type = (AI.AItype) Enum.Parse(typeof(AI.AItype),obj["type"].str);
            string description= obj["description"].str;
            int id = (int)obj["id"].n;
            string talkcontent= obj["hudongcontent"].str;
            AI thenewitem = null;
            
                int jingli = (int)obj["jingli"].n;
                    int lingdong = (int)obj["lingdong"].n;
                    int jingzhun = (int)obj["jingzhun"].n;
                    int huti = (int)obj["huti"].n;
                    int gedang = (int)obj["gedang"].n;
                    int kuangbao = (int)obj["kuangbao"].n;
                    int maxhp = (int)obj["maxhp"].n;
                    int maxmp = (int)obj["maxmp"].n;
                    float attackspeed = obj["attackspeed"].n;
                    int canattacked = (int)obj["canattacked"].n;
                    int thejinjie = (int)obj["thejinjie"].n;
                    int dengji = (int)obj["dengji"].n;

                    string theitem =  obj["arryofitem"].str;

                    // arryofitem is a comma-separated list of integers, for example "3,7,12"
                    // becomes {3, 7, 12}. An empty string or a trailing comma yields an empty
                    // piece, and int.Parse throws FormatException on it.
                    string[] theitemarry = theitem.Split(',');

                    int[] theitemarrynumber = new int[theitemarry.Length];
                    for (int i = 0; i < theitemarry.Length; i++)
                    {
                        theitemarrynumber[i] = int.Parse(theitemarry[i]);
                    }

                 // Parsed the same way as arryofitem, with the same rule against empty pieces.
                 string thematerial = obj["arryofmaterial"].str;
                string[] thematerialarry = thematerial.Split(',');
                int[] thematerialarrynumber = new int[thematerialarry.Length];
                for (int i = 0; i < thematerialarry.Length; i++)
                {
                    thematerialarrynumber[i] = int.Parse(thematerialarry[i]);
                }

            thenewitem = new AI(id, name, type, description,jingli,lingdong,huti,gedang,kuangbao,jingzhun,maxhp,maxmp,attackspeed,talkcontent, canattacked,thejinjie,theitemarrynumber,thematerialarrynumber,dengji);
                    ailist.Add(thenewitem);
            // Logs each character's name as it is added.
            Debug.Log(thenewitem.Name + "\n");
         
        }
        Debug.Log("人物解析完毕");
    }
    /// <summary>
    /// Reads the mapdecribtion asset into name/description pairs; duplicate names are all kept, but
    /// returndescription only ever sees the first one.
    /// </summary>
    void parsetjsonmap()
    {
        maplist = new List<map>();
        TextAsset txtData = Resources.Load<TextAsset>("mapdecribtion");
        string jsonStr = txtData.text;
        JSONObject jsonObject = new JSONObject(jsonStr);
        foreach (JSONObject obj in jsonObject.list)
        {
            string name = obj["name"].str;
            string description= obj["description"].str;
            map themap;
            themap.name = name;
            themap.mapdecribtion = description;
            maplist.Add(themap);
        }
   
    } 


    /// <summary>
    /// Linear scan for the first map whose name equals the argument exactly (case-sensitive); when
    /// nothing matches, including on a null argument, it returns a fixed fallback sentence instead
    /// of null.
    /// </summary>
    public string returndescription(string a)
{
    foreach(map b in maplist)
    {
        if (b.name == a)
        {
                return b.mapdecribtion;
        }
    }
    return "这里的景色还是原来的模样，一点都没有变化。";
}
    



    #region 从列表里找到符合id的物品

    /// <summary>
    /// 从列表里找到符合id的物品
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Item GetItemById(int id)
    {
        // Linear search that returns the first item with a matching ID, or null when none matches;
        // the other id getters below follow the same pattern over their own lists.
        foreach (Item item in itemList)
        {
            if (item.ID == id)
                return item;
        }
        return null;
    }

    public Item GetMaterialById(int id)
    {
        foreach (Item item in materiallist)
        {
            if (item.ID == id)
                return item;
        }
        return null;
    }
    /// <summary>
    /// Returns the Seed typed as Item; callers have to cast it to reach fields specific to Seed.
    /// </summary>
    public Item GetSeedById(int id)
    {
        foreach (Item item in seedlist)
        {
            if (item.ID == id)
                return item;
        }
        return null;
    }


    public Item GetskillById(int id)
    {
        foreach (Item item in skilllist)
        {
            if (item.ID == id)
                return item;
        }
        return null;
    }
    /// <summary>
    /// 根据名字找到技能
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public Item GetskillByName(string name)
    {
        // The name comparison is exact and case-sensitive, and the first match wins.
        foreach (Item item in skilllist)
        {
            if (item.Name == name)
                return item;
        }
        return null;
    }
    #endregion
    public AI GetaiByname(string thename)
    {
        // Returns the first character with exactly this name, or null.
        foreach (AI item in ailist)
        {
            if (item.Name == thename)
                return item;
        }
        return null;
    }

    void tellmetheitemname()
    {
        foreach (Item item in itemList)
        {
            Debug.Log(item.Name);
            
        }
    }
   
    /// <summary>
    /// Rebuilds the scene from the current in-memory state: it shows discovered maps, respawns
    /// quest monsters that have not been killed, returns the player to idle at the stored position,
    /// and then calls Award.updateforgenxin. reproducemonster always instantiates, so each call
    /// adds another copy of every unkilled monster.
    /// </summary>
    public void readgame()
    {
        setmap();
        setcharacter();
        setidle();
         Award.Instance.updateforgenxin();
    }

    /// <summary>
    /// Same save sequence as Savegame, used by the autosave in Update; it differs only in its
    /// shorter message and in having no debug log.
    /// </summary>
    public void Savegameforupdate()
    {
        Knapsack.Instance.Saveplayerdata();
        Knapsack.Instance.Newsavemission();
        Knapsack.Instance.SaveInventory();
        Forge.Instance.SaveInventory();
        CharacterPanel.Instance.SaveInventory();
        DzForge.Instance.SaveInventory();
        linggenpanel.Instance.SaveInventory();
        Skillpanel.Instance.SaveInventorySkill();
        Vendor.Instance.SaveInventory();
        Chest.Instance.SaveInventory();
        Plantpanel.Instance.SaveInventory();
        HechengPanel.Instance.SaveInventory();
        Chest1.Instance.SaveInventory();
        CuilianPanel.Instance.SaveInventory();
        XianjiPanel.Instance.SaveInventory();
        clickmanager.Instance.talkfunction("已存！");

    }

    /// <summary>
    /// Saves player data and missions through Knapsack first, then each panel in a fixed order;
    /// Loadgame reads them back in the same order.
    /// </summary>
    public void Savegame()
    {
        Knapsack.Instance.Saveplayerdata();
        Knapsack.Instance.Newsavemission();
        Knapsack.Instance.SaveInventory();
        Forge.Instance.SaveInventory();
        CharacterPanel.Instance.SaveInventory();
        DzForge.Instance.SaveInventory();
        linggenpanel.Instance.SaveInventory();
        Skillpanel.Instance.SaveInventorySkill();
        Vendor.Instance.SaveInventory();
        Chest.Instance.SaveInventory();
        Plantpanel.Instance.SaveInventory();
        HechengPanel.Instance.SaveInventory();
        Chest1.Instance.SaveInventory();
        CuilianPanel.Instance.SaveInventory();
        XianjiPanel.Instance.SaveInventory();
        clickmanager.Instance.talkfunction("储存完毕!","yellow");
        Debug.Log((int) Player.Instance.myjingjie);
    }

    /// <summary>
    /// Reads every store in the same order Savegame writes them, and only after all loads calls
    /// readgame, so the scene is rebuilt from the loaded data.
    /// </summary>
    public void Loadgame()
    {
        Knapsack.Instance.Loadplayerdata();
        Knapsack.Instance.Newreadmission();
        Knapsack.Instance.LoadInventory();
        Forge.Instance.LoadInventory();
        CharacterPanel.Instance.LoadInventory();
        DzForge.Instance.LoadInventory();
        linggenpanel.Instance.LoadInventory();
        Skillpanel.Instance.LoadInventorySkill();
        Vendor.Instance.LoadInventory();
        Chest.Instance.LoadInventory();
        Plantpanel.Instance.LoadInventory();
        HechengPanel.Instance.LoadInventory();
        Chest1.Instance.LoadInventory();
        CuilianPanel.Instance.LoadInventory();
        XianjiPanel.Instance.LoadInventory();
        readgame();
        clickmanager.Instance.talkfunction("读取完毕!", "yellow");
        // Autosave is enabled only once loading has finished.
        cansave = true;
        // One-time pass: when the flag is 0 it caps the resources and recomputes duan, then sets
        // the flag to 1 so the pass never repeats for this save.
        if(MissionData.Instance.missiondic["istiandaochengfa"] == 0)
        {
            tiandaochengfa();
            huodejingjie();
            MissionData.Instance.missiondic["istiandaochengfa"] = 1;
        }
        // Runs on every load; it keeps its own flag, so its reward is granted at most once per
        // save.
        tiandaochengfaforupdate();
    }

    /// <summary>
    /// Writes the initial save for a new game and then enables autosave.
    /// </summary>
    public void Savegameforfirst()
    {
        Knapsack.Instance.Saveplayerdata();
        Knapsack.Instance.Newsavemission();
        Knapsack.Instance.SaveInventory();
        Forge.Instance.SaveInventory();
        CharacterPanel.Instance.SaveInventory();
        DzForge.Instance.SaveInventory();
        linggenpanel.Instance.SaveInventory();
        Skillpanel.Instance.SaveInventorySkill();
        Vendor.Instance.SaveInventory();
        Chest.Instance.SaveInventory();
        Plantpanel.Instance.SaveInventory();
        HechengPanel.Instance.SaveInventory();
        Chest1.Instance.SaveInventory();
        CuilianPanel.Instance.SaveInventory();
        XianjiPanel.Instance.SaveInventory();
        clickmanager.Instance.talkfunction("初始化完毕!", "yellow");
        cansave = true;
    }




    /// <summary>
    /// Nothing is read back here; readgame rebuilds the scene from the state that was just saved
    /// from memory.
    /// </summary>
    public void loadgamefirst()
    {
        Savegameforfirst();
        readgame();
    }

    /// <summary>
    /// 随机等级
    /// </summary>
    /// <returns></returns>
    public linggen.linggendengji randomlinggendengji()
    {
        // Unity's int Random.Range excludes its upper bound, so a is 1 to 6 with equal chance,
        // each value maps to one grade, and the default branch is never reached.
        int a = UnityEngine.Random.Range(1, 7);
        linggen.linggendengji te ;
        switch (a)
        {
            case 1:te = linggen.linggendengji.shinian; break;
            case 2: te = linggen.linggendengji.bainian; break;
            case 3: te = linggen.linggendengji.qiannian; break;
            case 4: te = linggen.linggendengji.wangnian; break;
            case 5: te = linggen.linggendengji.shanggu; break;
            case 6: te = linggen.linggendengji.tiandi; break;
            default:te = linggen.linggendengji.shinian; break;
        }
        return te;
    }

    /// <summary>
    /// Compares the network time with the stored Player.currenttime. Both strings go through
    /// Convert.ToDateTime, which follows the current culture and throws FormatException on text it
    /// cannot parse; the stored time is parsed even when the network time failed.
    /// </summary>
    void counttime()
    
        {
        int te = 0;
        string nowtime = Nettime.Instance.readtimetodata();
        DateTime now = Convert.ToDateTime(nowtime);
        DateTime saveday = Convert.ToDateTime(Player.Instance.currenttime);
        
        // This exact string is how Nettime's result is treated as "no network time"; the gap then
        // stays 0.
        if (nowtime == "1/1/1970 8:00:00 AM")
        {clickmanager.Instance.talkfunction("网络问题，获取不到当前时间。", "red");
            
        }
        else 
        {
            // The elapsed whole seconds, truncated: saved at 10:00:00 and now 10:30:00 gives 1800;
            // a clock that is behind the saved time gives a negative number.
            te = (int)now.Subtract(saveday).TotalSeconds;

        }


    clickmanager.Instance.talkfunction("现在时间:" + nowtime+ "\n上次登录时间:" +Player.Instance.currenttime+ "\n间隔:" + te);
    }



    /// <summary>
    /// Grants idle rewards according to Player.state; index is split into blocks of 15 (count =
    /// index / 15), and at most one state branch can match.
    /// </summary>
    void awardbyidle(int index)
    {
        int count = 0;
        if (Player.Instance.state == Player.zhuantaiputong.dagong)
        {
            count = index / 15;
            // Working pays count blocks at the player's basiccaiyuan rate through
            // Award.awardmoneyall.
            Award.Instance.awardmoneyall(count,  Player.Instance.basiccaiyuan);

            
        }

        if (Player.Instance.state == Player.zhuantaiputong.wakuang)
        {
            count = index / 15;
            // Tiered rate with truncation: index 3000 gives count 200, 0.006 × 200 = 1.2, so 1
            // reward; index 15000 gives count 1000, 0.004 × 1000 = 4 rewards. Fewer than 167
            // blocks yields none.
            if (count < 240)
            {
                count = (int)(0.006f * count);
            }
            else if (count < 960)
            {
                count = (int)(0.005f * count);
            }
            else
            {
                count = (int)(0.004f * count);
            }
            // Each reward draws from this fixed id array through Award.getmaterial; the same tier
            // rule applies in the branches below, each with its own reward call.
            int[] sure= new int[] { 5, 6,20,21};
            for (int i = 0; i < count; i++)
            {
                Award.Instance.getmaterial(sure);
            }
        }


        if (Player.Instance.state == Player.zhuantaiputong.caiyao)
        {
            count = index / 15;
            if (count < 240)
            {
                count = (int)(0.006f * count);
            }
            else if (count < 960)
            {
                count = (int)(0.005f * count);
            }
            else
            {
                count = (int)(0.004f * count);
            }
            int[] sure = new int[] { 1, 2, 3,4, 5, 6, 7, 8 };
            for (int i = 0; i < count; i++)
            {
                Award.Instance.getmaterialseed(sure);
            }
        }


        if (Player.Instance.state == Player.zhuantaiputong.diaoyu)
        {
            count = index / 15;
            if (count < 240)
            {
                count = (int)(0.006f * count);
            }
            else if (count < 960)
            {
                count = (int)(0.005f * count);
            }
            else
            {
                count = (int)(0.004f * count);
            }
            for (int i = 0; i < count; i++)
            {
                // Fishing passes the fixed pair 46 and 50 to getorematerial once per reward.
                Award.Instance.getorematerial(46, 50);
            }
        }



        if (Player.Instance.state == Player.zhuantaiputong.hunt)
        {
            count = index / 15;
            if (count < 240)
            {
                count = (int)(0.006f * count);
            }
            else if (count < 960)
            {
                count = (int)(0.005f * count);
            }
            else
            {
                count = (int)(0.004f * count);
            }
            int[] sure = new int[] { 8, 10, 11, 13, 14, 17, 22, 24, 26,27,30,31,33};
            for (int i = 0; i < count; i++)
            {
                Award.Instance.awardmaterialbyarry(sure);
            }
        }

        if (Player.Instance.state == Player.zhuantaiputong.tuna)
        {
            count = index / 15;
            // Breathing practice grants count × (basicmingwu + basicwudao) spirit energy; for
            // example 10 blocks with 3 + 2 gives 50.
            int jisuan = count * (Player.Instance.basicmingwu + Player.Instance.basicwudao);
            Award.Instance.awardshuxing("灵气", jisuan);
        }
       
    }


    /// <summary>
    /// Stores the network time as Player.currenttime for counttime to compare later; on the failure
    /// string the previous value is left unchanged.
    /// </summary>
    void settime()
    {
        string nowtime = Nettime.Instance.savetimetodata();
        if (nowtime == "1/1/1970 8:00:00 AM")
        {
            clickmanager.Instance.talkfunction("没有获取到网络,不记录储存时间。","red");
        }
        else
        {
            Player.Instance.currenttime = nowtime;
            clickmanager.Instance.talkfunction("储存的时间是："+Player.Instance.currenttime, "blue");
        }
    }
    #region 设置地图状况 

    /// <summary>
    /// 储存地图状况
    /// </summary>
    public void setmap()
    {
        if (MissionData.Instance.judgemission("isfindyunwai"))
        { currentmaps[0].SetActive(true); }
        if (MissionData.Instance.judgemission("isfindfeiqi"))
        { currentmaps[1].SetActive(true); }
        if (MissionData.Instance.judgemission("isfinddahuang"))
        { currentmaps[2].SetActive(true); }
        if (MissionData.Instance.judgemission("isfindqinghe"))
        { currentmaps[3].SetActive(true); }
        if (MissionData.Instance.judgemission("isfindshili"))
        { currentmaps[4].SetActive(true); }
        if (MissionData.Instance.judgemission("isfingxuanya"))
        { currentmaps[5].SetActive(true); }


    }
    #endregion
    #region 设置状态

    /// <summary>
    /// Forces the idle state and moves the player view to the stored currentpositon through
    /// clickmanager.
    /// </summary>
    public void setidle()
    {
        Player.Instance.state = Player.zhuantaiputong.idle;
        clickmanager.Instance.simulationmove(Player.Instance.currentpositon);

    }
    #endregion



    #region 设置存储的角色
    /// <summary>
    /// 保存已经检察了的人物
    /// </summary>
    public void setcharacter()
    {
        if (MissionData.Instance.judgemission("iskillnigui") == false)
        { reproducemonster(missioncharacter[0],missionmaps[0]); }
        if (MissionData.Instance.judgemission("iskilldog") == false)
        { reproducemonster(missioncharacter[1], missionmaps[1]); }
        if (MissionData.Instance.judgemission("iskillguanjia") == false)
        { reproducemonster(missioncharacter[3], missionmaps[3]); }
        if (MissionData.Instance.judgemission("iskilllimao") == false)
        { reproducemonster(missioncharacter[2], missionmaps[2]); }
        if (MissionData.Instance.judgemission("iskillperi") == false)
        { reproducemonster(missioncharacter[4], missionmaps[4]); }
        

    }
    

    /// <summary>
    /// Spawns a tip panel at the origin of tipposition and hands it the text and colour; each call
    /// creates a new object.
    /// </summary>
    public void tiptalk(string content, string color)
    {
        GameObject alert = Instantiate(Tippanel);
        alert.transform.SetParent(tipposition.transform);
        alert.transform.localPosition = Vector3.zero;
        alert.GetComponent<Tip>().gettalk(content, color);
    }

    /// <summary>
    /// Same as the overload above, with the colour fixed to white.
    /// </summary>
    public void tiptalk(string content)
    {
        GameObject alert = Instantiate(Tippanel);
        alert.transform.SetParent(tipposition.transform);
        alert.transform.localPosition = Vector3.zero;
        alert.GetComponent<Tip>().gettalk(content,"white");

    }

    /// <summary>
    /// Clones the monster prefab under the map at local zero. Renaming the clone removes the
    /// "(Clone)" suffix Unity adds, so lookups by name see the prefab's name, and the label in its
    /// children shows that name; a prefab with no Text child makes the last line throw.
    /// </summary>
    public void reproducemonster(GameObject monsterget,GameObject map)
    {
        GameObject smonster = Instantiate(monsterget);
        smonster.transform.SetParent(map.transform);
        smonster.transform.localPosition = Vector3.zero;
        smonster.name = monsterget.name;
        smonster.GetComponentInChildren<Text>().text = monsterget.name ;

    }

    /// <summary>
    /// Sets duan from the realm: realm 0 gives 0, Lianti 10, Lianqi 20, Zhuji 30; any other realm
    /// leaves duan unchanged. iscanshengji is set to 1 in every case.
    /// </summary>
    public void huodejingjie()
    {
        if(Player.Instance.myjingjie == 0)
        {
            Player.Instance.duan = 0;
            
        }
        else if(Player.Instance.myjingjie == Player.Jingjie.Lianti)
        {
            Player.Instance.duan = 10;
        }
       if(Player.Instance.myjingjie == Player.Jingjie.Lianqi)
        {
            Player.Instance.duan = 20;
        }
        if(Player.Instance.myjingjie == Player.Jingjie.Zhuji)
        {
            Player.Instance.duan = 30;
        }
        Player.Instance.iscanshengji = 1;
    }

    /// <summary>
    /// Rolls chance in 0–99 and picks the tier from the money argument, but the loss is a share of
    /// the current coinAmount. For example, money 45000 gives a 40% chance to lose 20%, so 50000
    /// coins drop by 10000; 20000–29999 gives a 20% chance to lose 10%, and 5000 or less never
    /// loses anything.
    /// </summary>
    public void touqian(int money)
    {
        int chance = UnityEngine.Random.Range(0, 100);
        if(money >= 40000)
        {
            if(40 > chance)
            {
                int temoney = (int)(0.2f * Player.Instance.coinAmount);
                Player.Instance.coinAmount -= temoney;
                clickmanager.Instance.talkfunction("你离开的时候，被别的修真者夺走了"+ temoney + "的碎灵石。", "red");
            }
        }
        else if (money >= 30000)
        {
            if (30 > chance)
            {
                int temoney = (int)(0.2f * Player.Instance.coinAmount);
                Player.Instance.coinAmount -= temoney;
                clickmanager.Instance.talkfunction("你离开的时候，被别的修真者夺走了" + temoney + "的碎灵石。", "red");
            }
        }
        else if (money >= 20000)
        {
            if (20 > chance)
            {
                int temoney = (int)(0.1f * Player.Instance.coinAmount);
                Player.Instance.coinAmount -= temoney;
                clickmanager.Instance.talkfunction("你离开的时候，被别的修真者夺走了" + temoney + "的碎灵石。", "red");
            }
        }
        else if (money >= 10000)
        {
            if (10 > chance)
            {
                int temoney = (int)(0.1f * Player.Instance.coinAmount);
                Player.Instance.coinAmount -= temoney;
                clickmanager.Instance.talkfunction("你离开的时候，被别的修真者夺走了" + temoney + "的碎灵石。", "red");
            }
        }
        else if (money > 5000)
        {
            if (1 > chance)
            {
                int temoney = (int)(0.2f * Player.Instance.coinAmount);
                Player.Instance.coinAmount -= temoney;
                clickmanager.Instance.talkfunction("你离开的时候，被别的修真者夺走了" + temoney + "的碎灵石。", "red");
            }
        }
    }

    /// <summary>
    /// The one-time 天道 weakening of BaiKe.tiandao (Loadgame, flag "istiandaochengfa"): money,
    /// spirit energy and combat experience over 10000, the most the open realms ask for, fall to
    /// 10000.
    /// </summary>
    public void tiandaochengfa()
    {
        clickmanager.Instance.talkfunction("天道降临，审视修真者的数据。", "yellow");
        if (Player.Instance.coinAmount > 10000)
        {
            clickmanager.Instance.talkfunction("天道削去了你" + (Player.Instance.coinAmount - 10000) + "的碎灵石。", "red");
            // Coins are reset through the CoinAmount property, while the checks and the other two
            // resets use plain fields.
            Player.Instance.CoinAmount = 10000;
        }
        if (Player.Instance.lingyuan > 10000)
        {
            clickmanager.Instance.talkfunction("天道削去了你" + (Player.Instance.lingyuan - 10000) + "点灵气。", "red");
            Player.Instance.lingyuan = 10000;
        }
        if (Player.Instance.shizhanglilian > 10000)
        {
            clickmanager.Instance.talkfunction("天道削去了你" + (Player.Instance.shizhanglilian - 10000) + "点实战历练。", "red");
            Player.Instance.shizhanglilian = 10000;
        }
    }

    /// <summary>
    /// One-time grant per save, guarded by isgetgenxin3: it re-enables iscanshengji, sets the flag,
    /// and stores item id 169 in the knapsack.
    /// </summary>
    public void tiandaochengfaforupdate()
    {
        if(MissionData.Instance.missiondic["isgetgenxin3"]==0)
        {
            Player.Instance.iscanshengji = 1;
            MissionData.Instance.missiondic["isgetgenxin3"] = 1;
            clickmanager.Instance.talkfunction("天道洗净了你武道上的停顿,可以正常开始修炼。","yellow");
            Knapsack.Instance.StoreItem(169);
            clickmanager.Instance.talkfunction("你获得了一个灵气礼包。", "yellow");
        }
    }
    #endregion
}
