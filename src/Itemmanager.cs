/*
 * Applies the effect of using an inventory item. returnitemeffect dispatches on the item's numeric
 * ID to healing, stat-boosting, chest, book or recipe-text effects, calling the Award, Player,
 * Knapsack and Operation singletons. Consumable effects end in useherb or openchest, which report
 * the use and call destroyitem to remove one unit, while reading effects leave the item in place.
 * Stat pills are gated by judgeyaoxiao, which spends one point of the player's
 * currentdanyaoronglang. setkuaijie toggles a shortcut button, matched by its label, whose click
 * re-enters returnitemeffect, and destroyitem removes such buttons once the last unit is gone.
 */
using UnityEngine;
using UnityEngine.UI;

public class Itemmanager : MonoBehaviour
{
    /// <summary>
    /// setkuaijie clones this prefab. It must carry a Text child, a SkillCD and a Button, and all
    /// three are fetched without null checks.
    /// </summary>
    public GameObject shiyongbutton;
    public static Itemmanager _instance;
    public static Itemmanager Instance
    {
        get { return _instance; }
    }
    /// <summary>
    /// The singleton is assigned here. A later instance's Awake overwrites it, and Instance is null
    /// for code that runs before any Awake.
    /// </summary>
    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Precondition: item.Item must be a Book, because the cast is unchecked and any other type
    /// throws InvalidCastException. The book's ReturnId selects the Skill that is passed to
    /// Operation.lingwu. The item is not consumed.
    /// </summary>
    public void returnbookeffect(ItemUI item)
    {
        Skill learnskill = (Skill)InventoryManager.Instance.GetskillById(((Book)item.Item).ReturnId);
        Operation.Instance.lingwu(learnskill);
    }
    public void readbookwithtext(ItemUI item,string content)
    {
        BookScripts.Instance.setbook(content, item.Item.Name);
        clickmanager.Instance.talkfunction("你打开了" + item.Item.Name + "。");
        InventoryManager.Instance.tiptalk("你打开了" + item.Item.Name + "。");
    }
    /// <summary>
    /// This is the shared ending for consumables. It posts the same text to both the log and the
    /// tip, then removes one unit through destroyitem.
    /// </summary>
    public void useherb(ItemUI item)
    {
        clickmanager.Instance.talkfunction("你使用了一颗" + item.Item.Name + "。");
        InventoryManager.Instance.tiptalk("你使用了一颗" + item.Item.Name + "。");
        destroyitem(item);
    }
    /// <summary>
    /// Works like useherb apart from the wording, and likewise ends by consuming one unit.
    /// </summary>
    public void openchest(ItemUI item)
    {
        clickmanager.Instance.talkfunction("你打开了一个" + item.Item.Name + "。");
        InventoryManager.Instance.tiptalk("你打开了一个" + item.Item.Name + "。");
        destroyitem(item);
    }
    /// <summary>
    /// Returns true and spends one point only when the counter is positive; for example, 1 becomes
    /// 0 and the pill applies. At 0 it reports and returns false, and callers then skip useherb, so
    /// the pill stays in the inventory.
    /// </summary>
    bool judgeyaoxiao()
    {
        if (Player.Instance.currentdanyaoronglang > 0)
        {
            clickmanager.Instance.talkfunction("你消耗了一点药效值。", "yellow");
            Player.Instance.currentdanyaoronglang--;
            return true;
        }
        else
        {
            clickmanager.Instance.talkfunction("少年，是药三分毒，你的药效值为0，不能再嗑药了。", "red");
            InventoryManager.Instance.tiptalk("药效值不够。");
            return false;
        }
    }
    public void returnitemeffect(ItemUI item)
    {
        string content = string.Empty;
        int recoveramount = 0;
        // IDs 98 to 118 are treated as skill books. No switch case covers that range, so the
        // switch below does nothing for them and the book is kept.
        if (item.Item.ID >= 98 && item.Item.ID <= 118)
        {
            returnbookeffect(item);
        }
        // Unity's integer Random.Range excludes its upper bound, so Range(150, 251) restores 150
        // to 250 and Range(35, 50) restores 35 to 49. IDs with no matching case are ignored.
        switch (item.Item.ID)
        {
            case 1:
                recoveramount = Random.Range(150, 251);
                Award.Instance.recoverlife(recoveramount);
                useherb(item);
                break;
            case 2:
                recoveramount = Random.Range(150, 251);
                Award.Instance.recoverzhenqi(recoveramount);
                useherb(item);
                break;
            case 127:
                recoveramount = Random.Range(35, 50);
                Award.Instance.recoverlife(recoveramount);
                useherb(item);
                break;
            case 128:
                recoveramount = Random.Range(35, 50);
                Award.Instance.recoverzhenqi(recoveramount);
                useherb(item);
                break;
            // Cases 87 to 97 pass a key string and an amount to Award.awardshuxing only after
            // judgeyaoxiao succeeds. Cases 91, 95 and 97 use fixed amounts instead of a random
            // range.
            case 87:
                if (judgeyaoxiao())
                {
                    Award.Instance.awardshuxing("qili", Random.Range(20, 40));
                    useherb(item);
                }
                break;
            case 88:
                if (judgeyaoxiao())
                {
                    Award.Instance.awardshuxing("dongcha", Random.Range(20, 40));
                    useherb(item);
                }
                break;
            case 89:
                if (judgeyaoxiao())
                {
                    Award.Instance.awardshuxing("huti", Random.Range(20, 40));
                    useherb(item);
                }
                break;
            case 90:
                if (judgeyaoxiao())
                {
                    Award.Instance.awardshuxing("gedang", Random.Range(20, 40));
                    useherb(item);
                }
                break;
            case 91:
                if (judgeyaoxiao())
                {
                    Award.Instance.awardshuxing("kuangbao", 15);
                    useherb(item);
                }
                break;
            case 92:
                if (judgeyaoxiao())
                {
                    Award.Instance.awardshuxing("lingdong", Random.Range(20, 40));
                    useherb(item);
                }
                break;
            case 93:
                if (judgeyaoxiao())
                {
                    Award.Instance.awardshuxing("lingyuan", Random.Range(500, 1000));
                    useherb(item);
                }
                break;
            case 94:
                if (judgeyaoxiao())
                {
                    Award.Instance.awardshuxing("lilian", Random.Range(300, 600));
                    useherb(item);
                }
                break;
            case 95:
                if (judgeyaoxiao())
                {
                    Award.Instance.awardshuxing("neiyuan", 100);
                    useherb(item);
                }
                break;
            case 97:
                if (judgeyaoxiao())
                {
                    Award.Instance.awardshuxing("qixue", 100);
                    useherb(item);
                }
                break;
            // Recipe scrolls 119 to 124 only display fixed text through readbookwithtext and are
            // never consumed, so they can be read repeatedly.
            case 119:
                {
                    content = "接命丹：青茅草+鱼腥草+车前草\n补气丹：满天星 + 鱼腥草 + 车前草\n强力丹：水灵露珠 + 石灵花 + 月心草\n灵珠泪：水灵露珠 + 石灵花 + 半妖草\n合气丹：水灵露珠 + 石灵花 + 九曲灵参\n金髓粉：水灵露珠 + 月心草 + 九曲灵参\n黄龙水：水灵露珠 + 月心草 + 半妖草";
                    readbookwithtext(item, content);
                }
                break;
            case 120:
                {
                    content = "青茅道剑：武器锻造书+茅草捆+黄泥之灵\n青茅道靴：下身防具锻造书 + 茅草捆 + 皮布\n青茅头巾：上身防具锻造书 + 茅草捆 + 皮布\n青茅戒指：饰品锻造书 + 茅草捆 + 铁矿石\n青茅护腕：上身防具锻造书 + 茅草捆 + 铁矿石";
                    readbookwithtext(item, content);
                }
                break;
            case 121:
                {
                    content = "狗皮大衣：上身防具锻造书+野狗皮+皮布\n狗皮腰带：下身防具锻造书 + 野狗皮 + 皮布\n狗牙大棒：武器锻造书 + 狗牙 + 铜矿石\n狗皮肩甲：上身防具锻造书 + 野狗皮 + 铜矿石";
                    readbookwithtext(item, content);
                }
                break;
            case 122:
                {
                    content = "矿工帽子：上身防具锻造书+龙甲虫甲+铁矿石\n矿工靴子：下身防具锻造书 + 龙甲虫甲 + 铁矿石\n矿工衣服：上身防具锻造书 + 龙甲虫甲 + 皮布\n矿工狼牙棒：武器锻造书 + 噬金鼠牙 + 金精铁\n矿工裤子：下身防具锻造书 + 龙甲虫甲 + 皮布";
                    readbookwithtext(item, content);
                }
                break;
            case 123:
                {
                    content = "鱼骨巨斧：武器锻造书+水猴眼珠+水灵之血\n鱼鳞战甲：上身防具锻造书 + 黑鳞片 + 铁矿石\n鱼鳞头盔：上身防具锻造书 + 黑鳞片 + 金精铁\n黑鳞靴：下身防具锻造书 + 黑鳞片 + 龙甲虫甲\n黑鳞项链：饰品锻造书 + 黑鳞片 + 金精铁";
                    readbookwithtext(item, content);
                }
                break;
            case 124:
                {
                    content = "青藤护腕：上身防具锻造书+妖藤+仙稻草\n青藤法珠：武器锻造书 + 妖藤 + 黑羽\n青藤玉镯：上身防具锻造书 + 妖藤 + 黑羽\n青藤仙杖：武器锻造书 + 妖藤 + 妖藤之心";
                    readbookwithtext(item, content);
                }
                break;
            // Chests 11 to 14 store whatever awardequipment returns for their two arguments, then
            // consume the chest.
            case 11:
                Knapsack.Instance.StoreItem(Award.Instance.awardequipment(1, 10));
                openchest(item);
                break;
            case 12:
                Knapsack.Instance.StoreItem(Award.Instance.awardequipment(2, 25));
                openchest(item);
                break;
            case 13:
                Knapsack.Instance.StoreItem(Award.Instance.awardequipment(3, 40));
                openchest(item);
                break;
            case 14:
                Knapsack.Instance.StoreItem(Award.Instance.awardequipment(4, 55));
                openchest(item);
                break;
            case 141:
                {
                    Award.Instance.getitemintiems(142);
                    Award.Instance.getitemintiems(143);
                    Award.Instance.getitemintiems(20);
                    Award.Instance.getitemintiems(13);
                    Award.Instance.getitemintiems(144);
                    Award.Instance.awardmoney(10, 70, 10);
                    // Range(146, 150) yields 146 to 149, exactly the IDs of the four stat pills
                    // handled below. The two draws are independent, so both may give the same
                    // pill.
                    int nextitem = Random.Range(146, 150);
                    Knapsack.Instance.StoreItem(nextitem);
                    int nextitem1 = Random.Range(146, 150);
                    Knapsack.Instance.StoreItem(nextitem1);
                    openchest(item);
                }
                break;
            case 144:
                {
                    // Adds directly to currentili, with no upper limit applied here.
                    Player.Instance.currentili += 10;
                    clickmanager.Instance.talkfunction("你恢复了10点体力。", "green");
                    useherb(item);
                }
                break;
            case 145:
                {
                    Player.Instance.currentili += 1;
                    clickmanager.Instance.talkfunction("你恢复了1点体力。", "green");
                    useherb(item);
                }
                break;
            case 146:
                {
                    if (judgeyaoxiao())
                    {
                        Player.Instance.basicfuyun += 1;
                        clickmanager.Instance.talkfunction("你吞下丹药，只见灵光一闪，你的先天福运增加了1点。", "green");
                        useherb(item);
                    }
                }
                break;
            case 147:
                {
                    if (judgeyaoxiao())
                    {
                        Player.Instance.basicmingwu += 1;
                        clickmanager.Instance.talkfunction("你吞下丹药，只见灵光一闪，你的先天明悟增加了1点。", "green");
                        useherb(item);
                    }
                }
                break;
            case 148:
                {
                    if (judgeyaoxiao())
                    {
                        Player.Instance.basiccaiyuan += 1;
                        clickmanager.Instance.talkfunction("你吞下丹药，只见灵光一闪，你的先天财缘增加了1点。", "green");
                        useherb(item);
                    }
                }
                break;
            case 149:
                {
                    if (judgeyaoxiao())
                    {
                        Player.Instance.basicwudao += 1;
                        clickmanager.Instance.talkfunction("你吞下丹药，只见灵光一闪，你的先天武道增加了1点。", "green");
                        useherb(item);
                    }
                }
                break;
            case 150:
                {
                    // Replaces yanzhi with a fresh value from 0 to 100 instead of adding to it, so
                    // the result can be lower than before.
                    Player.Instance.yanzhi = Random.Range(0, 101);
                    clickmanager.Instance.talkfunction("这枚药丸通体晶莹,散发出奇特气息，你一口吞下，感到脸上一阵灼热。","green");
                    useherb(item);
                }
                break;
            case 169:
                {
                    Knapsack.Instance.StoreItem(18);
                    Knapsack.Instance.StoreItem(19);
                    Knapsack.Instance.StoreItem(20);
                    Knapsack.Instance.StoreItem(21);
                    openchest(item);
                }
                break;
            case 158:
                {
                    clickmanager.Instance.talkfunction("这枚药丸通体漆黑，散发着恶臭，你一口吞下，天旋地转。","red");
                    // Sets hp to -1 and lets judgedile evaluate it before the pill is consumed.
                    Player.Instance.currenthp = -1;
                    Player.Instance.judgedile();
                    useherb(item);
                }
                break;
            case 32:
                {

                    content = "初入异世界，先当仔细探索，摸索修真的法则。可以先带上干粮，在探险小屋探险到更多的位置地域。钓鱼，采矿，采药，种植，打猎等，都需要掌握相应的生活技能，并且在杂货铺购买相应的工具，才能从事对应的工作。凑足一身好装备，吸收，修炼灵根，练习，领悟功法，都能让你变得更强。需要注意的是装备了心法才可以吐纳，疗伤。";
                    readbookwithtext(item, content);
                }
                break;
        }
    }

    /// <summary>
    /// Works as a toggle. The first loop checks every child of the shortcut container for a label
    /// equal to the item name. With no match, it clones shiyongbutton, labels it, sets its cooldown
    /// to CD and wires its click to returnitemeffect for this same ItemUI. Otherwise it destroys
    /// each matching button. GameObject.Find returns null if the container is absent, and the loop
    /// would then throw.
    /// </summary>
    public void setkuaijie(ItemUI getskill,int CD)
    {
        bool havekuaijie = false;
        foreach (Transform child in GameObject.Find("技能模块").transform)
        {
            if (child.GetComponentInChildren<Text>().text==getskill.Item.Name)
            {
                havekuaijie = true;
            }
        }
        if (!havekuaijie)
        {
            GameObject newitem = Instantiate(shiyongbutton);
            newitem.transform.SetParent(GameObject.Find("技能模块").transform);
            newitem.transform.localPosition = Vector3.zero;
            newitem.GetComponentInChildren<Text>().text = getskill.Item.Name;
            newitem.GetComponent<SkillCD>().setcdtime(CD);
            // The delegate captures getskill, so each click reuses this ItemUI. When that ItemUI's
            // last unit is destroyed, destroyitem removes the button by name.
            newitem.GetComponent<Button>().onClick.AddListener(delegate () {
                Itemmanager.Instance.returnitemeffect(getskill); });
            InventoryManager.Instance.tiptalk("你把" + getskill.Item.Name + "设置为快捷。");
        }
        else
        {
            foreach (Transform child in GameObject.Find("技能模块").transform)
            {
                if (child.GetComponentInChildren<Text>().text == getskill.Item.Name)
                {
                    InventoryManager.Instance.tiptalk("你取消了" + getskill.Item.Name + "的快捷。");
                    Destroy(child.gameObject);
                }
            }
        }

    }


    /// <summary>
    /// An amount above 1 is decremented and redrawn; for example, 3 becomes 2. At 1 or less, the
    /// ItemUI object is destroyed, along with any shortcut button whose label matches the item
    /// name, so no button keeps a listener pointing at it. Matching is by name, so shortcuts of any
    /// item sharing that name are removed too.
    /// </summary>
    public void destroyitem(ItemUI item)
    {
        if (item.Amount > 1)
        {
            item.Amount -= 1;
            item.SetAmount(item.Amount);
        }
        else
        {
            foreach (Transform child in GameObject.Find("技能模块").transform)
            {
                if (child.GetComponentInChildren<Text>().text == item.Item.Name)
                {
                    Destroy(child.gameObject);
                }
            }
            Destroy(item.gameObject);
        }
    }
}
