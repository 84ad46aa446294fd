/*
 * Runs the player's timed activities, such as exploring, mining, working, gathering herbs,
 * fishing, hunting, breathing, healing and the cultivation actions, as a per-frame state machine
 * driven by Player.Instance.state. Each activity has a toggle method that switches the player
 * between idle and that activity's state, an in* method that Update calls every frame while that
 * state is active, and a get* method that rolls or grants the reward once a cycle's time has built
 * up. All activities share the operationtime and tiptime accumulators and the stored skill,
 * skillitemui and itemui targets, so only one activity runs at a time. Messages go to
 * clickmanager.talkfunction, and rewards and bag changes go to the Award, Knapsack, Itemmanager
 * and MissionData singletons.
 */
using UnityEngine;
using UnityEngine.UI;
public class Operation : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so Instance is null until this component has woken; callers that run earlier
    /// would get null.
    /// </summary>
    public static Operation _instance;
    /// <summary>
    /// Seconds built up in the current cycle, shared by every activity. It is reset to 0 when a
    /// cycle completes, but no start method resets it, so time left from a stopped activity counts
    /// toward the next activity's first cycle.
    /// </summary>
    float operationtime;
    /// <summary>
    /// Cycle lengths in seconds, one per activity. When operationtime reaches the matching value,
    /// the activity's get* method runs once. Most are 10, breathing, absorbing and comprehension
    /// are 8, and healing is 5.
    /// </summary>
    float adventruetime = 10f;
    float digtime = 10f;
    float worktime = 10f;
    float collectherbtime = 10f;
    float fishtime = 10f;
    float hunttime = 10f;
    float tunatime = 8f;
    float recovertime = 5f;
    float tuposkilltime = 10f;
    float ganwutime = 10f;
    float xiuliantime = 10f;
    float lianhuatime = 10f;
    float dantiantime = 10f;
    float shengjitime = 10f;
    float xishoutime = 8f;
    float lingwutime = 8f;
    public GameObject jushi;
    public GameObject yabi;

    /// <summary>
    /// Seconds since the last flavour message, shared like operationtime. Most activities print one
    /// every 3 seconds, comprehension every 5, and healing prints none. Only adeventrue resets it
    /// on start.
    /// </summary>
    float tiptime = 0f;
    /// <summary>
    /// Target of the comprehension activity, set by lingwu and read by getlingwu by name.
    /// </summary>
    Skill skill;
    /// <summary>
    /// Skill slot shared by breakthrough (tuposkill) and practice (xiulian). Starting either one
    /// overwrites it.
    /// </summary>
    SkilitemUI skillitemui;
    /// <summary>
    /// Bag item shared by refining, dantian training and absorbing. Starting any of them overwrites
    /// it.
    /// </summary>
    ItemUI itemui;
    /// <summary>
    /// Parent whose children are the bag slots. Each occupied slot's first child is expected to
    /// carry an ItemUI. judgementfood and foodreduce scan it in child order.
    /// </summary>
    public Transform Allbagpart;
    /// <summary>
    /// Its current text is used as the location name in exploration messages and is passed to
    /// awardnewmap.
    /// </summary>
    public Text Maintitletext;
    public static Operation Instance
    {
        get
        {
            return _instance;
        }
    }
    /// <summary>
    /// Registers this component as the shared instance. A later Operation that wakes replaces the
    /// earlier one.
    /// </summary>
    void Awake()
    {
        _instance = this;
    }
    /// <summary>
    /// Dispatches on the current state every frame. Each branch compares against a distinct state,
    /// so a frame runs the in* method of only the state that was set when its check came up. States
    /// with no branch, such as idle, do nothing here.
    /// </summary>
    void Update()
    {
        if (Player.Instance.state == Player.zhuantaiputong.advantrue)
        {
            inadventure();
        }
        if (Player.Instance.state == Player.zhuantaiputong.wakuang)
        {
            indigore();
        }
        if (Player.Instance.state == Player.zhuantaiputong.dagong)
        {
            inwork();
        }
        if (Player.Instance.state == Player.zhuantaiputong.caiyao)
        {
            incollectherb();
        }
        if (Player.Instance.state == Player.zhuantaiputong.diaoyu)
        {
            infish();
        }
        if (Player.Instance.state == Player.zhuantaiputong.hunt)
        {
            inhunt();
        }
        if (Player.Instance.state == Player.zhuantaiputong.tuna)
        {
            intuna();
        }
        if (Player.Instance.state == Player.zhuantaiputong.liaoshang)
        {
            inrecover();
        }
        if (Player.Instance.state == Player.zhuantaiputong.tuposkill)
        {
            intuposkill();
        }
        if (Player.Instance.state == Player.zhuantaiputong.lianhua)
        {
            inlianhua();
        }
        if (Player.Instance.state == Player.zhuantaiputong.dantian)
        {
            indantian();
        }
        if (Player.Instance.state == Player.zhuantaiputong.shengji)
        {
            inshengji();
        }
        if (Player.Instance.state == Player.zhuantaiputong.xishou)
        {
            inxishou();
        }
        if (Player.Instance.state == Player.zhuantaiputong.lingwu)
        {
            inlingwu();
        }
        if (Player.Instance.state == Player.zhuantaiputong.xiulian)
        {
            inxiulian();
        }
        if (Player.Instance.state == Player.zhuantaiputong.ganwu)
        {
            inganwu();
        }
    }
    /// <summary>
    /// Succeeds only when the skill is learned and the tool is equipped. The skill is checked
    /// first, so a player missing both hears only about the skill. Each failure prints one red
    /// message and returns false.
    /// </summary>
    public bool returnisok(string skillname, string toolname)
    {
        if (Skillpanel.Instance.judgeifhaveskill(skillname))
        {
            if (CharacterPanel.Instance.returnifeuqiment(toolname))
                return true;
            else
                clickmanager.Instance.talkfunction("你没有装备" + toolname + "!", "red");
        }
        else
        {
            clickmanager.Instance.talkfunction("你还不会" + skillname + "!", "red");
        }
        return false;
    }
    /// <summary>
    /// Maps an activity name to the skill and tool it needs. A name not in the switch returns false
    /// without printing anything.
    /// </summary>
    public bool judgeable(string operation)
    {
        switch (operation)
        {
            case "挖矿": return returnisok("采矿术", "鹤嘴镐");
            case "采药": return returnisok("采集术", "小铲子");
            case "钓鱼": return returnisok("钓术", "钓竿");
            case "打猎": return returnisok("猎术", "猎弓");
            case "锻造": return returnisok("锻造术", "小锤子");
            case "炼丹": return returnisok("炼丹术", "丹炉盖");
        }
        return false;
    }

    /// <summary>
    /// Toggle for exploring. It always reports the food count first, even when the player is busy
    /// with something else, in which case nothing else happens. Starting needs idle and at least
    /// one ration.
    /// </summary>
    public void adeventrue()
    {
        clickmanager.Instance.talkfunction(string.Format("你身上还有{0}块干粮。", judgementfood()), "green");
        // Resetting here makes the first "wandering" message appear 3 seconds after starting.
        tiptime = 0f;
        if (Player.Instance.state == Player.zhuantaiputong.idle)
        {
            if (judgementfood() != 0)
            {
                clickmanager.Instance.talkfunction(string.Format("你准备好了干粮，开始在{0}周边的野外进行进行四处探险！", Maintitletext.text), "green");
                Player.Instance.state = Player.zhuantaiputong.advantrue;
            }
            else
            {
                clickmanager.Instance.talkfunction("你身上没有任何口粮了，无法进行探险！", "red");
            }
        }
        else if (Player.Instance.state == Player.zhuantaiputong.advantrue)
        {
            clickmanager.Instance.talkfunction(string.Format("你停止了在{0}的探险！", Maintitletext.text), "green");
            Player.Instance.state = Player.zhuantaiputong.idle;
        }
    }
    /// <summary>
    /// Rechecks the food every frame, so exploring ends on the first frame with no ration left in
    /// the bag, even in the middle of a cycle.
    /// </summary>
    public void inadventure()
    {
        if (judgementfood() != 0)
        {
            operationtime = operationtime + Time.deltaTime;
            tiptime += Time.deltaTime;
            if (tiptime >= 3f)
            {
                clickmanager.Instance.talkfunction(string.Format("你四处查看，在{0}周边的野外进行游历。",Maintitletext.text), "green");
                tiptime = 0f;
            }
            // With a 10 s cycle, one award roll and one tick of the ration counter happen per 10
            // seconds of exploring.
            if (operationtime >= adventruetime)
            {
                operationtime = 0f;
                judgeaward();
                foodreduce();
            }
        }
        else
        {
            clickmanager.Instance.talkfunction("身上的粮食不够了,你停止了探索。", "red");
            Player.Instance.state = Player.zhuantaiputong.idle;
        }
    }
    /// <summary>
    /// Random.Range(1, 30) with ints returns 1 to 29 inclusive. So 18, 12, 14 and 4 each have a 1
    /// in 29 chance, the range 26 to 29 has 4 in 29, and the other 21 values fall to the default
    /// branch, which grants lingyuan equal to Ternalmingwu.
    /// </summary>
    public void judgeaward()
    {
        int number = Random.Range(1, 30);
        if (number == 18)
        {
            clickmanager.Instance.talkfunction("你翻找瓦片，无意中捡到别人遗落的钱袋。", "yellow");
            Award.Instance.awardmoney(1, 20, 5);
        }
        else if (number == 12)
        {
            clickmanager.Instance.talkfunction("你与一头野兽不期而遇，你和它大战一场！", "red");
            Award.Instance.awardexp(1, 20, CharacterPanel.Instance.Ternalwudao);
        }
        else if (number == 14)
        {
            clickmanager.Instance.talkfunction("你运气太好了，发现一个遗落在野外的箱子！", "yellow");
            Award.Instance.getiteminitemsforchest(11, 12, 13);
        }
        else if (number > 25)
        {
            // The number > 25 branch is tested after the exact matches for 18, 12 and 14, but
            // those are all below 26, so the order does not change the odds. A new map for the
            // current location is awarded and the inventory's map view is refreshed.
            Award.Instance.awardnewmap(Maintitletext.text);
            InventoryManager.Instance.setmap();
        }
        else if (number == 4)
        {
            clickmanager.Instance.talkfunction("你无意中闯入一处灵气充溢的宝地！", "yellow");
            Award.Instance.awardmana(1, 20, CharacterPanel.Instance.Ternalmingwu );
        }
        else
        {
            clickmanager.Instance.talkfunction("你忙活了半天，没有什么收获。", "green");
            Player.Instance.lingyuan += CharacterPanel.Instance.Ternalmingwu;
            clickmanager.Instance.talkfunction(string.Format("出了一身臭汗，体质微微提升，体内灵气增加了<color=yellow>{0}</color>。", CharacterPanel.Instance.Ternalmingwu), "green");
        }
    }
    /// <summary>
    /// Returns the Amount of the first slot whose item is named 干粮, scanning slots in child order.
    /// Rations stacked in a later slot are not added in. Returns 0 when no slot holds one.
    /// </summary>
    int judgementfood()
    {
        foreach (Transform items in Allbagpart)
        {
            if (items.childCount > 0)
            {
                if (items.GetChild(0).GetComponent<ItemUI>().Item.Name == "干粮")
                {
                    return items.GetChild(0).GetComponent<ItemUI>().Amount;
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// Counts exploration cycles in the mission data and consumes one ration every ten cycles. For
    /// example, with 10 s cycles, 100 seconds of exploring destroy one ration.
    /// </summary>
    void foodreduce()
    {
        MissionData.Instance.missiondic["advantruetime"] = MissionData.Instance.missiondic["advantruetime"] + 1;
        // The equality test fires only on the tenth increment. The counter goes back to 0 only
        // inside the branch that finds and destroys a ration.
        if (MissionData.Instance.missiondic["advantruetime"] == 10)
        {
            foreach (Transform items in Allbagpart)
            {
                if (items.childCount > 0)
                {
                    if (items.GetChild(0).GetComponent<ItemUI>().Item.Name == "干粮")
                    {

                        Itemmanager.Instance.destroyitem(items.GetChild(0).GetComponent<ItemUI>());
                        // Reset before the break so the next ten cycles start counting from zero.
                        MissionData.Instance.missiondic["advantruetime"] = 0;
                        clickmanager.Instance.talkfunction("消耗了一份干粮。", "red");
                        // The break keeps the destroy to one ration per ten cycles, even when
                        // several slots hold rations.
                        break;
                    }
                }

            }
        }
    }
    //采矿
    public void digore()
    {
        // Because && short-circuits, judgeable (and its red message) runs only when the player is
        // idle. A busy player in some other state gets no message at all.
        if (Player.Instance.state == Player.zhuantaiputong.idle && judgeable("挖矿"))
        {
            clickmanager.Instance.talkfunction("你挥舞锄头，开始挖矿了。", "green");
            Player.Instance.state = Player.zhuantaiputong.wakuang;
        }
        else if (Player.Instance.state == Player.zhuantaiputong.wakuang)
        {
            clickmanager.Instance.talkfunction("你放下了锄头，停止挖矿。", "green");
            Player.Instance.state = Player.zhuantaiputong.idle;
        }
    }
    /// <summary>
    /// Mining has no failure path of its own. It runs until toggled off or stopped through
    /// stopidle.
    /// </summary>
    public void indigore()
    {
        operationtime = operationtime + Time.deltaTime;
        tiptime += Time.deltaTime;
        if (tiptime >= 3f)
        {
            clickmanager.Instance.talkfunction("你挥汗如雨，又是一锄头下去，似乎碰到了什么东西。", "green");
            tiptime = 0f;
        }
        if (operationtime >= digtime)
        {
            operationtime = 0f;
            getore();
        }
    }
    /// <summary>
    /// Random.Range(1, 90) gives 1 to 89. Values 85 to 89 (5 in 89) award a material from the
    /// listed IDs, 20 (1 in 89) stores item 156, and everything else finds nothing. The lingyuan
    /// gain below runs on every cycle whatever the roll.
    /// </summary>
    public void getore()
    {
        int number = Random.Range(1, 90);
        int[] materialquest = new int[5] { 5, 6, 18, 20, 21 };
        if (number >= 85)
        {
            Award.Instance.getmaterial(materialquest);
        }
        else if (number == 20)
        {
            clickmanager.Instance.talkfunction("似乎一只奇怪的小生命钻入了你的口袋里。", "yellow");
            Knapsack.Instance.StoreItem(156);
        }
        else
        {
            clickmanager.Instance.talkfunction("原来只是一块花岗岩，你扔开它，继续挖。", "yellow");
        }
        Player.Instance.lingyuan += CharacterPanel.Instance.Ternalmingwu;
        clickmanager.Instance.talkfunction(string.Format("你调整气息，感觉到随着辛苦劳动，体内灵气有所增加，灵气增加了<color=yellow>{0}</color>。", CharacterPanel.Instance.Ternalmingwu), "green");
    }
    //打工
    public void work()
    {
        // Working needs no skill or tool. Stopping it pays out through getmoney before returning
        // to idle.
        if (Player.Instance.state == Player.zhuantaiputong.idle)
        {
            clickmanager.Instance.talkfunction("你开始干起了活。", "green");
            Player.Instance.state = Player.zhuantaiputong.dagong;
        }
        else if (Player.Instance.state == Player.zhuantaiputong.dagong)
        {
            clickmanager.Instance.talkfunction("你放下了手头的工作，长舒了一口气。", "green");
            getmoney();
            Player.Instance.state = Player.zhuantaiputong.idle;
        }
    }
    /// <summary>
    /// Unlike other activities, the rare item roll here happens on each 3-second message tick and
    /// not on the cycle. Random.Range(0, 90) gives 0 to 89, so 10 is a 1 in 90 chance per tick.
    /// Each full 10 s cycle only adds one to the worktime counter; pay is collected when the player
    /// stops.
    /// </summary>
    public void inwork()
    {
        operationtime = operationtime + Time.deltaTime;
        tiptime += Time.deltaTime;
        if (tiptime >= 3f)
        {
            int number = Random.Range(0, 90);
            if (number == 10)
            {
                clickmanager.Instance.talkfunction("似乎一只奇怪的小生命钻入了你的口袋里。", "yellow");
                Knapsack.Instance.StoreItem(153);
            }
            clickmanager.Instance.talkfunction("你忙忙碌碌，累的满头大汗。", "green");
            tiptime = 0f;
        }
        if (operationtime >= worktime)
        {
            operationtime = 0f;
            // The count is kept in the mission data and not in a local field, so it is what
            // getmoney reads. For example, 35 seconds of work starting from operationtime 0 leaves
            // it at 3.
            MissionData.Instance.missiondic["worktime"] = MissionData.Instance.missiondic["worktime"] + 1;
        }
    }
    //获得金钱
    public void getmoney()
    {
        // Pays for every completed work cycle in one call, scaled by basiccaiyuan, and then clears
        // the count. Stopping before the first 10 s cycle completes pays nothing and prints a
        // scolding line.
        if (MissionData.Instance.missiondic["worktime"] > 0)
        {
            Award.Instance.awardmoneyall(MissionData.Instance.missiondic["worktime"], Player.Instance.basiccaiyuan);
            MissionData.Instance.missiondic["worktime"] = 0;
        }
        else
        {
            clickmanager.Instance.talkfunction("你这急性子，还没干一会儿活就惦记着工钱，店掌柜气的一个子也没给你。", "green");
        }
    }
    //采药
    public void collectherb()
    {
        // The same short-circuit as digore applies: the herb skill and shovel are checked only
        // when idle.
        if (Player.Instance.state == Player.zhuantaiputong.idle && judgeable("采药"))
        {
            clickmanager.Instance.talkfunction("你撸起袖子，想要从杂草丛中辨识出一株草药来。", "green");
            Player.Instance.state = Player.zhuantaiputong.caiyao;
        }
        else if (Player.Instance.state == Player.zhuantaiputong.caiyao)
        {
            clickmanager.Instance.talkfunction("你擦擦额头上的汗，收起了收集草药的小铲子。", "green");
            Player.Instance.state = Player.zhuantaiputong.idle;
        }
    }
    public void incollectherb()
    {
        operationtime = operationtime + Time.deltaTime;
        tiptime += Time.deltaTime;
        if (tiptime >= 3f)
        {
            clickmanager.Instance.talkfunction("你似乎发现了一株不一样的植物，光彩与一般植物不同，你连忙细细辨认。", "green");
            tiptime = 0f;
        }
        if (operationtime >= collectherbtime)
        {
            operationtime = 0f;
            getherb();
        }
    }
    /// <summary>
    /// Random.Range(1, 90) gives 1 to 89. Values 85 to 89 award a seed from the first list, 20
    /// stores item 152, and 30 awards a material from the second list. Each exact value has a 1 in
    /// 89 chance. lingyuan rises by Ternalmingwu on every cycle.
    /// </summary>
    public void getherb()
    {
        int number = Random.Range(1, 90);
        int[] materialquest = new int[8] { 1, 2, 3, 4, 5, 6, 7, 8 };
        int[] materialquest1 = new int[8] { 7, 15, 16, 23, 29, 34, 35, 73 };
        if (number >= 85)
        {
            Award.Instance.getmaterialseed(materialquest);
        }
        else if (number == 20)
        {
            clickmanager.Instance.talkfunction("似乎一只奇怪的小生命钻入了你的口袋里。", "yellow");
            Knapsack.Instance.StoreItem(152);
        }
        else if (number == 30)
        {
            Award.Instance.getmaterial(materialquest1);
        }
        else
        {
            clickmanager.Instance.talkfunction("你一拍脑袋，这不就是一株狗尾巴草吗，白忙活一场。", "yellow");
        }
        Player.Instance.lingyuan += CharacterPanel.Instance.Ternalmingwu;
        clickmanager.Instance.talkfunction(string.Format("你调整气息，感觉到随着辛苦劳动，体内灵气有所增加，灵气增加了<color=yellow>{0}</color>。", CharacterPanel.Instance.Ternalmingwu), "green");
    }
    //钓鱼
    public void fish()
    {
        if (Player.Instance.state == Player.zhuantaiputong.idle && judgeable("钓鱼"))
        {
            clickmanager.Instance.talkfunction("你披上一袭蓑衣，抛出鱼竿，开始钓鱼。", "green");
            Player.Instance.state = Player.zhuantaiputong.diaoyu;
        }
        else if (Player.Instance.state == Player.zhuantaiputong.diaoyu)
        {
            clickmanager.Instance.talkfunction("你收起鱼竿，背着一箩筐鱼满载而归。", "green");
            Player.Instance.state = Player.zhuantaiputong.idle;
        }
    }
    public void infish()
    {
        operationtime = operationtime + Time.deltaTime;
        tiptime += Time.deltaTime;
        if (tiptime >= 3f)
        {
            clickmanager.Instance.talkfunction("浮标一沉一浮，好像有鱼上钩了。", "green");
            tiptime = 0f;
        }
        if (operationtime >= fishtime)
        {
            operationtime = 0f;
            getfish();
        }
    }
    /// <summary>
    /// Same 1 to 89 roll. Values 85 to 89 call getorematerial with 46 and 50, 20 stores item 151,
    /// and the rest give nothing but the lingyuan gain.
    /// </summary>
    public void getfish()
    {
        int number = Random.Range(1, 90);
        if (number >= 85)
        {
            Award.Instance.getorematerial(46, 50);
        }
        else if (number == 20)
        {
            clickmanager.Instance.talkfunction("似乎一只奇怪的小生命钻入了你的口袋里。", "yellow");
            Knapsack.Instance.StoreItem(151);
        }
        else
        {
            clickmanager.Instance.talkfunction("你刚中带柔，用力一拉鱼竿，结果只是一节枯木。", "yellow");
        }
        Player.Instance.lingyuan += CharacterPanel.Instance.Ternalmingwu;
        clickmanager.Instance.talkfunction(string.Format("你调整气息，感觉到随着辛苦劳动，体内灵气有所增加，灵气增加了<color=yellow>{0}</color>。", CharacterPanel.Instance.Ternalmingwu), "green");
    }
    //狩猎
    public void hunt()
    {
        if (Player.Instance.state == Player.zhuantaiputong.idle && judgeable("打猎"))
        {
            clickmanager.Instance.talkfunction("你悄悄潜伏在兽群周围，将猎弓拉满。", "green");
            Player.Instance.state = Player.zhuantaiputong.hunt;
        }
        else if (Player.Instance.state == Player.zhuantaiputong.hunt)
        {
            clickmanager.Instance.talkfunction("你将猎弓收入行囊，拖着猎物满载而归。", "green");
            Player.Instance.state = Player.zhuantaiputong.idle;
        }
    }
    public void inhunt()
    {
        operationtime = operationtime + Time.deltaTime;
        tiptime += Time.deltaTime;
        if (tiptime >= 3f)
        {
            clickmanager.Instance.talkfunction("你将猎弓对准一头正在食草的野兽，弓箭一触即发。", "green");
            tiptime = 0f;
        }
        if (operationtime >= hunttime)
        {
            operationtime = 0f;
            gethunt();
        }
    }
    /// <summary>
    /// Random.Range(1, 30) gives 1 to 29, so only 10 awards a material, a 1 in 29 chance. Unlike
    /// the gathering activities, each cycle grows shizhanglilian by Ternalwudao and not lingyuan.
    /// </summary>
    public void gethunt()
    {
        int number = Random.Range(1, 30);
        int[] materialquest = new int[15] { 8, 10, 11, 13, 14, 17, 22, 24, 26, 27, 30, 31, 33, 71, 72 };
        if (number == 10)
        {
            Award.Instance.getmaterial(materialquest);
        }
        else
        {
            clickmanager.Instance.talkfunction("弓箭“嗖——”的一声，结果射了个空。", "yellow");
        }
        Player.Instance.shizhanglilian += CharacterPanel.Instance.Ternalwudao;
        clickmanager.Instance.talkfunction(string.Format("你抬了抬酸痛的手臂，对战斗有所领悟，实战历练增加了<color=yellow>{0}</color>。", CharacterPanel.Instance.Ternalwudao), "green");
    }

    //吐纳
    public void tuna()
    {
        // Breathing needs no skill or tool and never stops itself. It runs until toggled off or
        // stopped through stopidle.
        if (Player.Instance.state == Player.zhuantaiputong.idle)
        {
            clickmanager.Instance.talkfunction("你深吸一口气，盘腿坐下，开始吐纳天地灵气。", "green");
            Player.Instance.state = Player.zhuantaiputong.tuna;
        }
        else if (Player.Instance.state == Player.zhuantaiputong.tuna)
        {
            clickmanager.Instance.talkfunction("你眼睛忽然睁开，将全身灵气收入丹田，只觉得神清气爽。", "green");
            Player.Instance.state = Player.zhuantaiputong.idle;
        }
    }
    public void intuna()
    {
        operationtime = operationtime + Time.deltaTime;
        tiptime += Time.deltaTime;
        if (tiptime >= 3f)
        {
            clickmanager.Instance.talkfunction("天地灵气朝你慢慢汇集。", "green");
            tiptime = 0f;
        }
        if (operationtime >= tunatime)
        {
            operationtime = 0f;
            gettuna();
        }
    }
    /// <summary>
    /// The gain per 8 s cycle is the sum of both attributes. For example, Ternalwudao 3 and
    /// Ternalmingwu 4 add 7.
    /// </summary>
    public void gettuna()
    {
        Player.Instance.lingyuan += (CharacterPanel.Instance.Ternalwudao + CharacterPanel.Instance.Ternalmingwu);
        clickmanager.Instance.talkfunction(string.Format("天地灵气顺着经脉流入你体内，灵气增加了<color=yellow>{0}</color>。", CharacterPanel.Instance.Ternalwudao + CharacterPanel.Instance.Ternalmingwu), "green");
    }
    //疗伤
    public void recover()
    {
        // Healing has no flavour messages. Besides this toggle, it ends by itself in getrecover
        // once both pools are full.
        if (Player.Instance.state == Player.zhuantaiputong.idle)
        {
            clickmanager.Instance.talkfunction("你席地而坐，运用灵力恢复气血和真气。", "green");
            Player.Instance.state = Player.zhuantaiputong.liaoshang;
        }
        else if (Player.Instance.state == Player.zhuantaiputong.liaoshang)
        {
            clickmanager.Instance.talkfunction("你感到全身洋溢着热流，身体得到和很好的恢复。", "green");
            Player.Instance.state = Player.zhuantaiputong.idle; 
        }
    }
    public void inrecover()
    {
        operationtime = operationtime + Time.deltaTime;
        if (operationtime >= recovertime)
        {
            operationtime = 0f;
            getrecover();
        }
    }
    /// <summary>
    /// Each 5 s cycle adds 20% of the maximum, truncated to an int, to each pool below its maximum,
    /// then clamps to the maximum. For example, TernalHp 57 adds (int)11.4 = 11 per cycle. The
    /// reported amount is printed before the clamp, so on the last step it can be larger than what
    /// was actually added.
    /// </summary>
    public void getrecover()
    {
        if (Player.Instance.currenthp < CharacterPanel.Instance.TernalHp)
        {
            Player.Instance.currenthp += (int)(0.2f * CharacterPanel.Instance.TernalHp);
            clickmanager.Instance.talkfunction("气血恢复了" + (int)(0.2f * CharacterPanel.Instance.TernalHp) + "。", "green");
            if (Player.Instance.currenthp > CharacterPanel.Instance.TernalHp)
            {
                clickmanager.Instance.talkfunction("气血恢复了满了。", "yellow");
                Player.Instance.currenthp = CharacterPanel.Instance.TernalHp;
            }
        }
        if (Player.Instance.currentneiyuan < CharacterPanel.Instance.TernalMp)
        {
            Player.Instance.currentneiyuan += (int)(0.2f * CharacterPanel.Instance.TernalMp);
            clickmanager.Instance.talkfunction("真气恢复了" + (int)(0.2f * CharacterPanel.Instance.TernalMp) + "。", "green");
            if (Player.Instance.currentneiyuan > CharacterPanel.Instance.TernalMp)
            {
                clickmanager.Instance.talkfunction("真气恢复了满了。", "yellow");
                Player.Instance.currentneiyuan = CharacterPanel.Instance.TernalMp;
            }
        }
        // Healing stops itself once both HP and true qi are full (or above a maximum that has since
        // dropped). If both are already full on the first tick, it stops right away.
        if (Player.Instance.currenthp >= CharacterPanel.Instance.TernalHp && Player.Instance.currentneiyuan >= CharacterPanel.Instance.TernalMp)
        {
            Player.Instance.state = Player.zhuantaiputong.idle;
            clickmanager.Instance.talkfunction("你的身体状体已经恢复到了巅峰。", "yellow");
        }
    }

    //参悟
    public void ganwu()
    {
        // Contemplation never ends by itself. Each cycle is an independent roll until the player
        // stops it.
        if (Player.Instance.state == Player.zhuantaiputong.idle)
        {
            InventoryManager.Instance.tiptalk("你开始提升境界。");
            clickmanager.Instance.talkfunction("你深深吐了口气，开始提升境界。", "green");
            Player.Instance.state = Player.zhuantaiputong.ganwu;
        }
        else if (Player.Instance.state == Player.zhuantaiputong.ganwu)
        {
            clickmanager.Instance.talkfunction("你猛然起身，感到境界已然有所提高。", "green");
            Player.Instance.state = Player.zhuantaiputong.idle;
        }
    }
    public void inganwu()
    {
        operationtime = operationtime + Time.deltaTime;
        tiptime += Time.deltaTime;
        if (tiptime >= 3f)
        {
            clickmanager.Instance.talkfunction("你苦思武道之途，若有所悟。", "green");
            tiptime = 0f;
        }
        if (operationtime >= ganwutime)
        {
            operationtime = 0f;
            getganwu();
        }
    }
    /// <summary>
    /// Random.Range(1, 3) with ints returns 1 or 2, so each 10 s cycle has an even chance of
    /// calling randomjingjiezhi1.
    /// </summary>
    public void getganwu()
    {
        int number = Random.Range(1, 3);
        if (number == 1)
        {
            Player.Instance.randomjingjiezhi1();
        }
        else
        {
            clickmanager.Instance.talkfunction("你毫无感悟，额头留下汗珠。", "red");
        }
    }


    //突破
    public void tuposkill(SkilitemUI skillitemuiget)
    {
        // The skill slot is stored only when starting. Toggling off leaves the old reference in
        // skillitemui until the next start overwrites it.
        if (Player.Instance.state == Player.zhuantaiputong.idle)
        {
            InventoryManager.Instance.tiptalk("你开始突破技能。");
            clickmanager.Instance.talkfunction("你屏息凝神，开始尝试突破功法。", "green");
            Player.Instance.state = Player.zhuantaiputong.tuposkill;
            skillitemui = skillitemuiget;
        }
        else if (Player.Instance.state == Player.zhuantaiputong.tuposkill)
        {
            clickmanager.Instance.talkfunction("尝试突破功法仍旧没什么进展，你只得皱着眉头起身。", "green");
            Player.Instance.state = Player.zhuantaiputong.idle;
        }
    }
    public void intuposkill()
    {
        operationtime = operationtime + Time.deltaTime;
        tiptime += Time.deltaTime;
        if (tiptime >= 3f)
        {
            clickmanager.Instance.talkfunction("你苦思冥想，想要参破这瓶颈。", "green");
            tiptime = 0f;
        }
        if (operationtime >= tuposkilltime)
        {
            operationtime = 0f;
            gettuposkill();
        }
    }
    public void gettuposkill()
    {
        // The skill may have been forgotten meanwhile; the attempt ends with it.
        if (skillitemui == null)
        {
            clickmanager.Instance.talkfunction("尝试突破功法仍旧没什么进展，你只得皱着眉头起身。", "green");
            Player.Instance.state = Player.zhuantaiputong.idle;
            return;
        }
        // Random.Range(1, 21) gives 1 to 20, so only 2 succeeds, a 1 in 20 chance per 10 s cycle,
        // or 200 seconds expected. Success returns to idle. A failure still grows shizhanglilian
        // by Ternalwudao and the attempt goes on.
        int number = Random.Range(1, 21);
        if (number == 2)
        {
            Player.Instance.randomjinjiezhi();
            Award.Instance.awardtuposkill(skillitemui);
            Player.Instance.state = Player.zhuantaiputong.idle;
        }
        else
        {
            Player.Instance.shizhanglilian += CharacterPanel.Instance.Ternalwudao;
            clickmanager.Instance.talkfunction(string.Format("你虽然没有参破瓶颈，但是对功法有所领悟，实战历练增加了<color=yellow>{0}</color>。", CharacterPanel.Instance.Ternalwudao), "green");
        }
    }
    //炼化
    public void lianhua(ItemUI itemuiget)
    {
        // Refining shares itemui with dantian and absorbing. Its cycles keep calling awardlianhua
        // with the stored item, and nothing in this method ends them.
        if (Player.Instance.state == Player.zhuantaiputong.idle)
        {
            InventoryManager.Instance.tiptalk("你开始炼化灵根。");
            clickmanager.Instance.talkfunction("你将灵气引往灵台，开始炼化灵根。", "green");
            Player.Instance.state = Player.zhuantaiputong.lianhua;
            itemui = itemuiget;
        }
        else if (Player.Instance.state == Player.zhuantaiputong.lianhua)
        {
            clickmanager.Instance.talkfunction("你停止炼化灵根", "green");
            Player.Instance.state = Player.zhuantaiputong.idle;
        }
    }
    public void inlianhua()
    {
        operationtime = operationtime + Time.deltaTime;
        tiptime += Time.deltaTime;
        if (tiptime >= 3f)
        {
            clickmanager.Instance.talkfunction("灵气飞速消耗，增强你的灵根。", "green");
            tiptime = 0f;
        }
        if (operationtime >= lianhuatime)
        {
            operationtime = 0f;
            getlianhua();
        }
    }
    /// <summary>
    /// Passes the stored item straight to the award with no null check. Any stopping condition for
    /// refining would have to come from Award or from a toggle.
    /// </summary>
    public void getlianhua()
    {
        Award.Instance.awardlianhua(itemui);
    }


    //修炼丹田
    public void dantian(ItemUI itemuiget)
    {
        // Stores the item for getdantian, which awards it every 10 s cycle until the player
        // toggles off or calls stopidle.
        if (Player.Instance.state == Player.zhuantaiputong.idle)
        {
            InventoryManager.Instance.tiptalk("你开始修炼丹田。");
            clickmanager.Instance.talkfunction("你将灵气汇聚到丹田，逐渐滋补。", "green");
            Player.Instance.state = Player.zhuantaiputong.dantian;
            itemui = itemuiget;
        }
        else if (Player.Instance.state == Player.zhuantaiputong.dantian)
        {
            clickmanager.Instance.talkfunction("你停止滋补丹田。", "green");
            Player.Instance.state = Player.zhuantaiputong.idle;
        }
    }
    public void indantian()
    {
        operationtime = operationtime + Time.deltaTime;
        tiptime += Time.deltaTime;
        if (tiptime >= 3f)
        {
            clickmanager.Instance.talkfunction("灵气逐渐消耗，渐渐填满丹田。", "green");
            tiptime = 0f;
        }
        if (operationtime >= dantiantime)
        {
            operationtime = 0f;
            getdantian();
        }
    }
    public void getdantian()
    {
        Award.Instance.awardantian(itemui);
    }
    //修炼功法
    public void xiulian(SkilitemUI itemuiget)
    {
        // Overwrites the skill slot shared with breakthrough, so starting practice after a
        // breakthrough attempt changes which skill both use.
        if (Player.Instance.state == Player.zhuantaiputong.idle)
        {
            clickmanager.Instance.talkfunction("你开始修炼功法了。", "green");
            Player.Instance.state = Player.zhuantaiputong.xiulian;
            skillitemui = itemuiget;
        }
        else if (Player.Instance.state == Player.zhuantaiputong.xiulian)
        {
            clickmanager.Instance.talkfunction("你停止修炼功法了。", "green");
            Player.Instance.state = Player.zhuantaiputong.idle;
        }
    }
    public void inxiulian()
    {
        operationtime = operationtime + Time.deltaTime;
        tiptime += Time.deltaTime;
        if (tiptime >= 3f)
        {
            clickmanager.Instance.talkfunction("你加深了对功法的领悟。", "green");
            tiptime = 0f;
        }
        if (operationtime >= xiuliantime)
        {
            operationtime = 0f;
            getxiulian();
        }
    }
    /// <summary>
    /// Repeats every cycle until the player stops it, or the skill is gone (forgotten); there is
    /// no random roll.
    /// </summary>
    public void getxiulian()
    {
        if (skillitemui == null)
        {
            clickmanager.Instance.talkfunction("你停止修炼功法了。", "green");
            Player.Instance.state = Player.zhuantaiputong.idle;
            return;
        }
        Award.Instance.awardxiulian(skillitemui);
    }

    //境界升级
    public void shengji()
    {
        // Starting requires Player.cantupo() to be true. When it is false this method prints
        // nothing, and any feedback must come from cantupo itself.
        if (Player.Instance.state == Player.zhuantaiputong.idle)
        {
            if (Player.Instance.cantupo())
            {
                clickmanager.Instance.talkfunction("你感到已经到达了境界突破的边缘，开始尝试突破修真的境界。", "green");
                Player.Instance.state = Player.zhuantaiputong.shengji;
            }
        }
        else if (Player.Instance.state == Player.zhuantaiputong.shengji)
        {
            clickmanager.Instance.talkfunction("你将全身灵气收回，境界仍然止步不前。", "green");
            Player.Instance.state = Player.zhuantaiputong.idle;
        }
    }
    public void inshengji()
    {
        operationtime = operationtime + Time.deltaTime;
        tiptime += Time.deltaTime;
        if (tiptime >= 3f)
        {
            clickmanager.Instance.talkfunction("你将全身灵气流转，反复冲击丹田。", "green");
            tiptime = 0f;
        }
        if (operationtime >= shengjitime)
        {
            operationtime = 0f;
            getshengji();
        }
    }
    /// <summary>
    /// Random.Range(1, 21) gives 1 to 20, so only 5 breaks through, a 1 in 20 chance per cycle, and
    /// that returns to idle. On every failed cycle judgementleijie runs first and then lingyuan
    /// grows by Ternalmingwu.
    /// </summary>
    public void getshengji()
    {
        int number = Random.Range(1, 21);
        if (number == 5)
        {
            Award.Instance.awardjingjietupo();
            Player.Instance.state = Player.zhuantaiputong.idle;
        }
        else
        {
            Player.Instance.judgementleijie();
            Player.Instance.lingyuan += CharacterPanel.Instance.Ternalmingwu;
            clickmanager.Instance.talkfunction(string.Format("你虽然没有突破境界，但是运转灵气对身体有所裨益，灵气增加了<color=yellow>{0}</color>。", CharacterPanel.Instance.Ternalmingwu), "green");
        }
    }
    /// <summary>
    /// Maps an absorbable item name to the realm it needs. The first six names accept their realm
    /// or any later one, so they depend on the declared order of Player.Jingjie. The last four need
    /// exactly that realm. Any other name returns true.
    /// </summary>
    public bool judgeifcanxishou(string dantianname)
    {
        switch (dantianname)
        {
            // For example, 金丹 needs Yuanying or a later realm, while 元神 is accepted only at
            // Huasheng and not above.
            case "一口浊气":
                {
                    if (Player.Instance.myjingjie >= Player.Jingjie.Fanren)
                        return true;
                    else
                        return false;
                }
            case "混沌灵气":
                {
                    if (Player.Instance.myjingjie >= Player.Jingjie.Lianqi)
                        return true;
                    else
                        return false;
                }
            case "一团仙气":
                {
                    if (Player.Instance.myjingjie >= Player.Jingjie.Zhuji)
                        return true;
                    else
                        return false;
                }
            case "金丹胚胎":
                {
                    if (Player.Instance.myjingjie >= Player.Jingjie.Jingdang)
                        return true;
                    else
                        return false;
                }
            case "金丹":
                {
                    if (Player.Instance.myjingjie >= Player.Jingjie.Yuanying)
                        return true;
                    else
                        return false;
                }
            case "元婴":
                {
                    if (Player.Instance.myjingjie >= Player.Jingjie.Huasheng)
                        return true;
                    else
                        return false;
                }
            case "元神":
                {
                    if (Player.Instance.myjingjie == Player.Jingjie.Huasheng)
                        return true;
                    else
                        return false;
                }
            case "神魂":
                {
                    if (Player.Instance.myjingjie == Player.Jingjie.Dongxu)
                        return true;
                    else
                        return false;
                }
            case "身外化身":
                {
                    if (Player.Instance.myjingjie == Player.Jingjie.Dujie)
                        return true;
                    else
                        return false;
                }
            case "金身":
                {
                    if (Player.Instance.myjingjie == Player.Jingjie.Dacheng)
                        return true;
                    else
                        return false;
                }
        }
        return true;
    }
    //吸收灵根
    public void xishou(ItemUI itemuiget)
    {
        if (Player.Instance.state == Player.zhuantaiputong.idle)
        {
           // The realm check reads the item name before anything is stored. A refused item leaves
           // the player idle and itemui unchanged.
           if(judgeifcanxishou(itemuiget.Item.Name))
            {
                InventoryManager.Instance.tiptalk("你开始吸收灵根。");
                clickmanager.Instance.talkfunction("你开始融合吸收这灵物。", "green");
                Player.Instance.state = Player.zhuantaiputong.xishou;
                itemui = itemuiget;
            }
           else
            {
                clickmanager.Instance.talkfunction("你的境界不够，没有办法吸收。", "red");
            }


        }
        else if (Player.Instance.state == Player.zhuantaiputong.xishou)
        {
            clickmanager.Instance.talkfunction("其中灵气太过霸道，你还没有将其吸收。", "green");
            Player.Instance.state = Player.zhuantaiputong.idle;
        }
    }
    public void inxishou()
    {
        operationtime = operationtime + Time.deltaTime;
        tiptime += Time.deltaTime;
        if (tiptime >= 3f)
        {
            clickmanager.Instance.talkfunction("你闭目凝神，想要与其感应。", "green");
            tiptime = 0f;
        }
        if (operationtime >= xishoutime)
        {
            operationtime = 0f;
            // The argument is ignored by getxishou, which reads the itemui field directly.
            getxishou(itemui);
        }
    }
    /// <summary>
    /// The parameter is not read; the reward uses the item stored when absorbing started, and
    /// absorbing stops once that item has left the bag (discarded or sold). Success is 1 in 20 and
    /// returns to idle.
    /// </summary>
    public void getxishou(ItemUI itemuiget)
    {
        if (itemui == null)
        {
            clickmanager.Instance.talkfunction("其中灵气太过霸道，你还没有将其吸收。", "green");
            Player.Instance.state = Player.zhuantaiputong.idle;
            return;
        }
        // Random.Range(1, 21) gives 1 to 20, and only 5 succeeds (1 in 20). Success also calls
        // randomjinjiezhi before awarding and ends the activity. Failures grow lingyuan by
        // Ternalmingwu.
        int number = Random.Range(1, 21);
        if (number == 5)
        {
            Player.Instance.randomjinjiezhi();
            Award.Instance.awardxishoulinggen(itemui);
            Player.Instance.state = Player.zhuantaiputong.idle;
        }
        else
        {
            Player.Instance.lingyuan += CharacterPanel.Instance.Ternalmingwu;
            clickmanager.Instance.talkfunction(string.Format("你虽然没有将其吸收，但是运转灵气对身体有所裨益，灵气增加了<color=yellow>{0}</color>。", CharacterPanel.Instance.Ternalmingwu), "green");
        }
    }

    //领悟技能
    public void lingwu(Skill skillget)
    {
        // Both conditions must hold to start. When the player is busy with another activity and
        // the skill is unlearned, no branch matches and nothing is printed.
        if (Player.Instance.state == Player.zhuantaiputong.idle && Skillpanel.Instance.havenotlearnskill(skillget.ID))
        {
            clickmanager.Instance.talkfunction("你聚精会神，开始领悟技能。", "green");
            InventoryManager.Instance.tiptalk("你开始领悟技能。");
            Player.Instance.state = Player.zhuantaiputong.lingwu;
            skill = skillget;
        }
        else if (Player.Instance.state == Player.zhuantaiputong.lingwu)
        {
            clickmanager.Instance.talkfunction("你擦擦额头上的函数，心中满是遗憾的收起书卷。", "green");
            Player.Instance.state = Player.zhuantaiputong.idle;
        }
        else if (!Skillpanel.Instance.havenotlearnskill(skillget.ID))
        {
            // Reached when the skill is already learned and the player is either idle or busy with
            // a non-comprehension activity. It only prints; the state is left alone.
            clickmanager.Instance.talkfunction("你已经掌握了这门功法了。", "red");
            InventoryManager.Instance.tiptalk("你已经掌握了功法。");
        }

    }
    /// <summary>
    /// The only activity with a 5-second message interval. Its 8 s cycle means about one and a half
    /// messages per roll.
    /// </summary>
    public void inlingwu()
    {
        operationtime = operationtime + Time.deltaTime;
        tiptime += Time.deltaTime;
        if (tiptime >= 5f)
        {
            clickmanager.Instance.talkfunction("你心中默默推算这功法的演变，想要领悟其真谛。", "green");
            tiptime = 0f;
        }
        if (operationtime >= lingwutime)
        {
            operationtime = 0f;
            getlingwu();
        }
    }
    /// <summary>
    /// Random.Range(1, 21) gives 1 to 20, and only 10 succeeds (1 in 20). The award is looked up by
    /// skill.Name from the skill stored at start. Failures add Ternalwudao to shizhanglilian and
    /// keep going.
    /// </summary>
    public void getlingwu()
    {
        int number = Random.Range(1, 21);
        if (number == 10)
        {
            Player.Instance.randomjinjiezhi();
            Award.Instance.awardlingwujineng(skill.Name);
            Player.Instance.state = Player.zhuantaiputong.idle;
        }
        else
        {
            Player.Instance.shizhanglilian += CharacterPanel.Instance.Ternalwudao;
            clickmanager.Instance.talkfunction(string.Format("你虽然没有领悟功法，但是对功法有了更深的了解，实战历练增加了<color=yellow>{0}</color>。", CharacterPanel.Instance.Ternalwudao), "green");
        }

    }


    /// <summary>
    /// A general stop for whatever is running. Idle only gets a reminder, and the zhangdou state
    /// refuses to stop. Working is paid out exactly as in work(). Any other state drops straight to
    /// idle with a generic message, so that activity's own stop message does not appear.
    /// </summary>
    public void stopidle()
    {
        if (Player.Instance.state == Player.zhuantaiputong.idle)
        {
            clickmanager.Instance.talkfunction("你手头没有做任何事，武道之途不可懈怠也。", "green");
        }
        else if (Player.Instance.state == Player.zhuantaiputong.zhangdou)
        {
            clickmanager.Instance.talkfunction("停下来只能被动挨打！", "red");
        }
        else if (Player.Instance.state == Player.zhuantaiputong.dagong)
        {
            clickmanager.Instance.talkfunction("你放下了手头的工作，长舒了一口气。", "green");
            getmoney();
            Player.Instance.state = Player.zhuantaiputong.idle;
        }
        else
        {
            Player.Instance.state = Player.zhuantaiputong.idle;
            clickmanager.Instance.talkfunction("你放下了手头的事情，稍作休整。", "green");
        }
    }

    /// <summary>
    /// Needs TernalLingdong above 100, so exactly 100 is refused. It swaps between the two
    /// positions with y = 1 and y = -1, updating currentpositon before moving to the matching
    /// GameObject. From any other position the success message still prints but no move happens.
    /// </summary>
    public void jump()
    {
        if (CharacterPanel.Instance.TernalLingdong <= 100)
        {
            clickmanager.Instance.talkfunction("对面能看到岩壁，但是这崖壁险之又险，最好还是不要跳过去。", "red");
        }
        else
        {
            clickmanager.Instance.talkfunction("你狠下心来，纵身一跃，从石跳台上飞了过去。", "yellow");
            // Unity's Vector3 == treats vectors within a very small distance as equal, so tiny
            // float drift in currentpositon still matches.
            if (Player.Instance.currentpositon == new Vector3(-1f, 1f, -0.2f))
            {
                Player.Instance.currentpositon = new Vector3(-1f, -1f, -0.2f);
                clickmanager.Instance.movetoaplace(jushi);
            }
            else if (Player.Instance.currentpositon == new Vector3(-1f, -1f, -0.2f))
            {
                Player.Instance.currentpositon = new Vector3(-1f, 1f, -0.2f);
                clickmanager.Instance.movetoaplace(yabi);
            }
            
        }
    }
    /// <summary>
    /// Needs TernalJingli above 70. The istuikaijushi mission flag goes from 0 to 1 once, and later
    /// pushes only print a message.
    /// </summary>
    public void push()
    {
        if (CharacterPanel.Instance.TernalJingli <= 70)
        {
            clickmanager.Instance.talkfunction("嘿——哈，你用力一推，挤出一个屁来，巨石纹丝不动。", "red");
        }
        else if(MissionData.Instance.missiondic["istuikaijushi"]==0)
        {
            // Setting the flag to 1 is the lasting effect of this push. This method itself does
            // nothing further with the flag.
            clickmanager.Instance.talkfunction("你猛地发力，巨石被你推开。", "yellow");
            MissionData.Instance.missiondic["istuikaijushi"] =1;
        }
        else
        {
            clickmanager.Instance.talkfunction("你把这块石头推来推去也没有任何意思。", "yellow");
        }
    }
    /// <summary>
    /// Only prints a message; it changes no state.
    /// </summary>
    public void jianzhong()
    {
        clickmanager.Instance.talkfunction("你隐隐约约感觉到这剑冢不对劲，却又说不出在什么地方。", "yellow");
    }
}
