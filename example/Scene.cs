using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds, in code, what the Unity editor's scene and prefabs held, in its plainest working form:
/// the objects the scripts find by name or tag, the singletons' objects, the wired inspector fields,
/// the prefabs they instantiate (kept out of the scene) and the world of map tiles (World.cs).
/// Call Build between SceneHost.BeginLoad and SceneHost.EndLoad.
/// </summary>
public partial class SceneBuilder
{
    // What the session reads: the story logs, the tip anchor and the things of the current tile.
    public readonly List<Text> Logs = new List<Text>();
    public GameObject tipposition;
    public GameObject thingsparent;

    // The prefabs.
    public GameObject itemPrefab, tooltipPrefab, itemButtonPrefab, askPanelPrefab, skillButtonPrefab,
        operationButtonPrefab, aiButtonPrefab, corpsePrefab, tipPrefab, skillItemPrefab;

    // Objects that inspector fields point at.
    GameObject canvas, player, gameManager, dantianslot;
    Text story, mainmap, mapdescription;
    GameObject scrollbar;
    Controlpanel controlpanel;

    public static SceneBuilder Build()
    {
        SceneBuilder b = new SceneBuilder();
        b.BuildPrefabs();
        b.BuildUI();
        b.BuildWorld();
        return b;
    }

    // ---- helpers ----

    static GameObject Obj(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        return go;
    }

    static GameObject At(GameObject go, float x, float y, float z = 0f)
    {
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static Text Txt(string name, GameObject parent, string text = "")
    {
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>A Button with its label as child "Text".</summary>
    static GameObject Btn(string name, GameObject parent, string label)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Button>();
        Txt("Text", go, label);
        return go;
    }

    /// <summary>A panel toggled through its CanvasGroup: alpha 1 open, 0 closed.</summary>
    static GameObject Panel(string name, GameObject parent, bool open = false)
    {
        GameObject go = Obj(name, parent);
        CanvasGroup cg = go.AddComponent<CanvasGroup>();
        cg.alpha = open ? 1 : 0;
        cg.blocksRaycasts = open;
        return go;
    }

    static GameObject Prefab(GameObject go)
    {
        SceneHost.MakePrefab(go);
        return go;
    }

    /// <summary>A slot of the item kind T, with the item, tooltip and button prefabs it instantiates.</summary>
    T NewSlot<T>(GameObject parent, string name = "Slot") where T : Slot
    {
        T s = Obj(name, parent).AddComponent<T>();
        s.itemPrefab = itemPrefab;
        s.tooltipprefab = tooltipPrefab;
        s.itembutton = itemButtonPrefab;
        return s;
    }

    List<T> NewSlots<T>(GameObject parent, int count) where T : Slot
    {
        List<T> list = new List<T>();
        for (int i = 0; i < count; i++)
        {
            list.Add(NewSlot<T>(parent));
        }
        return list;
    }

    // ---- prefabs ----

    void BuildPrefabs()
    {
        // Operation button: map things, dungeon exits and artifact functions.
        operationButtonPrefab = Prefab(Btn("operationbutton", null, ""));

        // Move/shortcut button (ItemButton.buttonforskill, Itemmanager.shiyongbutton).
        skillButtonPrefab = Btn("skillbutton", null, "");
        skillButtonPrefab.AddComponent<SkillCD>();
        Prefab(skillButtonPrefab);

        // AskPanel: confirm, cancel and the message, as children 0, 1 and 2.
        askPanelPrefab = Obj("AskPanel");
        Btn("确定", askPanelPrefab, "确定");
        Btn("取消", askPanelPrefab, "取消");
        Txt("Text", askPanelPrefab, "确定吗？");
        Prefab(askPanelPrefab);

        // Item button of the tooltips.
        itemButtonPrefab = Btn("ItemButton", null, "");
        ItemButton ib = itemButtonPrefab.AddComponent<ItemButton>();
        ib.buttonforskill = skillButtonPrefab;
        ib.foryichoice = askPanelPrefab;
        Prefab(itemButtonPrefab);

        // Tooltip: its text as child 0 and the button row as child 1.
        tooltipPrefab = Obj("提示信息块");
        tooltip tt = tooltipPrefab.AddComponent<tooltip>();
        tt.showdescrition = Txt("Text", tooltipPrefab);
        Obj("buttons", tooltipPrefab);
        Prefab(tooltipPrefab);

        // Item: the name as its own Text, the amount as child 0's Text.
        itemPrefab = Obj("Item");
        itemPrefab.AddComponent<Text>();
        itemPrefab.AddComponent<ItemUI>();
        itemPrefab.AddComponent<fabaofunction>().funbutton = operationButtonPrefab;
        Txt("Amount", itemPrefab);
        Prefab(itemPrefab);

        // A learned skill in the skill panel.
        skillItemPrefab = Obj("skillitem");
        SkilitemUI si = skillItemPrefab.AddComponent<SkilitemUI>();
        si.tooltipprefab = tooltipPrefab;
        si.itembutton = itemButtonPrefab;
        Txt("Text", skillItemPrefab);
        Prefab(skillItemPrefab);

        // Tip: a short message under the tip anchor.
        tipPrefab = Obj("Tip");
        tipPrefab.AddComponent<Tip>();
        Txt("Text", tipPrefab);
        Prefab(tipPrefab);

        // Character buttons and the corpse.
        aiButtonPrefab = Btn("AIbutton", null, "");
        aiButtonPrefab.AddComponent<AIButton>();
        Prefab(aiButtonPrefab);

        corpsePrefab = Obj("尸体");
        corpsePrefab.AddComponent<Monstershiti>().AIbutton = aiButtonPrefab;
        Txt("Text", corpsePrefab, "尸体");
        Prefab(corpsePrefab);
    }

    // ---- the interface ----

    void BuildUI()
    {
        GameObject camera = Obj("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        canvas = Obj("Canvas");
        gameManager = Obj("GameManager");

        // The story log, the region name and the description of the tile.
        story = Txt("Whathappenshow", canvas);
        Logs.Add(story);
        scrollbar = Obj("Scrollbarget", canvas);
        scrollbar.AddComponent<Scrollbar>();
        mainmap = Txt("Themainmap", canvas);
        mapdescription = Txt("Themaplooklike", canvas);

        // The things of the current tile (with the player's own token), the buttons of the selected
        // thing and the operations available (a dungeon's exit).
        thingsparent = Obj("场景物体模块", canvas);
        Txt("自己", thingsparent, "自己");
        Obj("场景物体操作模块", canvas);
        Obj("可用操作模块", canvas);

        // Sliding boxes (tanchuruScripts), at the positions its handlers toggle between.
        GameObject arrow = Obj("箭头", canvas);
        GameObject jineng = At(Obj("技能框", canvas), -538, 2);
        Obj("技能模块", jineng);
        GameObject menu = At(Obj("菜单框", canvas), -538, 2);
        GameObject renwu = At(Obj("人物框", canvas), -235, 0);
        GameObject tongzhi = At(Obj("通知框", canvas), -530, 10);
        GameObject fabao = At(Obj("法宝框", canvas), -270, 0);
        Obj("法宝栏目模块", fabao);
        GameObject monster = At(Obj("怪物框", canvas), 235, 0);
        tanchuruScripts slide = Obj("菜单按钮", canvas).AddComponent<tanchuruScripts>();
        slide.jinengkaung = jineng;
        slide.menukuang = menu;
        slide.renwukaung = renwu;
        slide.monsterkuang = monster;
        slide.tankuantubiao = arrow;
        slide = Obj("通知按钮", canvas).AddComponent<tanchuruScripts>();
        slide.renwukaung = tongzhi;
        slide.tankuantubiao = arrow;
        slide = Obj("法宝按钮", canvas).AddComponent<tanchuruScripts>();
        slide.renwukaung = fabao;
        slide.tankuantubiao = arrow;

        // 入神 and 出神 (csbutton): its own label is its state.
        GameObject rushen = Btn("入神", canvas, "入神");
        csbutton cs = rushen.AddComponent<csbutton>();
        rushen.GetComponent<Button>().onClick.AddListener(cs.changgeposition);

        // Where tips and confirm panels appear.
        tipposition = Obj("tipposition", canvas);

        // The old map view of move.cs, which still says 入神 and 出神 through its own log.
        GameObject mapthingbg = Obj("mapthingbg", canvas);
        Obj("playerinstance", mapthingbg);
        Txt("maptext", canvas);
        Txt("mainplacename", canvas);
        Obj("showoperatetip", canvas);
        Text movelog = Txt("movelog", canvas);
        Logs.Add(movelog);
        move mv = camera.AddComponent<move>();
        mv.textshow = movelog;
        mv.maincotroller = scrollbar;
        mv.mapthingbg = mapthingbg;

        BuildPanels();

        // The player's box: name, realm, hp and mp (PlayerUI) and the status lines (Statemanager),
        // which read what the panels worked out in the same frame.
        PlayerUI pui = renwu.AddComponent<PlayerUI>();
        pui.Playerinformation = Txt("Playerinformation", renwu);
        pui.hpslider = Obj("hpslider", renwu).AddComponent<Slider>();
        pui.mpslider = Obj("mpslider", renwu).AddComponent<Slider>();
        Text playershowname = Txt("playershowname", renwu);
        Text characteridletext = Txt("characteridletext", renwu);
        Statemanager sm = gameManager.AddComponent<Statemanager>();
        sm.idletextplayer = Txt("idletextplayer", renwu);
        sm.idletextother = Txt("idletextother", monster);

        // The player: named and tagged Player, on the first tile, in front of the tiles.
        player = At(Obj("Player"), -2, 5, -0.2f);
        player.tag = "Player";
        Player p = player.AddComponent<Player>();
        p.characteridletext = characteridletext;
        mv.target = player.transform;

        // The managers.
        GameObject im = Obj("InventoryManager");
        InventoryManager inv = im.AddComponent<InventoryManager>();
        inv.Tippanel = tipPrefab;
        inv.tipposition = tipposition;

        clickmanager cm = gameManager.AddComponent<clickmanager>();
        cm.player = player;
        cm.Whathappenshow = story;
        cm.Themainmap = mainmap;
        cm.Scrollbarget = scrollbar;
        cm.Themaplooklike = mapdescription.gameObject;
        cm.thingsparent = thingsparent;

        gameManager.AddComponent<MissionData>();
        Award award = gameManager.AddComponent<Award>();
        award.player = p;
        award.dantianslot = dantianslot;
        Operation op = gameManager.AddComponent<Operation>();
        op.Allbagpart = GameObject.Find("Allbagpart").transform;
        op.Maintitletext = mainmap;
        gameManager.AddComponent<Itemmanager>().shiyongbutton = skillButtonPrefab;
        gameManager.AddComponent<Skillmanager>();

        launch la = gameManager.AddComponent<launch>();
        la.zhandoutext = GameObject.Find("zhandoutext").GetComponent<Text>();
        la.xiantiantext = GameObject.Find("xiantiantext").GetComponent<Text>();
        la.playershowname = playershowname;
    }

    /// <summary>
    /// Every panel of Controlpanel, each with the anchors its code finds: where the shared bag view
    /// goes, where its tooltips go, and its slot container.
    /// </summary>
    void BuildPanels()
    {
        controlpanel = gameManager.AddComponent<Controlpanel>();
        Controlpanel c = controlpanel;

        // The bag, which holds the one bag view (bagpart) that the other panels borrow.
        c.Bagpanel = Panel("BagPanel", canvas);
        GameObject bagposition = Obj("bagpositoninbag", c.Bagpanel);
        GameObject moneyposition = Obj("moneypositionbag", c.Bagpanel);
        Txt("moneypart", moneyposition, "0");
        Obj("tooltippositionbag", c.Bagpanel);
        GameObject bagpart = Obj("bagpart", bagposition);
        Obj("bagscroll", bagpart).AddComponent<Scrollbar>();
        GameObject allbag = Obj("Allbagpart", bagpart);
        allbag.AddComponent<Knapsack>();
        NewSlots<Slot>(allbag, 24);

        // Skills: learned ones, equipped ones (one per kind of skill) and a detail panel.
        c.Gongfapanel = Panel("Gongfapanel", canvas);
        Skillpanel sp = c.Gongfapanel.AddComponent<Skillpanel>();
        sp.skillslotlist = PlainSlots(Obj("skillslots", c.Gongfapanel), 12);
        sp.skillequimentlist = PlainSlots(Obj("skillequipslots", c.Gongfapanel), 6);
        sp.skillitemPrefab = skillItemPrefab;
        sp.buttonforskill = skillButtonPrefab;
        Obj("tooltippositiongongfa", c.Gongfapanel);
        Panel("功法详情", c.Gongfapanel).AddComponent<Showandhideinskills>();

        // Spiritual roots: one slot per element, two for mixed roots, and the dantian.
        c.Lingenpanel = Panel("LingenPanel", canvas);
        linggenpanel lp = c.Lingenpanel.AddComponent<linggenpanel>();
        GameObject roots = Obj("linggenslots", c.Lingenpanel);
        foreach (linggen.linggenleixing kind in new[] { linggen.linggenleixing.Jing, linggen.linggenleixing.Mu,
            linggen.linggenleixing.Shui, linggen.linggenleixing.Huo, linggen.linggenleixing.Tu })
        {
            NewSlot<LingenSlot>(roots, kind.ToString()).leixing = kind;
        }
        lp.zalinggenArray = new LingenSlot[2];
        for (int i = 0; i < 2; i++)
        {
            lp.zalinggenArray[i] = NewSlot<LingenSlot>(roots, "Za");
            lp.zalinggenArray[i].leixing = linggen.linggenleixing.Za;
        }
        LingenSlot dantian = NewSlot<LingenSlot>(roots, "丹田");
        dantian.leixing = linggen.linggenleixing.Qi;
        lp.slotfordantian = dantian;
        dantianslot = dantian.gameObject;
        Obj("tooltippositionlinggen", c.Lingenpanel);

        // The character: equipment, pet and artifacts, the stats text and the looks.
        c.Statepanel = Panel("StatePanel", canvas);
        CharacterPanel cp = c.Statepanel.AddComponent<CharacterPanel>();
        GameObject equip = Obj("equipslots", c.Statepanel);
        foreach (Equipment.EquipmentType kind in new[] { Equipment.EquipmentType.Head, Equipment.EquipmentType.Neck,
            Equipment.EquipmentType.Chest, Equipment.EquipmentType.Ring, Equipment.EquipmentType.Leg,
            Equipment.EquipmentType.Bracer, Equipment.EquipmentType.Boots, Equipment.EquipmentType.Shoulder,
            Equipment.EquipmentType.Belt, Equipment.EquipmentType.OffHand, Equipment.EquipmentType.MainHand,
            Equipment.EquipmentType.Pet })
        {
            NewSlot<EquipmentSlot>(equip, kind.ToString()).equipType = kind;
        }
        cp.fabaolist = new EquipmentSlot[2];
        for (int i = 0; i < 2; i++)
        {
            cp.fabaolist[i] = NewSlot<EquipmentSlot>(equip, "Fabao");
            cp.fabaolist[i].equipType = Equipment.EquipmentType.Fabao;
        }
        Txt("updatestate", c.Statepanel);
        cp.desrongmao = Txt("desrongmao", c.Statepanel);
        Obj("tooltippositionstate", c.Statepanel);

        // The crafting stations, the chests, the shop and the field.
        c.lingtianpanel = Station("PlantPanel", "bagpositoninltian", "tooltippositionltian", "plantslots");
        Plantpanel pp = c.lingtianpanel.AddComponent<Plantpanel>();
        pp.plantslotlist = NewSlots<Plantslot>(GameObject.Find("plantslots"), 4).ToArray();

        c.danglupanel = Station("LdanPanel", "bagpositoninldan", "tooltippositionldan", "liandanmodel");
        Forge forge = c.danglupanel.AddComponent<Forge>();
        forge.hechenglist = NewSlots<Slot>(GameObject.Find("liandanmodel"), 3).ToArray();
        forge.getitem = NewSlot<Slot>(GameObject.Find("liandanmodel"), "成品");

        c.ronglupanel = Station("DzaoPanel", "bagpositonindzao", "tooltippositiondzao", "duanzaomodel");
        DzForge dz = c.ronglupanel.AddComponent<DzForge>();
        dz.hechenglist = NewSlots<Slot>(GameObject.Find("duanzaomodel"), 3).ToArray();
        dz.getitem = NewSlot<Slot>(GameObject.Find("duanzaomodel"), "成品");

        c.CuilianPanel = Station("CuilianPanel", "bagpositonincuilian", "tooltippositioncuilian", "cuilianmodel");
        CuilianPanel cl = c.CuilianPanel.AddComponent<CuilianPanel>();
        cl.hechenglist = NewSlots<Slot>(GameObject.Find("cuilianmodel"), 4).ToArray();
        cl.getitem = NewSlot<Slot>(GameObject.Find("cuilianmodel"), "成品");

        c.HechengPanel = Station("Hechengpanel", "bagpositoninhecheng", "tooltippositionhecheng", "hechengmodel");
        HechengPanel hc = c.HechengPanel.AddComponent<HechengPanel>();
        hc.putitem = NewSlot<Slot>(GameObject.Find("hechengmodel"), "材料");
        hc.getitem = NewSlot<Slot>(GameObject.Find("hechengmodel"), "成品");

        c.XianjiPanel = Station("XianjiPanel", "bagpositoninxianji", "tooltippositionxianji", "xianjimodel");
        XianjiPanel xj = c.XianjiPanel.AddComponent<XianjiPanel>();
        xj.putitem = NewSlot<Slot>(GameObject.Find("xianjimodel"), "祭品");

        c.ChestPanel = Station("ChestPanel", "bagpositoninchuwu", "tooltippositionchuwu", "chestmodel");
        c.ChestPanel.AddComponent<Chest>().chestslotlist = NewSlots<Slot>(GameObject.Find("chestmodel"), 12).ToArray();

        c.ChestPanel1 = Station("ChestPanel1", "bagpositoninchuwu1", "tooltippositionchuwu1", "chestmodel1");
        c.ChestPanel1.AddComponent<Chest1>().chestslotlist = NewSlots<Slot>(GameObject.Find("chestmodel1"), 12).ToArray();

        c.shangrenpanel = Station("DealPanel", "bagpositonindeal", "tooltippositiondeal", "AllvenderSlot");
        Obj("moneypositiondeal", c.shangrenpanel);
        GameObject.Find("AllvenderSlot").AddComponent<Vendor>();
        foreach (VendorSlot vs in NewSlots<VendorSlot>(GameObject.Find("AllvenderSlot"), 16))
        {
            vs.gmbutton = itemButtonPrefab;
        }

        // The start: the first panel, and the new character's (name field and rolled stats).
        c.startPanel = Panel("StartPanel", canvas, true);
        c.createPanel = Panel("CreatePanel", canvas);
        Txt("Setname", c.createPanel);
        Txt("zhandoutext", c.createPanel);
        Txt("xiantiantext", c.createPanel);

        c.TemprorayPanel = Panel("TemprorayPanel", canvas);
        c.SettingPanel = Panel("SettingPanel", canvas);
        c.BaikePanel = Panel("BaikePanel", canvas);
        BaiKe baike = c.BaikePanel.AddComponent<BaiKe>();
        baike.titletext = Txt("titletext", c.BaikePanel);
        baike.contenttext = Txt("contenttext", c.BaikePanel);

        // The recipe book's panel (Itemmanager.readbookwithtext), closed with Showandhideinskills.
        GameObject book = Panel("BookPanel", canvas);
        book.AddComponent<Showandhideinskills>();
        BookScripts bs = book.AddComponent<BookScripts>();
        bs.titletext = Txt("titletext", book);
        bs.contenttext = Txt("contenttext", book);

        // A story background, shown and hidden by index.
        GameObject juqing = Obj("juqingbg0", canvas);
        juqing.SetActive(false);
        c.juqingbgs = new[] { juqing };
    }

    GameObject Station(string panel, string bagAnchor, string tipAnchor, string model)
    {
        GameObject go = Panel(panel, canvas);
        Obj(bagAnchor, go);
        Obj(tipAnchor, go);
        Obj(model, go);
        return go;
    }

    static GameObject[] PlainSlots(GameObject parent, int count)
    {
        GameObject[] slots = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            slots[i] = Obj("Slot", parent);
        }
        return slots;
    }
}
