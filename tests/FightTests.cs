/*
 * Fights 泥鬼, 野狗 and the tea house's 铁傀儡 with attack and spar. Time moves on through WaitFor in
 * two-second steps until an expected message appears. The tests check the messages of a kill, a
 * spar, fleeing and a death, and what 场景物体模块 lists after each. They also check that a corpse is
 * searched once and then fades, and that monsters return. WaitFor keeps the text of every step, so
 * assertions see the whole fight rather than only its last step.
 */
using System.Text;
using Xunit;

/// <summary>
/// 攻击 and 切磋, the winner's flag, the corpse, the player's death and revival, and the
/// monsters that come back.
/// </summary>
public class FightTests
{
    [Fact]
    public void KillLeavesACorpseSearchedOnceAndOpensTheGate()
    {
        Session session = Play.NewGame();
        session.Do("click -3 5");
        // 泥鬼 blocks the way on; after the kill the same move is expected to pass.
        Assert.Contains("泥鬼拦住了你", session.Do("click -4 5"));
        session.Do("call CharacterUI.ontouch@泥鬼");
        string start = session.Do("press 攻击");
        Assert.Contains("你朝泥鬼发动袭击", start);
        // While an attack runs, starting a spar is refused as busy.
        Assert.Contains("你正在忙别的事情，没有办法开始。", session.Do("press 切磋"));

        // The press's own text is joined in front, so the checks cover the fight from its first
        // message.
        string fight = start + WaitFor(session, "倒在地上", 120);
        Assert.Contains("你击中了泥鬼", fight);
        Assert.Contains("泥鬼击中了你", fight);
        Assert.Contains("泥鬼倒在地上，没了气息。", fight);
        Assert.Contains("的实战历练。", fight);
        // After the kill the scene lists the player and the corpse instead of the monster.
        Assert.Equal("自己\n泥鬼的尸体", session.Do("show 场景物体模块"));

        session.Do("call Monstershiti.ontouch@泥鬼的尸体");
        Assert.Contains("你搜查了泥鬼的尸体", session.Do("press 搜查"));
        // A second search of the same corpse is refused.
        Assert.Contains("这里你已经搜刮过了。", session.Do("press 搜查"));
        Assert.Contains("你来到了隐蔽山沟。", session.Do("click -4 5"));
    }

    [Fact]
    public void SparEndsWithoutADeathOnEitherSide()
    {
        Session session = Play.NewGame();
        session.Run("click -3 5", "call CharacterUI.ontouch@泥鬼");
        Assert.Contains("请赐教", session.Do("press 切磋"));
        Assert.Contains("泥鬼收手认输", WaitFor(session, "收手认输", 120));
        // After a spar 泥鬼 is still in the scene, yet the way past it is open.
        Assert.Equal("自己\n泥鬼", session.Do("show 场景物体模块"));
        Assert.Contains("你来到了隐蔽山沟。", session.Do("click -4 5"));

        // The 铁傀儡 of the tea house is far stronger: a spar lost leaves the player at 1.
        session.Run("click -3 5", "click -2 5", "click -1 5", "click 0 5", "click 1 5", "click 2 5", "click 3 5",
            "click 4 5", "click 5 5", "call CharacterUI.ontouch@铁傀儡", "press 切磋");
        Assert.Contains("你败给了铁傀儡。", WaitFor(session, "你败给了", 120));
        // Opens the state panel so updatestate holds the 气血 line, expected at 1.
        Assert.Contains("气血:1/", session.Run("call Controlpanel.showandhideState", "show updatestate"));
        Assert.Contains("你来到了茶楼。", session.Do("click 5 5"));
    }

    [Fact]
    public void OnlyAShenfaEquippedLetsThePlayerFlee()
    {
        Session session = Play.NewGame();
        // Learns the stored skill, equips it from the first skill slot and attacks; with it on,
        // moving away ends the fight and arrives at the next place.
        session.Run("call Skillpanel.StoreSkill 9", "call Controlpanel.showandhidegongfa", "tap skillslots 0", "press 装备",
            "call Controlpanel.showandhidegongfa", "click -3 5", "call CharacterUI.ontouch@泥鬼", "press 攻击");
        string flight = session.Do("click -2 5");
        Assert.Contains("你施展身法，从战斗中脱身而去。", flight);
        Assert.Contains("你来到了荒草坡。", flight);

        // Unequips the same skill and attacks again, and this time the move is refused.
        session.Run("call Controlpanel.showandhidegongfa", "tap skillequipslots 0", "press 卸下",
            "call Controlpanel.showandhidegongfa", "click -3 5", "call CharacterUI.ontouch@泥鬼", "press 攻击");
        Assert.Contains("你没有办法离开，你正在战斗。", session.Do("click -2 5"));
    }

    [Fact]
    public void DeathSendsThePlayerToTheVoidWhereHeIsRevivedAndSentBack()
    {
        Session session = Play.NewGame();
        session.Run("click -1 5", "click 0 5", "click 1 5", "click 2 5", "click 3 5", "click 4 5", "click 5 5",
            "call CharacterUI.ontouch@铁傀儡", "press 攻击");
        // A plain attack on 铁傀儡 is expected to kill the player, and the death text includes
        // arriving at 虚无法阵.
        string death = WaitFor(session, "坠入了虚空界", 120);
        Assert.Contains("你气血耗尽，倒在了地上。", death);
        Assert.Contains("你来到了虚无法阵。", death);
        Assert.Contains("<濒死>", session.Do("show idletextplayer"));

        // recoverformbinsi lifts 濒死; 传送 then leads back to the tea house, where 铁傀儡 is listed
        // again.
        Assert.Contains("你从濒死状态恢复过来", session.Do("call Award.recoverformbinsi"));
        Assert.DoesNotContain("<濒死>", session.Do("show idletextplayer"));
        session.Do("call MapitemUI.ontouch@传送法阵");
        Assert.Contains("你来到了茶楼。", session.Do("press 传送"));
        Assert.Contains("铁傀儡", session.Do("show 场景物体模块"));
    }

    [Fact]
    public void AMonsterComesBackWhenACorpseOfItsRegionIsGone()
    {
        Session session = Play.NewGame();
        session.Run("click -3 5", "call CharacterUI.ontouch@泥鬼", "press 攻击");
        WaitFor(session, "倒在地上", 120);
        // The corpse fades within 40 seconds, and 6 more seconds pass before the player walks on
        // to find 野狗 listed.
        Assert.Contains("泥鬼的尸体消失在天地间", WaitFor(session, "消失在天地间", 40));
        session.Run("wait 6", "click -2 5", "click -1 5", "click 0 5");
        Assert.Equal("自己\n野狗", session.Do("show 场景物体模块"));

        session.Run("call CharacterUI.ontouch@野狗", "press 攻击");
        WaitFor(session, "倒在地上", 120);
        WaitFor(session, "消失在天地间", 40);
        // One that comes back on the tile the player stands on shows when he comes there again.
        session.Run("wait 6", "click 1 5", "click 0 5");
        // Moving off and back makes the scene list again, and 野狗, which came back on this tile,
        // shows.
        Assert.Equal("自己\n野狗", session.Do("show 场景物体模块"));
    }

    static string WaitFor(Session session, string text, int seconds)
    {
        StringBuilder all = new StringBuilder();
        // The text is checked before each wait, so 120 seconds allows at most 60 waits. A text
        // that never appears just returns everything gathered, and the caller's assertion fails.
        for (int t = 0; t < seconds && !all.ToString().Contains(text); t += 2)
        {
            all.Append(session.Do("wait 2")).Append('\n');
        }
        return all.ToString();
    }
}
