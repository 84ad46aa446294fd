using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The world: map tiles (tag "map", a collider, one unit apart) under their region objects, on the
/// grid that clickmanager.Wheretheplayeris names, holding the map things (MapitemUI), the people and
/// the monsters; the dungeon maps that Mapmanager instantiates. A tile's contents are written as
/// strings: "@NAME" a character, "箱子:ID,ID" a chest of items (GetfromChest), "钱袋:N" a purse,
/// anything else a map thing of that name.
/// </summary>
public partial class SceneBuilder
{
    readonly Dictionary<string, GameObject> tiles = new Dictionary<string, GameObject>();
    readonly Dictionary<string, GameObject> characterPrefabs = new Dictionary<string, GameObject>();

    void BuildWorld()
    {
        // 泥巴沟, where the player wakes.
        GameObject nibagou = Obj("泥巴沟");
        Tile(nibagou, "荒草坡", -2, 5);
        Tile(nibagou, "破茅屋", -2, 4, "稻草堆", "破箱子", "草蒲团");
        Tile(nibagou, "猎人小屋", -1, 5, "探险台");
        Tile(nibagou, "泥潭边", -3, 5);
        Tile(nibagou, "隐蔽山沟", -4, 5, "箱子:12,17,1");
        Tile(nibagou, "黄泥池", -3, 4, "黄泥洞", "泥窝");
        Tile(nibagou, "沟外小路", 0, 5);
        Tile(nibagou, "村外小道", 1, 5);
        Tile(nibagou, "崖边小路", -1, 4);
        Tile(nibagou, "崖口", -1, 3);

        // 云外村, the village.
        GameObject yunwai = Obj("云外村");
        Tile(yunwai, "村口", 2, 5, "@村长");
        Tile(yunwai, "村中大道", 3, 5, "@老婆婆", "@汤圆大爷");
        Tile(yunwai, "集市", 4, 5, "@屠三", "合成台");
        Tile(yunwai, "茶楼", 5, 5, "柜台", "@铁傀儡");
        Tile(yunwai, "茶楼暗铺", 5, 6, "@玉霞子");
        Tile(yunwai, "铁匠铺", 6, 5, "@金大锤");
        Tile(yunwai, "铁匠内院", 6, 6, "破旧的熔炉");
        Tile(yunwai, "村东小路", 7, 5);
        Tile(yunwai, "大榆树", 8, 5);
        Tile(yunwai, "榆树林", 9, 5);
        Tile(yunwai, "药铺门口", 4, 4);
        Tile(yunwai, "药师铺子", 4, 3, "老旧的丹炉");
        Tile(yunwai, "菜园外", 5, 4);
        Tile(yunwai, "菜圃", 5, 3, "菜地");
        Tile(yunwai, "牛宅大门", 3, 6);
        Tile(yunwai, "牛宅内院", 3, 7, "牛宅内门");
        Tile(yunwai, "后院", 2, 6, "钱袋:100");
        Tile(yunwai, "猎人小屋", 2, 4, "探险台");
        Road(yunwai, "南村道", 7, 4, 7, 0);

        // 废弃矿场, south of the village.
        GameObject feiqi = Obj("废弃矿场");
        Road(feiqi, "矿场小道", 7, -1, 7, -2);
        Tile(feiqi, "矿场入口", 7, -3, "@守矿老人");
        Tile(feiqi, "矿坑", 7, -4, "露天矿坑", "噬金鼠洞", "箱子:175,171,17");

        // 大荒野, north of the village.
        GameObject dahuang = Obj("大荒野");
        Road(dahuang, "荒野小道", 9, 6, 9, 10);
        Tile(dahuang, "荒野小道", 10, 10);
        Tile(dahuang, "荒野边缘", 10, 11);
        Tile(dahuang, "兽群地", 11, 11, "兽群");
        Tile(dahuang, "妖藤林", 12, 11, "青色藤蔓");
        Tile(dahuang, "林中空地", 11, 12);
        Tile(dahuang, "灵气土地", 11, 13, "野外灵地");

        // 青河溪岸, south-east of the village.
        GameObject qinghe = Obj("青河溪岸");
        Road(qinghe, "渡口小路", 8, 0, 9, 0);
        Tile(qinghe, "河岸", 9, -1, "钓鱼台");
        Tile(qinghe, "溪边", 10, -1, "水旋涡");

        // 十里荒山, east of the village, past 大榆树.
        GameObject shili = Obj("十里荒山");
        Road(shili, "荒山小道", 10, 5, 18, 5);
        Tile(shili, "荒山脚", 19, 5);
        Tile(shili, "山道", 20, 5);
        Tile(shili, "神庙", 22, 5, "供奉灵台");
        // The five altars where the 游神 of an offering appear (XianjiPanel.judgewhere).
        Tile(shili, "水灵台", 22, 6);
        Tile(shili, "金灵台", 21, 5);
        Tile(shili, "火灵台", 23, 4);
        Tile(shili, "土灵台", 21, 4);
        Tile(shili, "木灵台", 23, 5);
        Tile(shili, "寺庙", 20, 6, "@守庙僧人");
        Tile(shili, "寺庙偏殿", 20, 7, "神鬼佛像");
        Tile(shili, "山坳", 20, 4, "@黄毛小妖");
        Tile(shili, "小妖山头", 20, 3, "骸骨堆", "剑冢");
        Tile(shili, "山洞口", 19, 6, "@螣蛇");
        Tile(shili, "神秘山洞", 19, 7, "淬炼台");

        // 断崖山, below 泥巴沟: two ledges that only a jump joins (Operation.jump).
        GameObject duanya = Obj("断崖山");
        Tile(duanya, "断崖", -1, 2);
        Tile(duanya, "崖壁", -1, 1, "石跳台");
        Tile(duanya, "巨石台", -1, -1, "石跳台", "巨石");
        Tile(duanya, "崖谷", -1, -2, "箱子:179,180,181,182,183");

        // 虚空界, the void of 入神 and of the dead.
        GameObject xukong = Obj("虚空界");
        Tile(xukong, "虚无法阵", -18, 8, "@虚空灵魂", "传送法阵");
        Tile(xukong, "虚空裂隙", -19, 8);
        Tile(xukong, "虚空边缘", -17, 8);

        // Monsters come back on these tiles (managerformonster); a corpse's region counts down.
        Monsters(nibagou, 0, "沟外小路");
        Monsters(yunwai, 1, "榆树林");
        Monsters(feiqi, 1, "矿场小道");
        Monsters(dahuang, 2, "兽群地");
        Monsters(qinghe, 0, "河岸");
        Monsters(shili, 1, "山道");
        Monsters(duanya, 0, "断崖");
        Monsters(xukong, 0, "虚空边缘");

        // The pictures of the regions found by adventuring, in InventoryManager.setmap's order,
        // start hidden; the tiles themselves stay active (setcharacter places keepers on them).
        InventoryManager inv = GameObject.Find("InventoryManager").GetComponent<InventoryManager>();
        GameObject maps = Obj("地图", canvas);
        inv.currentmaps = System.Array.ConvertAll(new[] { "云外村", "废弃矿场", "大荒野", "青河溪岸", "十里荒山", "断崖山" },
            n => Txt(n + "地图", maps, n).gameObject);
        foreach (GameObject picture in inv.currentmaps)
        {
            picture.SetActive(false);
        }
        // The gate keepers InventoryManager.setcharacter brings back until they are beaten.
        inv.missioncharacter = new[] { CharacterPrefab("泥鬼"), CharacterPrefab("大黑狗"), CharacterPrefab("雪狸猫"),
            CharacterPrefab("牛家管家"), CharacterPrefab("林中小妖") };
        inv.missionmaps = new[] { tiles["泥潭边"], tiles["村东小路"], tiles["菜园外"], tiles["牛宅大门"], tiles["林中空地"] };

        player.GetComponent<Player>().maowu = tiles["破茅屋"];
        Operation op = gameManager.GetComponent<Operation>();
        op.yabi = tiles["崖壁"];
        op.jushi = tiles["巨石台"];

        XianjiPanel xj = GameObject.Find("XianjiPanel").GetComponent<XianjiPanel>();
        xj.maps = new[] { tiles["水灵台"], tiles["金灵台"], tiles["火灵台"], tiles["土灵台"], tiles["木灵台"] };
        xj.monsters = new[] { CharacterPrefab("水游神"), CharacterPrefab("金游神"), CharacterPrefab("火游神"),
            CharacterPrefab("土游神"), CharacterPrefab("木游神") };

        BuildDungeons();
    }

    /// <summary>
    /// The dungeon maps: each a prefab whose root sits at the origin, its tiles at world points
    /// around (-18, -9), where Mapmanager.tomap puts the player; the entry tile there bears the name
    /// that movetoavirtalplace tells.
    /// </summary>
    void BuildDungeons()
    {
        GameObject huangni = Obj("黄泥洞");
        Tile(huangni, "黄泥洞口", -18, -9);
        Tile(huangni, "泥牢", -17, -9, "@赤脚大夫");
        Tile(huangni, "洞底", -18, -10, "@黄泥大王");

        GameObject niuzhai = Obj("牛宅内门");
        Tile(niuzhai, "牛宅前厅", -18, -9);
        Tile(niuzhai, "正堂", -18, -10, "@牛财主");
        Tile(niuzhai, "账房", -17, -9, "箱子:13,119,120");

        // The rat holes (鼠洞) send the player to one of three tunnels; the statue takes coins.
        GameObject shijinshu = Obj("噬金鼠洞");
        Tile(shijinshu, "噬金鼠洞口", -18, -9);
        Tile(shijinshu, "鼠道", -18, -10, "鼠洞");
        Tile(shijinshu, "鼠窝", -20, -12, "鼠洞", "@噬金鼠王");
        Tile(shijinshu, "鼠仓", -16, -12, "鼠洞", "箱子:14,2,1", "金鼠雕像");
        Dataforshijingshu statue = GameObject.Find("金鼠雕像").AddComponent<Dataforshijingshu>();
        statue.maplist = new[] { tiles["鼠道"], tiles["鼠窝"], tiles["鼠仓"] };

        // The vine: the four vines slide between the upper and the lower branches (Dataformap, by
        // the player's position), and the second statue broken brings the boss to the tree top.
        GameObject tengman = Obj("青色藤蔓");
        Tile(tengman, "青色藤蔓尖端", -18, -9);
        Tile(tengman, "藤蔓分叉", -18, -10);
        Tile(tengman, "左藤", -19, -10, "长藤");
        Tile(tengman, "右藤", -17, -10, "长藤");
        Tile(tengman, "左下藤", -19, -12, "长藤", "妖树灵像");
        Tile(tengman, "右下藤", -17, -12, "长藤", "妖树灵像");
        Tile(tengman, "树顶", -18, -12);
        Dataformap dm = tengman.AddComponent<Dataformap>();
        dm.maplist = new[] { tiles["左下藤"], tiles["右下藤"], tiles["左藤"], tiles["右藤"], tiles["树顶"] };
        dm.shuyaoboss = CharacterPrefab("枯藤老妖");

        // The whirlpool: four blood-water pillars hold up the water spirit.
        GameObject xuanwo = Obj("水旋涡");
        Tile(xuanwo, "水旋中心", -18, -9);
        Tile(xuanwo, "水府", -18, -10, "血水神柱", "血水神柱", "血水神柱", "血水神柱");
        Tile(xuanwo, "水灵王座", -18, -11, "@青溪水灵");
        Dataforxueshui xs = xuanwo.AddComponent<Dataforxueshui>();
        xs.shiti = corpsePrefab;
        xs.wangzuo = tiles["水灵王座"];
        xs.shuiling = tiles["水灵王座"].GetComponentInChildren<CharacterUI>();

        GameObject niwo = Obj("泥窝");
        Tile(niwo, "泥洞穴", -18, -9);
        Tile(niwo, "泥窝深处", -18, -10, "箱子:11,127,128");

        GameObject haigu = Obj("骸骨堆");
        Tile(haigu, "白骨路", -18, -9);
        Tile(haigu, "白骨堆", -18, -10, "尸骨");

        // The sword mound: its two gates open when their keepers are beaten (Dataforcangjian).
        GameObject jianzhong = Obj("剑冢");
        Tile(jianzhong, "藏剑路", -18, -9);
        Tile(jianzhong, "剑阵外", -18, -10, "@守阵人");
        Tile(jianzhong, "剑阵入口", -18, -11, "@无名剑神");
        Tile(jianzhong, "血剑台", -18, -12, "血剑");
        jianzhong.AddComponent<Dataforcangjian>();

        Mapmanager mm = gameManager.AddComponent<Mapmanager>();
        mm.maplist = new[] { huangni, niuzhai, shijinshu, tengman, xuanwo, niwo, haigu, jianzhong };
        mm.position = Obj("副本");
        mm.operationbutton = operationButtonPrefab;
        foreach (GameObject map in mm.maplist)
        {
            Prefab(map);
        }
    }

    // ---- helpers ----

    /// <summary>A map tile at world (x, y) of its region (regions sit at the origin).</summary>
    GameObject Tile(GameObject region, string name, float x, float y, params string[] contents)
    {
        GameObject tile = At(Obj(name, region), x, y);
        tile.tag = "map";
        tile.AddComponent<BoxCollider>();
        tiles[name] = tile;
        foreach (string content in contents)
        {
            Content(tile, content);
        }
        return tile;
    }

    /// <summary>A straight road of tiles of one name, from (x0, y0) to (x1, y1) inclusive.</summary>
    void Road(GameObject region, string name, int x0, int y0, int x1, int y1)
    {
        int steps = Mathf.Max(System.Math.Abs(x1 - x0), System.Math.Abs(y1 - y0));
        for (int i = 0; i <= steps; i++)
        {
            Tile(region, name, x0 + (x1 - x0) * i / System.Math.Max(steps, 1), y0 + (y1 - y0) * i / System.Math.Max(steps, 1));
        }
    }

    void Content(GameObject tile, string content)
    {
        if (content.StartsWith("@"))
        {
            Character(content.Substring(1), tile);
            return;
        }
        string[] parts = content.Split(':');
        GameObject thing = Obj(parts[0], tile);
        thing.AddComponent<MapitemUI>().iteminmap = operationButtonPrefab;
        Txt("Text", thing, parts[0]);
        if (parts.Length > 1)
        {
            GetfromChest chest = thing.AddComponent<GetfromChest>();
            if (parts[0] == "钱袋")
            {
                chest.money = int.Parse(parts[1]);
                chest.itemarry = new int[0];
            }
            else
            {
                chest.itemarry = System.Array.ConvertAll(parts[1].Split(','), int.Parse);
            }
        }
    }

    /// <summary>A character: its row in allcharacter bears its name; its label is child 0.</summary>
    GameObject Character(string name, GameObject parent)
    {
        GameObject go = Obj(name, parent);
        CharacterUI c = go.AddComponent<CharacterUI>();
        c.AIbutton = aiButtonPrefab;
        c.shiti = corpsePrefab;
        Txt("Text", go, name);
        return go;
    }

    GameObject CharacterPrefab(string name)
    {
        GameObject prefab;
        if (!characterPrefabs.TryGetValue(name, out prefab))
        {
            prefab = Prefab(Character(name, null));
            characterPrefabs[name] = prefab;
        }
        return prefab;
    }

    /// <summary>The region's managerformonster: 野狗 on the given tiles, up to max at a time.</summary>
    void Monsters(GameObject region, int max, params string[] tileNames)
    {
        managerformonster m = region.AddComponent<managerformonster>();
        m.maxmonsternumber = max;
        m.monsterlist = new[] { CharacterPrefab("野狗") };
        m.maphavemonster = System.Array.ConvertAll(tileNames, n => tiles[n]);
    }
}
