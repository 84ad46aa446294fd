/*
 * Learns 王八心法 from the book the bones give, then drives it through the 功法 panels. Equipping it
 * puts its move, 吐纳 and 疗伤 on the skill bar, which survives a save and load. Practice spends 实战历练
 * up to a bottleneck at layer 3, which 突破 lifts to 4, and forgetting ends practice. The move only
 * hits in a fight, then leaves the bar until its cooldown passes. BagIndex reads the bag panel, so
 * callers open it first.
 */
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// Learning a skill from a book, equipping it, practising it to the bottleneck, breaking
/// through, forgetting it, and using its move in a fight.
/// </summary>
public class SkillTests
{
    [Fact]
    public void BookTeachesTheSkillOnceAndRefusesWhenKnown()
    {
        Session session = Play.NewGame();
        Learn(session);
        Assert.Contains("王八心法", session.Run("call Controlpanel.showandhidebag", "call Controlpanel.showandhidegongfa", "show skillslots"));

        string again = session.Run("call Controlpanel.showandhidegongfa", "call Controlpanel.showandhidebag",
            "tap Allbagpart " + BagIndex("王八心法"), "press 领悟");
        // A second 领悟 of a known book is refused before any study starts.
        Assert.Contains("你已经掌握了这门功法了。", again);
        Assert.DoesNotContain("开始领悟技能", again);
    }

    [Fact]
    public void XinfaEquippedGivesItsMoveTunaAndLiaoshangAndKeepsThemAcrossALoad()
    {
        string dataDir = Play.NewDataDir();
        Session session = Play.NewGame(1, dataDir);
        Learn(session);
        session.Run("call Controlpanel.showandhidebag", "call Controlpanel.showandhidegongfa", "tap skillslots 0");
        Assert.Contains("装备\n修炼\n遗忘", session.Do("show 提示信息块(Clone)"));
        session.Do("press 装备");
        // Equipping the xinfa fills the skill module with its move plus 吐纳 and 疗伤.
        Assert.Equal("气贯长虹\n吐纳\n疗伤", session.Do("show 技能模块"));
        Assert.Contains("开始吐纳天地灵气", session.Do("press 吐纳"));
        session.Do("press 吐纳");
        session.Do("call InventoryManager.Savegame");

        Session loaded = Play.Open(1, dataDir);
        loaded.Run("call Controlpanel.showandhidestartpanelforload", "call Controlpanel.showandhidegongfa");
        // After the load the skill is still in the equipped slot and the bar is rebuilt from it.
        Assert.Equal("王八心法", loaded.Do("show skillequipslots"));
        Assert.Equal("气贯长虹\n吐纳\n疗伤", loaded.Do("show 技能模块"));

        loaded.Do("tap skillequipslots 0");
        Assert.Contains("卸下\n修炼", loaded.Do("show 提示信息块(Clone)"));
        loaded.Do("press 卸下");
        // Unequipping empties the bar and returns the skill to the learned list.
        Assert.Equal(string.Empty, loaded.Do("show 技能模块"));
        Assert.Equal("王八心法", loaded.Do("show skillslots"));
    }

    [Fact]
    public void PractiseStopsAtTheBottleneckUntilABreakthroughThenForget()
    {
        Session session = Play.NewGame();
        Learn(session);
        session.Run("call Controlpanel.showandhidebag", "call Controlpanel.showandhidegongfa",
            "tap skillslots 0", "press 装备", "tap skillequipslots 0");
        // Before the bottleneck, the equipped skill's menu offers no 突破.
        Assert.DoesNotContain("突破", session.Do("show 提示信息块(Clone)"));
        // What 领悟 left of 实战历练 is soon spent.
        string spent = session.Do("press 修炼") + WaitFor(session, "消耗殆尽", 600);
        Assert.Contains("你消耗了2点实战历练转化为功法熟练度。", spent);
        Assert.Contains("你体内的实战历练已经消耗殆尽。", spent);

        // A 历练丹 gives more.
        session.Run("call Controlpanel.showandhidegongfa", "call Controlpanel.showandhidebag", "call Knapsack.StoreItem 94");
        session.Run("tap Allbagpart " + BagIndex("历练丹"), "press 使用", "call Controlpanel.showandhidebag",
            "call Controlpanel.showandhidegongfa", "tap skillequipslots 0", "press 修炼");
        // The pill's 实战历练 carries the skill to its bottleneck at layer 3, where practice stops
        // gaining.
        WaitFor(session, "已经到达了修炼瓶颈", 3000);
        Assert.Contains("当前层数:3(", session.Run("tap skillequipslots 0", "show 提示信息块(Clone)"));
        Assert.Contains("王八心法已经到达了修炼瓶颈，请先突破瓶颈！", session.Run("press 修炼", "wait 11"));

        session.Run("tap skillequipslots 0", "press 突破");
        Assert.Contains("终于突破了王八心法的瓶颈", WaitFor(session, "终于突破了", 2000));
        string tooltip = session.Run("tap skillequipslots 0", "show 提示信息块(Clone)");
        Assert.Contains("当前层数:4(", tooltip);
        // Once broken, the skill is at layer 4 and 突破 leaves the menu.
        Assert.DoesNotContain("突破", tooltip);

        // Practice is started from the learned list, and the skill is then forgotten while it
        // runs.
        session.Run("press 卸下", "tap skillslots 0", "press 修炼", "tap skillslots 0", "press 遗忘", "press 确定");
        Assert.Equal(string.Empty, session.Do("show skillslots"));
        // Practice ends with the skill it was practising.
        Assert.Contains("你停止修炼功法了。", session.Do("wait 11"));
        Assert.Equal(Player.zhuantaiputong.idle, Player.Instance.state);
    }

    [Fact]
    public void MoveStrikesOnlyInAFightAndWaitsItsCooldown()
    {
        Session session = Play.NewGame();
        Learn(session);
        session.Run("call Controlpanel.showandhidebag", "call Controlpanel.showandhidegongfa",
            "tap skillslots 0", "press 装备", "call Controlpanel.showandhidegongfa");
        Assert.Contains("你现在没有在战斗，无法施展气贯长虹。", session.Do("press 气贯长虹"));
        // The 泥鬼 stands on tile (-3,5); touching it and pressing 攻击 starts the fight.
        session.Run("wait 9", "click -3 5", "call CharacterUI.ontouch@泥鬼", "press 攻击");
        // 力道 14 and the move's 0 against the 泥鬼's 护体 8.
        Assert.Contains("你使出一招气贯长虹，泥鬼受到了6点伤害。", session.Do("press 气贯长虹"));
        // Right after the strike the move's button is gone, and eight seconds later it is back.
        Assert.Contains("? no button 气贯长虹", session.Do("press 气贯长虹"));
        session.Do("wait 8");
        Assert.Contains("你使出一招气贯长虹", session.Do("press 气贯长虹"));
    }

    /// <summary>The bones give the book 王八心法; 领悟 it until the skill is learned.</summary>
    static void Learn(Session session)
    {
        // The bones' award puts the book in the bag, and the bag is opened so BagIndex can find
        // it.
        session.Run("call Award.isfindbody", "call Controlpanel.showandhidebag");
        session.Do("tap Allbagpart " + BagIndex("王八心法"));
        Assert.Contains("你聚精会神，开始领悟技能。", session.Do("press 领悟"));
        Assert.Contains("你已经领悟了王八心法!", WaitFor(session, "你已经领悟了", 2000));
    }

    static string WaitFor(Session session, string text, int seconds)
    {
        StringBuilder all = new StringBuilder();
        // Checks for the text before each ten-second wait and returns all it read, whether or not
        // the text showed.
        for (int t = 0; t < seconds && !all.ToString().Contains(text); t += 10)
        {
            all.Append(session.Do("wait 10")).Append('\n');
        }
        return all.ToString();
    }

    static int BagIndex(string name)
    {
        // GameObject.Find only returns active objects, so this needs the bag panel open.
        Transform bag = GameObject.Find("Allbagpart").transform;
        for (int i = 0; i < bag.childCount; i++)
        {
            Transform slot = bag.GetChild(i);
            // Empty slots have no child and are skipped; the first slot whose item name matches
            // wins, and -1 means no match.
            if (slot.childCount > 0 && slot.GetChild(0).GetComponent<ItemUI>().Item.Name == name)
            {
                return i;
            }
        }
        return -1;
    }
}
