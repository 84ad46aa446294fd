/*
 * Drives cultivation through typed commands on a new game: absorbing a bag item, filling the
 * dantian from 灵气, refining a root and gaining insight on the mat, then the checks a realm break
 * makes in turn and the tribulation a failed break can bring. Tests set Player and root fields
 * directly to reach each state quickly, then assert on the printed log and on those fields.
 * WaitFor advances game time ten seconds at a time until a line appears, so long processes finish
 * without fixed waits.
 */
using System.Text;
using Xunit;

/// <summary>
/// Spiritual roots and the realm.
/// </summary>
public class RealmTests
{
    [Fact]
    public void AbsorbTheBreathThenFillTheDantianAndGainInsight()
    {
        Session session = Play.NewGame();
        session.Run("call Controlpanel.showandhidebag", "tap Allbagpart 0");
        Assert.Contains("你开始融合吸收这灵物。", session.Do("press 吸收"));
        string absorbed = WaitFor(session, "你成功将一口浊气吸收!", 600);
        Assert.Contains("你成功将一口浊气吸收!", absorbed);
        Assert.Contains("你的境界值增加了", absorbed);

        Player player = Player.Instance;
        // Each 修炼 step moves 5 灵气 from lingyuan into the dantian, so 100 becomes 95 after the
        // first step.
        player.lingyuan = 100;
        session.Run("call Controlpanel.showandhidebag", "call Controlpanel.showandhidelinggen");
        Assert.Equal("一口浊气", session.Do("show linggenslots"));
        session.Do("tap linggenslots 7");
        session.Do("press 修炼");
        Assert.Contains("你消耗了5点灵气，填入丹田。", session.Do("wait 10"));
        Assert.Equal(95, player.lingyuan);
        session.Do("call Operation.stopidle");

        player.lingyuan = 200;
        // Item 179 goes into a root slot and is listed before the breath; refining it then also
        // spends 5 灵气 a step.
        linggenpanel.Instance.PutOn(InventoryManager.Instance.GetItemById(179));
        Assert.Equal("金灵根\n一口浊气", session.Do("show linggenslots"));
        session.Run("tap linggenslots 0", "press 炼化");
        Assert.Contains("你消耗了5点灵气，融入灵根。", WaitFor(session, "融入灵根", 10));
        // The long wait lets refining run until the root's tooltip shows year 2.
        session.Do("wait 230");
        session.Run("call Operation.stopidle", "tap linggenslots 0");
        Assert.Contains("灵根年份：2(", session.Do("show 提示信息块(Clone)"));
        session.Do("call Controlpanel.showandhidelinggen");

        // The mat 草蒲团 is touched from tile (-2,4), so the player steps there first.
        session.Run("click -2 4", "call MapitemUI.ontouch@草蒲团");
        session.Do("press 感悟");
        Assert.Contains("你的境界值增加了", WaitFor(session, "你的境界值增加了", 100));

        // A root thrown away while it is being absorbed is not absorbed.
        session.Run("call Operation.stopidle", "call Knapsack.StoreItem 18", "call Controlpanel.showandhidebag",
            "tap Allbagpart 0", "press 吸收", "tap Allbagpart 0", "press 丢弃", "press 确定");
        Assert.Contains("你还没有将其吸收。", session.Do("wait 10"));
        // The abandoned absorption also leaves the player idle.
        Assert.Equal(Player.zhuantaiputong.idle, player.state);
    }

    [Fact]
    public void TheRealmRefusesUntilItsConditionsHoldThenBreaksARealmAtATime()
    {
        Session session = Play.NewGame();
        // Item 19 is stored and then tapped in bag slot 5; at the 凡人 realm it cannot be absorbed.
        session.Run("call Knapsack.StoreItem 19", "call Controlpanel.showandhidebag", "tap Allbagpart 5");
        Assert.Contains("你的境界不够，没有办法吸收。", session.Do("press 吸收"));
        session.Run("call Controlpanel.showandhidebag", "click -2 4", "call MapitemUI.ontouch@草蒲团");
        Assert.Contains("你的境界还没有到达第十层，无法突破。", session.Do("press 升阶"));

        Player player = Player.Instance;
        // duan counts layers from zero across realms: 9 shows as 凡人十层 and 20 as 炼气一层. From duan 8
        // with 179 realm points, insight soon reaches the tenth layer, where points sit at 0/200
        // and growth stalls.
        player.duan = 8;
        player.currentjinjiezhi = 179;
        session.Do("press 感悟");
        string risen = WaitFor(session, "你的境界提升到了凡人十层。", 200);
        Assert.Contains("你的境界已经停滞，需要突破到下一个境界。", risen);
        Assert.Contains("你的境界已经停滞", WaitFor(session, "停滞", 100));
        // A further press while stalled changes nothing: the layer stays 9 and the points stay 0.
        session.Do("press 感悟");
        Assert.Equal(9, player.duan);
        Assert.Equal(0, player.currentjinjiezhi);
        Assert.Contains("凡人十层(0/200(停滞))", session.Run("call Controlpanel.showandhideState", "show updatestate"));

        // The break checks run in a fixed order, each with its own refusal: 气血 cap 300 and 500 灵气
        // (499 fails, 700 passes), then a root in the dantian, then a full dantian.
        Assert.Contains("突破炼体需要气血值到达300，残留灵气500点。", session.Do("press 升阶"));
        player.maxhp = 300;
        player.lingyuan = 499;
        Assert.Contains("突破炼体需要气血值到达300，残留灵气500点。", session.Do("press 升阶"));
        player.lingyuan = 700;
        Assert.Contains("不知何故你的丹田空空如也，无法修行。", session.Do("press 升阶"));
        linggenpanel.Instance.PutOn(InventoryManager.Instance.GetItemById(18));
        Assert.Contains("你丹田内的灵气尚未充盈，无法进行冲击境界。", session.Do("press 升阶"));

        // Practising on slot 7 fills the dantian, and only after that does 升阶 begin the break.
        session.Run("call Controlpanel.showandhidelinggen", "tap linggenslots 7", "press 修炼");
        WaitFor(session, "丹田已经充满了。", 300);
        session.Do("call Controlpanel.showandhidelinggen");
        Assert.Contains("你感到已经到达了境界突破的边缘", session.Do("press 升阶"));
        string broke = WaitFor(session, "你踏入炼体境界", 3000);
        Assert.Contains("你踏入炼体境界", broke);
        Assert.Equal(Player.Jingjie.Lianti, player.myjingjie);
        Assert.Contains("炼体一层", session.Do("show updatestate"));
        session.Do("call Controlpanel.showandhidelinggen");
        // After the break the root slot holds 混沌灵气 in place of the breath.
        Assert.Equal("混沌灵气", session.Do("show linggenslots"));
        session.Do("call Controlpanel.showandhidelinggen");

        // Layer 19 is the last of 炼体. Attributes, inner reserve, 灵气 and 气血 are set high, and the
        // chaos root is filled by setting its experience to its content.
        player.duan = 19;
        player.basicQili = player.basicLingdong = player.basicDongcha = 100;
        player.basicHuti = player.basicGedang = player.basicKuangbao = 100;
        player.maxneiyuan = 500;
        player.lingyuan = 2000;
        player.currenthp = 100000;
        linggen chaos = (linggen)InventoryManager.Instance.GetItemById(19);
        chaos.CurrentExp = chaos.NextnianExp = chaos.Content;
        session.Do("wait 1");
        session.Do("press 升阶");
        Assert.Contains("你踏入炼气境界", WaitFor(session, "你踏入炼气境界", 3000));
        Assert.Equal(20, player.duan);
        Assert.Contains("炼气一层", session.Do("show updatestate"));

        // At 筑基 with duan 39 the break is refused as the limit of the heavenly way.
        player.myjingjie = Player.Jingjie.Zhuji;
        player.duan = 39;
        Assert.Contains("你的境界已经到达了天道的限制，目前无法突破。", session.Do("press 升阶"));
    }

    [Fact]
    public void AFailedBreakCanCallDownTheTribulationThatKills()
    {
        Session session = Play.NewGame();
        Player player = Player.Instance;
        // The tenth-layer, 气血-cap, 灵气 and full-root conditions are all met, but 气血 is 1. The first
        // 30-point thunder strike leaves the player dying, idle and still at 凡人.
        player.duan = 9;
        player.iscanshengji = 0;
        player.maxhp = 300;
        player.lingyuan = 500;
        player.currenthp = 1;
        linggen breath = (linggen)InventoryManager.Instance.GetItemById(18);
        breath.CurrentExp = breath.NextnianExp = breath.Content;
        linggenpanel.Instance.PutOn(breath);
        session.Do("wait 1");
        Assert.Contains("开始尝试突破修真的境界", session.Do("call Operation.shengji"));
        string read = WaitFor(session, "天雷", 2000);
        Assert.Contains("你冲击境界引来天劫，一道天雷劈在你身上，气血减少了30。", read);
        Assert.Contains("你气血耗尽，倒在了地上。", read);
        Assert.Contains("<濒死>", player.idlelist);
        Assert.Equal(Player.Jingjie.Fanren, player.myjingjie);
        Assert.Equal(Player.zhuantaiputong.idle, player.state);
    }

    /// <summary>Waits in steps of 10 s until the text shows or the time is up; returns all it read.</summary>
    static string WaitFor(Session session, string text, int seconds)
    {
        StringBuilder read = new StringBuilder();
        // The text is checked before each wait, so the loop stops once it shows; for 600 seconds
        // it waits at most 60 times. A missing text does not fail here: the caller's Assert does.
        for (int waited = 0; waited < seconds && !read.ToString().Contains(text); waited += 10)
        {
            read.AppendLine(session.Do("wait 10"));
        }
        return read.ToString();
    }
}
