/*
 * Tests characters and scripted conversations. Touching a character shows its buttons, and 查看 and
 * 互动 report on it. Each Award call is tried before and after the player holds what it asks for.
 * Gifts are expected once, with a different reply afterwards, and materials handed over leave the
 * bag. The last test buys and equips boots, enters the mud cave and watches the doctor leave.
 */
using Xunit;

/// <summary>
/// 查看 and 互动 on a character, and the conversations of Award that the editor wired.
/// </summary>
public class NpcTests
{
    [Fact]
    public void TouchShowsTheButtonsAndTheyTellOfTheCharacter()
    {
        Session session = Play.NewGame();
        session.Run("click -3 5", "call CharacterUI.ontouch@泥鬼");
        // A monster gets four buttons, with 攻击 first.
        Assert.Equal("攻击\n切磋\n查看\n互动", session.Do("show 场景物体操作模块"));
        string look = session.Do("press 查看");
        Assert.Contains("泥鬼\n境界:1阶妖灵\t\t等级:2", look);
        Assert.Contains("物品掉落：无\n材料掉落：黄泥之灵.", look);
        Assert.Equal("泥鬼:嘿嘿嘿，想过去？先问问我答不答应。", session.Do("press 互动"));

        // A friend of the village cannot be attacked; a person goes by the realm.
        session.Run("click -2 5", "click -1 5", "click 0 5", "click 1 5", "click 2 5", "click 3 5",
            "call CharacterUI.ontouch@老婆婆");
        // 老婆婆 has no 攻击, and 查看 shows 凡人 as the realm rather than a monster's tier and level.
        Assert.Equal("切磋\n查看\n互动", session.Do("show 场景物体操作模块"));
        Assert.Contains("老婆婆\n境界:凡人", session.Do("press 查看"));
    }

    [Fact]
    public void ConversationsGiveOnceAndTakeWhatTheyAskFor()
    {
        Session session = Play.NewGame();
        // The money gift comes once: the bag's amount then differs from 2500, and a second call no
        // longer mentions 盘缠.
        Assert.Contains("你得到", session.Do("call Award.firstgetmoney"));
        session.Do("call Controlpanel.showandhidebag");
        Assert.NotEqual("2500", session.Do("show moneypart"));
        Assert.DoesNotContain("盘缠", session.Do("call Award.firstgetmoney"));

        // Without the hammer the call only tells where it lies; once one is stored the player
        // keeps it, and a third call gives a closing line.
        Assert.Contains("我丢弃了一把小锤子在矿场里", session.Do("call Award.ishavehammer"));
        session.Do("call Knapsack.StoreItem 175");
        Assert.Contains("这把小锤子就送给你了", session.Do("call Award.ishavehammer"));
        Assert.Contains("嘿嘿，你这小子真不错！", session.Do("call Award.ishavehammer"));

        // The dog meat is taken for the page, so with the meat gone the request returns.
        Assert.Contains("你要是给我带点狗肉来", session.Do("call Award.isgivemeaat"));
        session.Do("call Knapsack.StoreMaterial 8");
        Assert.Contains("你获得了杀猪刀法残页。", session.Do("call Award.isgivemeaat"));
        Assert.Contains("你要是给我带点狗肉来", session.Do("call Award.isgivemeaat"));

        Assert.Contains("你要是吸收了三根灵根", session.Do("call Award.iscangetfromtangyuan"));
        Assert.Contains("村长给了你一枚奇特丹药。", session.Do("call Award.cunzhang"));
        Assert.Contains("荡剑四方", session.Do("call Award.cunzhang"));
        Assert.Contains("递入你手中", session.Do("call Award.xianyandan"));
        Assert.Contains("恐怕只有老夫能够炼制", session.Do("call Award.xianyandan"));

        Assert.Contains("如果你能给我一份黄泥之灵", session.Do("call Award.duihuanhuannibaobao"));
        session.Do("call Knapsack.StoreMaterial 67");
        Assert.Contains("给你一个黄泥宝宝吧", session.Do("call Award.duihuanhuannibaobao"));

        Assert.Contains("你必须给我一个妖藤之心", session.Do("call Award.giveyaotengzhixin"));
        session.Do("call Knapsack.StoreMaterial 68");
        Assert.Contains("你可以从这里走了", session.Do("call Award.giveyaotengzhixin"));
        Assert.Contains("其实守在这里一点也不好玩。", session.Do("call Award.giveyaotengzhixin"));

        Assert.Contains("没事别来烦我", session.Do("call Award.recoverformbinsi"));
        Assert.Contains("你找到一本王八心法", session.Do("call Award.isfindbody"));
        Assert.Contains("这不过剩余一堆枯骨", session.Do("call Award.isfindbody"));

        // The final bag must hold every gift and neither of the two materials handed over.
        string bag = session.Do("show Allbagpart");
        foreach (string item in new[] { "小锤子", "杀猪刀法残页", "显颜丹", "黄泥宝宝", "王八心法", "混沌灵气" })
        {
            Assert.Contains(item, bag);
        }
        Assert.DoesNotContain("黄泥之灵", bag);
        Assert.DoesNotContain("妖藤之心", bag);
    }

    [Fact]
    public void DoctorInTheMudCaveRunsOff()
    {
        Session session = Play.NewGame();
        // 泥地靴 from the shop lets the player walk into 黄泥池.
        session.Run("call Controlpanel.showandhideshangren", "tap AllvenderSlot 9", "press 购买",
            "call Controlpanel.showandhideshangren", "call Controlpanel.showandhidebag", "tap Allbagpart 5", "press 装备",
            "call Controlpanel.showandhidebag", "click -2 4", "click -3 4", "call MapitemUI.ontouch@黄泥洞", "press 钻入");
        // From inside the cave, click -17 -9 is expected to reach 泥牢, where the doctor stands;
        // issongdoctor with his name leaves only the player listed.
        Assert.Contains("你来到了泥牢。", session.Do("click -17 -9"));
        Assert.Contains("赤脚大夫", session.Do("show 场景物体模块"));
        Assert.Contains("赤脚大夫一溜烟似的跑了。", session.Do("call Award.issongdoctor 赤脚大夫"));
        Assert.Equal("自己", session.Do("show 场景物体模块"));
    }
}
