/*
 * Checks that a save made in one session is read back by a later session opened on the same data
 * folder with another seed: bag, money, chest, name and one-time awards carry over. A save holding
 * 12000 灵气 loads as 10000: 天道 takes 2000 and adds a 灵气礼包, and a later load says nothing of 天道. It
 * also covers the 60-second autosave and item text that holds - and *.
 */
using Xunit;

/// <summary>
/// Save, autosave and load in a new run.
/// </summary>
public class SaveTests
{
    [Fact]
    public void ANewRunLoadsTheSaveAndTheHeavenlyStepComesOnce()
    {
        string dataDir = Play.NewDataDir();
        Assert.Contains("[提示] 没有保存记录。", Play.Open(1, dataDir).Do("call Controlpanel.showandhidestartpanelforload"));

        Session first = Play.NewGame(1, dataDir);
        // Takes something from the hut chest and claims the first-money award, so both leave state
        // for the save to carry.
        first.Run("click -2 4", "call MapitemUI.ontouch@破箱子", "press 打开", "tap chestmodel 0", "press 取回");
        Assert.Contains("你朝老婆婆问好", first.Do("call Award.firstgetmoney"));
        Player.Instance.lingyuan = 12000;
        Assert.Contains("储存完毕!", first.Do("call InventoryManager.Savegame"));
        first.Do("call Controlpanel.showandhidebag");
        string bag = first.Do("show Allbagpart");
        string money = first.Do("show moneypart");
        string chest = first.Do("show chestmodel");

        Session second = Play.Open(2, dataDir);
        string loaded = second.Do("call Controlpanel.showandhidestartpanelforload");
        Assert.Contains("你来到了破茅屋。", loaded);
        Assert.Contains("读取完毕!", loaded);
        Assert.Contains("天道削去了你2000点灵气。", loaded);
        Assert.Contains("你获得了一个灵气礼包。", loaded);
        Assert.Equal(10000, Player.Instance.lingyuan);
        Assert.StartsWith("李逍遥<凡人一层>", second.Do("show Playerinformation"));
        second.Run("call Controlpanel.showandhidechest", "call Controlpanel.showandhidebag");
        Assert.Equal(money, second.Do("show moneypart"));
        // The gift is added after everything the bag held at save time.
        Assert.Equal(bag + "\n灵气礼包", second.Do("show Allbagpart"));
        Assert.Equal(chest, second.Do("show chestmodel"));
        // The award given before the save is not given again after the load.
        Assert.DoesNotContain("你朝老婆婆问好", second.Do("call Award.firstgetmoney"));
        second.Do("call InventoryManager.Savegame");

        string again = Play.Open(3, dataDir).Do("call Controlpanel.showandhidestartpanelforload");
        Assert.Contains("读取完毕!", again);
        Assert.DoesNotContain("天道", again);
    }

    [Fact]
    public void TheGameSavesItselfEverySixtySeconds()
    {
        string dataDir = Play.NewDataDir();
        Session session = Play.NewGame(1, dataDir);
        session.Do("click -2 4");
        // No save is announced in the first 59 seconds; the 60th brings it.
        Assert.DoesNotContain("已存！", session.Do("wait 59"));
        Assert.Contains("已存！", session.Do("wait 1"));
        Assert.Contains("你来到了破茅屋。", Play.Open(1, dataDir).Do("call Controlpanel.showandhidestartpanelforload"));
    }

    [Fact]
    public void AnItemWhoseTextHoldsAHyphenOrAStarLoadsWhole()
    {
        string dataDir = Play.NewDataDir();
        Session first = Play.NewGame(1, dataDir);
        // The first bag item's description gets a hyphen and a star, which must come back
        // unchanged after the load.
        Knapsack.Instance.slotList[0].transform.GetChild(0).GetComponent<ItemUI>().Item.Description = "一-二*三";
        first.Do("call InventoryManager.Savegame");
        first.Do("call Controlpanel.showandhidebag");
        string bag = first.Do("show Allbagpart");

        Session second = Play.Open(1, dataDir);
        second.Run("call Controlpanel.showandhidestartpanelforload", "call Controlpanel.showandhidebag");
        Assert.StartsWith(bag, second.Do("show Allbagpart"));
        Assert.Contains("一-二*三", second.Do("tap Allbagpart 0") + second.Do("show 提示信息块(Clone)"));
    }
}
