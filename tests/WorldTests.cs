/*
 * Moves the player over the tile map, by clicking tile coordinates or jumping to named places, and
 * checks what each move prints and where the player ends up. Gates refuse with their own message
 * until a kill is recorded, a key is spent or a stat is raised. Dungeons cost one stamina to enter
 * and keep the entry tile for saves. Map things are touched, then a button is pressed. Player
 * fields are set directly to pass stat checks.
 */
using UnityEngine;
using Xunit;

/// <summary>The world (tiles, regions, gates, dungeons, the map things, 入神/出神).</summary>
public class WorldTests
{
    [Fact]
    public void MovingGoesToANeighbourOnlyNamesTheRegionAndIsRefusedWhileBusy()
    {
        Session s = Play.NewGame();
        // The player starts on (-2,5). A tile two columns away and a diagonal one give no arrival
        // line, while (-1,5), one step along an axis, does.
        Assert.DoesNotContain("你来到了", s.Do("click 0 5"));
        Assert.DoesNotContain("你来到了", s.Do("click -1 4"));
        Assert.Contains("你来到了猎人小屋。", s.Do("click -1 5"));
        string walk = s.Run("click -1 4", "click -1 3", "click -1 2");
        Assert.Contains("你来到了断崖。", walk);
        Assert.Contains("你来到了断崖山。", walk);
        // Tile positions keep z at -0.2.
        Assert.Equal(new Vector3(-1f, 2f, -0.2f), Player.Instance.currentpositon);
        Assert.Contains("崖壁", s.Run("click -1 1", "show Themaplooklike"));

        s.Do("call Operation.tuna");
        // While 吐纳 runs, moving is refused; after stopping idle, the same move goes through.
        Assert.Contains("你没有办法离开，你正在吐纳。", s.Do("click -1 2"));
        s.Do("call Operation.stopidle");
        Assert.Contains("你来到了断崖。", s.Do("click -1 2"));
    }

    [Fact]
    public void GatesRefuseWithTheirMessageUntilOpened()
    {
        Session s = Play.NewGame();
        s.Do("click -3 5");
        // The 泥鬼 blocks (-4,5) and the mud blocks (-3,4), so the player stays on (-3,5).
        Assert.Contains("泥鬼拦住了你", s.Do("click -4 5"));
        Assert.Contains("这里一地淤泥", s.Do("click -3 4"));
        Assert.Equal(new Vector3(-3f, 5f, -0.2f), Player.Instance.currentpositon);
        // Recording the 泥鬼 as killed opens its gate.
        s.Do("call MissionData.changemissionidlebykill 泥鬼");
        Assert.Contains("你来到了隐蔽山沟。", s.Do("click -4 5"));
        s.Do("call MapitemUI.ontouch@箱子");
        // Either a find or an empty box passes the first search; the second is always refused as
        // already opened.
        Assert.Matches("你得到了|空空如也", s.Do("press 搜寻"));
        Assert.Contains("这里已经打开过了。", s.Do("press 搜寻"));

        // The back yard takes one key at each entry.
        s.Do("call clickmanager.movetoaplace 牛宅大门");
        Assert.Contains("你身上没有后院的钥匙", s.Do("click 2 6"));
        s.Do("call Knapsack.StoreItem 170");
        // The key from item 170 is used up on entry, so coming back in from (3,6) needs another.
        Assert.Contains("你使用了一把后院钥匙。", s.Do("click 2 6"));
        s.Do("click 3 6");
        Assert.Contains("你身上没有后院的钥匙", s.Do("click 2 6"));

        s.Do("call clickmanager.movetoaplace 虚无法阵");
        // The rift at (-19,8) in 虚无法阵 refuses with its own line.
        Assert.Contains("无法穿越的虚空裂隙", s.Do("click -19 8"));
    }

    [Fact]
    public void ADungeonCostsStaminaLeavesBackAndIsRefusedWithoutStamina()
    {
        string dir = Play.NewDataDir();
        Session s = Play.NewGame(1, dir);
        s.Do("call clickmanager.movetoaplace 矿坑");
        s.Do("call MapitemUI.ontouch@噬金鼠洞");
        Assert.Contains("噬金鼠的老巢", s.Do("press 查看"));
        // Entering takes exactly one stamina and sets isinfuben.
        int stamina = Player.Instance.currentili;
        string enter = s.Do("press 钻入");
        Assert.Contains("你扣除了1点体力。", enter);
        Assert.Contains("你来到了噬金鼠洞口。", enter);
        Assert.Equal(stamina - 1, Player.Instance.currentili);
        Assert.True(Player.Instance.isinfuben);
        // Inside, a second entry is not made and costs nothing.
        s.Do("call Mapmanager.tomap 噬金鼠洞");
        Assert.Equal(stamina - 1, Player.Instance.currentili);

        Assert.Contains("你来到了鼠道。", s.Do("click -18 -10"));
        s.Do("call MapitemUI.ontouch@鼠洞");
        // The hole may lead to any of three rooms, so each passes.
        Assert.Matches("你来到了鼠(道|窝|仓)。", s.Do("press 钻"));

        Assert.Contains("你来到了矿坑。", s.Do("press 离开"));
        Assert.False(Player.Instance.isinfuben);
        // After leaving, the 可用操作模块 panel shows nothing.
        Assert.Equal("", s.Do("show 可用操作模块"));
        // A save made after leaving loads on the tile the player left by.
        Assert.Equal(new Vector3(7f, -4f, -0.2f), Player.Instance.currentpositon);
        s.Do("call InventoryManager.Savegame");
        s = Play.Open(1, dir);
        s.Do("call Controlpanel.showandhidestartpanelforload");
        Assert.Contains("-----矿坑", s.Do("show Themaplooklike"));
        s.Do("call MapitemUI.ontouch@噬金鼠洞");

        Player.Instance.currentili = 0;
        // With zero stamina, entry is refused and the player stays outside.
        Assert.Contains("你的体力已经为零，没有办法前去地图。", s.Do("press 钻入"));
        Assert.False(Player.Instance.isinfuben);

        // A save made inside loads on the tile the player went in by.
        Player.Instance.currentili = 1;
        s.Run("press 钻入", "click -18 -10", "call InventoryManager.Savegame");
        Play.Open(1, dir).Do("call Controlpanel.showandhidestartpanelforload");
        // Although this save was made deeper inside, the load puts the player on (7,-4), the entry
        // tile.
        Assert.Equal(new Vector3(7f, -4f, -0.2f), Player.Instance.currentpositon);
    }

    [Fact]
    public void TheCliffJumpAndTheBoulderOpenTheValley()
    {
        Session s = Play.NewGame();
        s.Run("click -1 5", "click -1 4", "click -1 3", "click -1 2", "click -1 1");
        s.Do("call MapitemUI.ontouch@石跳台");
        Assert.Contains("最好还是不要跳过去", s.Do("press 跳跃"));
        // At the starting stats the jump is refused; 灵动 and 气力 of 200 let it land on 巨石台.
        Player.Instance.basicLingdong = 200;
        Player.Instance.basicQili = 200;
        s.Do("call MapitemUI.ontouch@石跳台");
        Assert.Contains("你来到了巨石台。", s.Do("press 跳跃"));
        // The boulder blocks (-1,-2) until it is pushed.
        Assert.Contains("一块巨石横在你的面前", s.Do("click -1 -2"));
        s.Do("call MapitemUI.ontouch@巨石");
        Assert.Contains("巨石被你推开", s.Do("press 推动"));
        Assert.Contains("你来到了崖谷。", s.Do("click -1 -2"));
    }

    [Fact]
    public void TheVineTheStatuesThePillarsAndTheBloodSword()
    {
        Session s = Play.NewGame();
        s.Run("call clickmanager.movetoaplace 妖藤林", "call MapitemUI.ontouch@青色藤蔓", "press 抓住",
            "click -18 -10", "click -19 -10", "call MapitemUI.ontouch@长藤");
        Assert.Contains("你的身法太低了", s.Do("press 滑动"));
        // The long vine needs more 身法, and basicLingdong 200 is enough.
        Player.Instance.basicLingdong = 200;
        s.Do("call MapitemUI.ontouch@长藤");
        Assert.Contains("你来到了左下藤。", s.Do("press 滑动"));
        s.Do("call MapitemUI.ontouch@妖树灵像");
        Assert.Contains("一股妖气尖叫着飞了出去", s.Do("press 打破"));
        s.Run("call clickmanager.movetoaplace 右下藤", "call MapitemUI.ontouch@妖树灵像");
        // The first statue only frees a demon spirit; breaking the second makes 枯藤老妖 appear on the
        // tree top.
        Assert.Contains("似乎树顶发生了什么", s.Do("press 打破"));
        Assert.Contains("枯藤老妖", s.Run("call clickmanager.movetoaplace 树顶", "show 场景物体模块"));
        s.Do("press 离开");

        // Four pillars hold up the water spirit; the player survives them with enough blood.
        s.Run("call clickmanager.movetoaplace 溪边", "call MapitemUI.ontouch@水旋涡", "press 跳入", "click -18 -10");
        // 5000 气血 lasts through four pillars, and after the fourth the water spirit's 气血 is 1000.
        Player.Instance.currenthp = 5000;
        string pillars = "";
        for (int i = 0; i < 4; i++)
        {
            pillars += s.Run("call MapitemUI.ontouch@血水神柱", "press 击碎");
        }
        Assert.Contains("你打破了第4根柱子。", pillars);
        Assert.Contains("青溪水灵的力量被削弱了", pillars);
        Assert.Equal(1000, Dataforxueshui.Instance.shuiling.currenthp);
        s.Do("press 离开");

        s.Run("call clickmanager.movetoaplace 小妖山头", "call MapitemUI.ontouch@剑冢", "press 打破", "click -18 -10");
        // Each guard, at (-18,-11) and at (-18,-12), blocks until its kill is recorded.
        Assert.Contains("守阵人拉住了你", s.Do("click -18 -11"));
        s.Run("call MissionData.changemissionidlebykill 守阵人", "click -18 -11");
        Assert.Contains("无名剑神举起手中血剑", s.Do("click -18 -12"));
        s.Run("call MissionData.changemissionidlebykill 无名剑神", "click -18 -12", "call MapitemUI.ontouch@血剑");
        Assert.Contains("血剑台上静静地悬着一把魔剑", s.Do("press 查看"));
    }

    [Fact]
    public void TheCoinStatuePaysThreeTimes()
    {
        Session s = Play.NewGame();
        s.Run("call clickmanager.movetoaplace 矿坑", "call MapitemUI.ontouch@噬金鼠洞", "press 钻入");
        int coins = Player.Instance.CoinAmount;
        string paid = s.Run("call Dataforshijingshu.givemoneytome", "call Dataforshijingshu.givemoneytome",
            "call Dataforshijingshu.givemoneytome");
        // The number of pieces minus one counts the payment lines: three.
        Assert.Equal(3, paid.Split("你往雕像上砸了一块钱。").Length - 1);
        Assert.Equal(coins - 3, Player.Instance.CoinAmount);
        // A fourth call is refused and takes no coin.
        Assert.Contains("这个雕像已经不能起作用了。", s.Do("call Dataforshijingshu.givemoneytome"));
        Assert.Equal(coins - 3, Player.Instance.CoinAmount);
    }

    [Fact]
    public void EnteringTheTranceGoesToTheVoidAndBack()
    {
        Session s = Play.NewGame();
        Assert.Contains("你身形一晃，落入了虚空法阵之中", s.Do("call csbutton.changgeposition"));
        // The button reads 出神 while in the trance and 入神 after; the player moves between (-18,8)
        // at z -0.1 in the void and (-2,5) at z -0.2.
        Assert.Equal("出神", s.Do("show 入神"));
        Assert.Equal(new Vector3(-18f, 8f, -0.1f), Player.Instance.transform.position);
        Assert.Contains("你来到了虚空边缘。", s.Do("click -17 8"));
        Assert.Contains("再度回到了现实的世界里", s.Do("call csbutton.changgeposition"));
        Assert.Equal("入神", s.Do("show 入神"));
        Assert.Equal(new Vector3(-2f, 5f, -0.2f), Player.Instance.transform.position);

        // The void's circle takes the player to the hut.
        s.Run("call clickmanager.movetoaplace 虚无法阵", "call MapitemUI.ontouch@传送法阵");
        // The 传送法阵 in 虚无法阵 takes the player to 破茅屋 through its 茅屋 button.
        Assert.Contains("你来到了破茅屋。", s.Do("press 茅屋"));
    }
}
