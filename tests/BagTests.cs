/*
 * Drives the bag through new-game sessions. It covers opening the bag only when idle, the buttons
 * each kind of item gets, discarding and sorting, stacking and a full bag, equipping and swapping
 * gear and artifacts, and using pills, chests and books. Tap finds a slot by item name in
 * Knapsack.Instance and taps it, which is how a player picks an item. Power reads the 战力 figure
 * from the state text. Each test opens the bag panel before using Tap and the state panel before
 * using Power.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The bag, equipment and using items.</summary>
public class BagTests
{
    // Taps the bag slot that holds the named item, as the player picks it out of the bag.
    private static string Tap(Session s, string name)
    {
        // The childCount test comes first, so GetChild(0) is never called on an empty slot. When
        // no occupied slot holds the name, FindIndex gives -1 and the tap command receives that.
        int i = Knapsack.Instance.slotList.FindIndex(slot => slot.transform.childCount > 0
            && slot.transform.GetChild(0).GetComponent<ItemUI>().Item.Name == name);
        return s.Do("tap Allbagpart " + i);
    }

    private static int Power(Session s)
    {
        // Takes the first state line that begins with 战力: and parses what follows those three
        // characters. First throws if no such line is shown, and int.Parse throws if the rest is
        // not a whole number.
        string line = s.Do("show updatestate").Split('\n').First(l => l.StartsWith("战力:"));
        return int.Parse(line.Substring(3));
    }

    [Fact]
    public void BagOpensWhenIdleShowsButtonsOfTheKindDiscardsAndSorts()
    {
        Session s = Play.NewGame();
        // work toggles: the first call starts it, so the bag is refused, and the second call in
        // the Run below stops it before the bag opens.
        s.Do("call Operation.work");
        Assert.Contains("你正在干别的事，没有办法打开背包。", s.Do("call Controlpanel.showandhidebag"));
        s.Run("call Operation.work", "call Controlpanel.showandhidebag");
        Tap(s, "新手礼包");
        // A tooltip's last lines are its buttons, so EndsWith pins the buttons of each kind: the
        // gift pack gets 使用 and 快捷, while 一口浊气 gets 吸收 instead.
        Assert.EndsWith("丢弃\n使用\n快捷", s.Do("show 提示信息块(Clone)"));
        Tap(s, "一口浊气");
        Assert.EndsWith("丢弃\n吸收", s.Do("show 提示信息块(Clone)"));
        Tap(s, "腐骨丹");
        // Discarding asks first on an AskPanel, and the item goes only after 确定.
        s.Do("press 丢弃");
        Assert.Contains("确定丢弃物品吗？", s.Do("show AskPanel(Clone)"));
        Assert.Contains("你丢弃了腐骨丹.", s.Do("press 确定"));
        s.Do("call Knapsack.reclearbag");
        // TakeWhile stops at the first empty slot, so the four expected names also prove that
        // sorting packed the items to the front without gaps.
        string[] names = Knapsack.Instance.slotList.TakeWhile(slot => slot.transform.childCount > 0)
            .Select(slot => slot.transform.GetChild(0).GetComponent<ItemUI>().Item.Name).ToArray();
        Assert.Equal(new[] { "新手礼包", "黑煤球", "一口浊气", "武道丹" }, names);

        // A tooltip opened with the chest gives way to one bag tooltip at a time.
        s.Run("call Controlpanel.showandhidebag", "call Controlpanel.showandhidechest", "tap Allbagpart 0",
            "call Controlpanel.showandhidebag", "tap Allbagpart 0", "tap Allbagpart 0");
        // A tooltip is opened while the chest is shown, then slot 0 is tapped twice with only the
        // bag open; the bag's tooltip holder must end with exactly one child.
        Assert.Equal(1, GameObject.Find("tooltippositionbag").transform.childCount);
    }

    [Fact]
    public void StacksFillUpTablesDoNotMixAndAFullBagRefuses()
    {
        Session s = Play.NewGame();
        // Storing 21 of one item and getting "接命丹 20, 接命丹 1" shows that a stack holds 20 and the
        // 21st starts a new stack.
        for (int i = 0; i < 21; i++)
        {
            s.Do("call Knapsack.StoreItem 1");
        }
        s.Run("call Knapsack.StoreItem 17", "call Knapsack.StoreMaterial 17");
        s.Do("call Controlpanel.showandhidebag");
        // One id stored once as an item and once as a material gives two different entries, so the
        // two tables keep separate ids.
        Assert.Contains("接命丹\n20\n接命丹\n1\n干粮\n1\n兔肉\n1", s.Do("show Allbagpart"));
        string last = string.Empty;
        for (int i = 0; i < 17; i++)
        {
            last = s.Do("call Knapsack.StoreItem 28");
        }
        // Stores are repeated until the last one is refused; 24 occupied slots is the full bag as
        // the test counts it.
        Assert.Contains("没有空的物品槽了。", last);
        Assert.Equal(24, Knapsack.Instance.slotList.Count(slot => slot.transform.childCount > 0));
        // Sorting a full bag leaves it as it is.
        Knapsack.Instance.reclearbag();
        Assert.Equal(24, Knapsack.Instance.slotList.Count(slot => slot.transform.childCount > 0));
    }

    [Fact]
    public void EquipSwapUnequipPetAndArtifacts()
    {
        Session s = Play.NewGame();
        s.Run("call Knapsack.StoreItem 28", "call Knapsack.StoreItem 29", "call Knapsack.StoreItem 186",
            "call Knapsack.StoreItem 185", "call Knapsack.StoreItem 186", "call Controlpanel.showandhidebag",
            "call Controlpanel.showandhideState");
        // 战力 is read before and after equipping to show that the weapon raises it.
        int before = Power(s);
        Tap(s, "木剑");
        s.Do("press 装备");
        Assert.True(Power(s) > before);
        // Equipping 柴刀 over 木剑 swaps them, and 木剑 is expected back in the bag.
        Tap(s, "柴刀");
        s.Do("press 装备");
        Assert.Contains("木剑", s.Do("show Allbagpart"));
        Tap(s, "黑煤球");
        s.Do("press 装备");
        Tap(s, "乾坤袋");
        s.Do("press 装备");
        Tap(s, "灵空戒指");
        s.Do("press 装备");
        // With 乾坤袋 and 灵空戒指 on, the second 乾坤袋 is refused as the slots are full and stays in the
        // bag.
        Tap(s, "乾坤袋");
        Assert.Contains("法宝槽满了。", s.Do("press 装备"));
        Assert.Contains("乾坤袋", s.Do("show Allbagpart"));
        string buttons = s.Do("show 法宝栏目模块");
        Assert.Contains("乾坤袋", buttons);
        Assert.Contains("灵空戒指", buttons);
        // Each equipped artifact becomes a button in 法宝栏目模块: 乾坤袋 is expected to show ChestPanel1
        // and 灵空戒指 to show ChestPanel.
        s.Do("press 乾坤袋");
        Assert.Equal(1f, GameObject.Find("ChestPanel1").GetComponent<CanvasGroup>().alpha);
        s.Do("press 灵空戒指");
        Assert.Equal(1f, GameObject.Find("ChestPanel").GetComponent<CanvasGroup>().alpha);
        s.Do("call Controlpanel.showandhidebag");
        Assert.Equal("柴刀\n黑煤球\n乾坤袋\n灵空戒指", s.Do("show equipslots"));
        // The look text still reads 模模糊糊 here; the 显颜丹 test below expects that text to go.
        Assert.Contains("模模糊糊", s.Do("show desrongmao"));
        // Slot 10 of equipslots holds the weapon, so 卸下 drops 柴刀 from the listing and returns it
        // to the bag.
        s.Do("tap equipslots 10");
        s.Do("press 卸下");
        Assert.Equal("黑煤球\n乾坤袋\n灵空戒指", s.Do("show equipslots"));
        Assert.Contains("柴刀", s.Run("call Controlpanel.showandhidebag", "show Allbagpart"));

        // With a full bag a swap still gives the old piece back, and taking one off is refused.
        Tap(s, "柴刀");
        s.Do("press 装备");
        // Fills every empty slot, so the swap and the unequip below have no free slot.
        while (Knapsack.Instance.FindEmptySlotinbag() != null)
        {
            s.Do("call Knapsack.StoreItem 28");
        }
        Tap(s, "木剑");
        s.Do("press 装备");
        // Even with no empty slot the swap is expected to give 柴刀 back to the bag, while a plain
        // 卸下 is refused and 木剑 stays first in equipslots.
        Assert.Contains("柴刀", s.Do("show Allbagpart"));
        s.Run("call Controlpanel.showandhidebag", "tap equipslots 10");
        Assert.Contains("没有空的物品槽了。", s.Do("press 卸下"));
        Assert.StartsWith("木剑", s.Do("show equipslots"));
    }

    [Fact]
    public void HealingStatPillsUntilToleranceRunsOutAndShortcut()
    {
        Session s = Play.NewGame();
        for (int i = 0; i < 10; i++)
        {
            s.Do("call Knapsack.StoreItem 87");
        }
        s.Run("call Knapsack.StoreItem 1", "call Knapsack.StoreItem 1", "call Controlpanel.showandhidebag");
        // HP is lowered directly so the healing pill has something to restore.
        Player.Instance.currenthp = 100;
        Tap(s, "接命丹");
        Assert.Matches("你恢复了\\d+点气血。", s.Do("press 使用"));
        // 快捷 makes a button named after the pill, and pressing that button uses one.
        Assert.Contains("你把接命丹设置为快捷。", s.Do("press 快捷"));
        Assert.Contains("你使用了一颗接命丹。", s.Do("press 接命丹"));
        Tap(s, "武道丹");
        Assert.Contains("你的先天武道增加了1点。", s.Do("press 使用"));
        Tap(s, "强力丹");
        // Ten 强力丹 were stored. The refusal comes after nine uses and leaves one in the bag, and
        // the state line then reads 药效 0 of 10.
        for (int i = 0; i < 9; i++)
        {
            Assert.Contains("你消耗了一点药效值。", s.Do("press 使用"));
        }
        Assert.Contains("你的药效值为0，不能再嗑药了。", s.Do("press 使用"));
        Assert.Contains("强力丹\n1", s.Do("show Allbagpart"));
        Assert.Contains("药效:0/10", s.Run("call Controlpanel.showandhideState", "show updatestate"));
    }

    [Fact]
    public void ChestsBooksGiftPackLooksAndThePoisonPill()
    {
        Session s = Play.NewGame();
        s.Run("call Knapsack.StoreItem 13", "call Knapsack.StoreItem 119", "call Knapsack.StoreItem 150",
            "call Controlpanel.showandhidebag");
        // Uses each item in turn: the chest opens, the recipe book fills BookPanel, the gift pack
        // yields 新手头巾, 显颜丹 clears the 模模糊糊 look, and the poison pill drops the player to 濒死.
        Tap(s, "精致宝箱");
        Assert.Contains("你打开了一个精致宝箱。", s.Do("press 使用"));
        Tap(s, "炼丹丹方");
        s.Do("press 使用");
        Assert.StartsWith("炼丹丹方\n接命丹：青茅草+鱼腥草+车前草", s.Do("show BookPanel"));
        Tap(s, "新手礼包");
        s.Do("press 使用");
        Assert.Contains("新手头巾", s.Do("show Allbagpart"));
        Tap(s, "显颜丹");
        s.Do("press 使用");
        Assert.DoesNotContain("模模糊糊", s.Run("call Controlpanel.showandhideState", "show desrongmao"));
        Tap(s, "腐骨丹");
        Assert.Contains("你气血耗尽，倒在了地上。", s.Do("press 使用"));
        Assert.Contains("<濒死>", s.Do("show idletextplayer"));
    }
}
