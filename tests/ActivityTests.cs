/*
 * Plays scripted sessions of the game's timed activities: an adventure, paid work, mining, and the
 * heart method's meditation and healing. It checks the text each step returns and the player state
 * left behind. Each test starts from Play.NewGame, drives the game with text commands through
 * Session.Do or Session.Run, and moves time on with wait. Results are read from the returned text,
 * from show on a named object, or straight from singletons such as Player.Instance and
 * Knapsack.Instance. Steps depend on their order, since each relies on the place, bag and state
 * the earlier ones left.
 */
using System.Linq;
using Xunit;

/// <summary>
/// The timed activities.
/// </summary>
public class ActivityTests
{
    [Fact]
    public void AnAdventureNeedsRationsAndKeepsThePlayerBusyUntilTheyRunOut()
    {
        Session session = Play.NewGame();
        // Moves one tile and touches the adventure station so that a 探险 button exists; the first
        // press comes with no rations and is expected to be refused.
        session.Run("click -1 5", "call MapitemUI.ontouch@探险台");
        Assert.Contains("你身上没有任何口粮了，无法进行探险！", session.Do("press 探险"));
        session.Do("call Knapsack.StoreItem 17");
        Assert.Contains("开始在泥巴沟周边的野外进行进行四处探险！", session.Do("press 探险"));
        // While the adventure runs, both moving and opening the bag are expected to be refused as
        // busy.
        Assert.Contains("你没有办法离开，你正在冒险。", session.Do("click -2 5"));
        Assert.Contains("你正在干别的事，没有办法打开背包。", session.Do("call Controlpanel.showandhidebag"));

        // With a single ration, 101 seconds is expected to hold a round, the ration eaten and the
        // stop together in one read; after that the player is idle and can move again.
        string read = session.Do("wait 101");
        Assert.Contains("你四处查看，在泥巴沟周边的野外进行游历。", read);
        Assert.Contains("消耗了一份干粮。", read);
        Assert.Contains("身上的粮食不够了,你停止了探索。", read);
        Assert.Equal("状态:<空闲>", session.Do("show idletextplayer"));
        Assert.Contains("你来到了荒草坡。", session.Do("click -2 5"));

        // Rations over two slots: ten rounds eat one ration, not one from each slot.
        for (int i = 0; i < 100; i++)
        {
            session.Do("call Knapsack.StoreItem 17");
        }
        session.Run("click -1 5", "call MapitemUI.ontouch@探险台", "press 探险", "wait 101");
        // 100 rations went in before this run and the stacks spread them over more than one slot,
        // so a total of 99 shows the run ate exactly one. The sum adds every 干粮 stack in an
        // occupied slot.
        Assert.Equal(99, Knapsack.Instance.slotList.Where(slot => slot.transform.childCount > 0)
            .Select(slot => slot.transform.GetChild(0).GetComponent<ItemUI>())
            .Where(item => item.Item.Name == "干粮").Sum(item => item.Amount));
    }

    [Fact]
    public void WorkIsPaidWhenItStopsForTheRoundsDone()
    {
        Session session = Play.NewGame();
        session.Run("click -1 5", "click 0 5", "click 1 5", "click 2 5", "click 3 5", "click 4 5", "click 5 5",
            "call MapitemUI.ontouch@柜台");
        // The first press starts work and the second stops it before any round is done, so no pay
        // is expected.
        session.Do("press 打工");
        Assert.Contains("一个子也没给你", session.Do("press 打工"));
        int coins = Player.Instance.coinAmount;
        // After 35 seconds the stop is expected to count 3 rounds, and coins must exceed the
        // amount saved before.
        session.Run("press 打工", "wait 35");
        string paid = session.Do("call Operation.stopidle");
        Assert.Contains("你总共工作了3次", paid);
        Assert.True(Player.Instance.coinAmount > coins);
        // Opening the bag shows moneypart, whose text must equal the coin count after pay.
        session.Do("call Controlpanel.showandhidebag");
        Assert.Equal(Player.Instance.coinAmount.ToString(), session.Do("show moneypart"));
        // A second stop with nothing running gets the idle reply rather than a second payment.
        Assert.Contains("你手头没有做任何事", session.Do("call Operation.stopidle"));
    }

    [Fact]
    public void MiningNeedsTheSkillAndThePickaxe()
    {
        Session session = Play.NewGame();
        // Two refusals come in order: first for the missing skill, then, once the skill is stored,
        // for the missing pickaxe.
        Assert.Contains("你还不会采矿术!", session.Do("call Operation.digore"));
        session.Do("call Skillpanel.StoreSkill 采矿术");
        Assert.Contains("你没有装备鹤嘴镐!", session.Do("call Operation.digore"));
        // Stores the pickaxe, opens the bag and taps slot 5; the tooltip check that follows
        // expects that slot to hold 鹤嘴镐, given what a new game already has in the bag.
        session.Run("call Knapsack.StoreItem 171", "call Controlpanel.showandhidebag", "tap Allbagpart 5");
        Assert.StartsWith("鹤嘴镐", session.Do("show 提示信息块(Clone)"));
        session.Run("press 装备", "call Controlpanel.showandhidebag");

        Assert.Contains("你挥舞锄头，开始挖矿了。", session.Do("call Operation.digore"));
        Assert.Contains("灵气增加了5", session.Do("wait 10"));
        // The same digore call that started mining also stops it.
        Assert.Contains("你放下了锄头，停止挖矿。", session.Do("call Operation.digore"));
    }

    [Fact]
    public void AHeartMethodGivesMeditationAndHealingThatStopsWhenWhole()
    {
        Session session = Play.NewGame();
        // Learns the heart method, taps the first skill slot, equips it and closes the panel; the
        // skill module is then expected to list 吐纳 and 疗伤.
        session.Run("call Skillpanel.StoreSkill 王八心法", "call Controlpanel.showandhidegongfa", "tap skillslots 0",
            "press 装备", "call Controlpanel.showandhidegongfa");
        Assert.Contains("吐纳\n疗伤", session.Do("show 技能模块"));

        session.Do("press 吐纳");
        Assert.Contains("天地灵气顺着经脉流入你体内，灵气增加了", session.Do("wait 8"));
        // A second press of 吐纳 ends the meditation that the first press started.
        Assert.Contains("你眼睛忽然睁开", session.Do("press 吐纳"));

        // HP is set directly to 100 so that healing has room; the test then expects 60 per
        // message, a stop at the top, and hp at 300.
        Player.Instance.currenthp = 100;
        session.Do("press 疗伤");
        string healed = session.Do("wait 25");
        Assert.Contains("气血恢复了60。", healed);
        Assert.Contains("你的身体状体已经恢复到了巅峰。", healed);
        Assert.Equal(Player.zhuantaiputong.idle, Player.Instance.state);
        Assert.Equal(300, Player.Instance.currenthp);

        // Without the heart method the maximum falls below the blood; a rest still ends.
        session.Run("call Controlpanel.showandhidegongfa", "tap skillequipslots 0", "press 卸下",
            "call Controlpanel.showandhidegongfa", "click -2 4", "call MapitemUI.ontouch@稻草堆", "press 休息");
        // Here hp 300 starts above the lower maximum, and the rest at 稻草堆 must still print the
        // full-health message within 25 seconds.
        Assert.Contains("你的身体状体已经恢复到了巅峰。", session.Do("wait 25"));
    }
}
