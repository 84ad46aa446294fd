/*
 * Exercises the crafting panels: the alchemy furnace, the forge, the tempering furnace, the merge
 * panel, the offering table, the field and the two chests. Each test puts bag items in, calls the
 * panel's craft method and reads the panel model's text. Put finds an item in Knapsack.Instance by
 * name, taps its slot and presses the given tooltip button. WithMaterials starts a new game with
 * the listed material ids stored. What is put in stays in the panel until it is tapped there and
 * taken back with 取回.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The crafting stations, the field and the two storage chests.</summary>
public class CraftingTests
{
    // Taps the bag slot that holds the named item, then presses the station's button on it.
    private static string Put(Session s, string name, string button)
    {
        // An absent name gives -1, and empty slots are skipped before GetChild(0) is called.
        int i = Knapsack.Instance.slotList.FindIndex(slot => slot.transform.childCount > 0
            && slot.transform.GetChild(0).GetComponent<ItemUI>().Item.Name == name);
        s.Do("tap Allbagpart " + i);
        return s.Do("press " + button);
    }

    private static Session WithMaterials(params int[] ids)
    {
        Session s = Play.NewGame();
        // All ids are stored through one Run in the order given, and a repeated id is stored
        // twice.
        s.Run(ids.Select(id => "call Knapsack.StoreMaterial " + id).ToArray());
        return s;
    }

    [Fact]
    public void AlchemyAndForgeMakeTheirRecipesAndGiveThemBack()
    {
        Session s = WithMaterials(7, 15, 16, 66, 14, 67, 11, 6);
        // Learns both skills, then equips both tools from the bag before opening the furnace.
        s.Run("call Skillpanel.StoreSkill 炼丹术", "call Skillpanel.StoreSkill 锻造术",
            "call Knapsack.StoreItem 176", "call Knapsack.StoreItem 175", "call Controlpanel.showandhidebag");
        Put(s, "丹炉盖", "装备");
        Put(s, "小锤子", "装备");
        s.Run("call Controlpanel.showandhidebag", "call Controlpanel.showandhidedanglu");
        Put(s, "青茅草", "入炉");
        Put(s, "鱼腥草", "入炉");
        Put(s, "车前草", "入炉");
        s.Do("call Forge.ForgeItem");
        // After forging, the furnace lists only the product, so the three herbs were used up.
        Assert.Equal("接命丹\n1", s.Do("show liandanmodel"));
        // Another pill waits until the first is taken back.
        s.Run("call Knapsack.StoreMaterial 23", "call Knapsack.StoreMaterial 15", "call Knapsack.StoreMaterial 16");
        Put(s, "满天星", "入炉");
        Put(s, "鱼腥草", "入炉");
        Put(s, "车前草", "入炉");
        s.Do("call Forge.ForgeItem");
        // While the first pill is still in the furnace, the second forge leaves its three herbs in
        // place. The pill is listed fourth, so index 3 is tapped to take it back.
        Assert.Equal("满天星\n1\n鱼腥草\n1\n车前草\n1\n接命丹\n1", s.Do("show liandanmodel"));
        s.Run("tap liandanmodel 3", "press 取回", "call Controlpanel.showandhidedanglu");
        s.Do("call Controlpanel.showandhideronglu");
        // The forge refuses a pill and takes the recipe book and materials.
        Assert.Contains("这个不能放入熔炉。", Put(s, "接命丹", "熔炼"));
        Put(s, "武器锻造书", "熔炼");
        Put(s, "茅草捆", "熔炼");
        Put(s, "黄泥之灵", "熔炼");
        s.Do("call DzForge.ForgeItem");
        Assert.Equal("青茅道剑", s.Do("show duanzaomodel"));
        // The sword is taken back from index 3, then one more material is stored for the second
        // recipe.
        s.Run("tap duanzaomodel 3", "press 取回", "call Knapsack.StoreMaterial 66");
        // A recipe of 狗皮图纸.
        Put(s, "武器锻造书", "熔炼");
        Put(s, "狗牙", "熔炼");
        Put(s, "铜矿石", "熔炼");
        s.Do("call DzForge.ForgeItem");
        Assert.Equal("狗牙大棒", s.Do("show duanzaomodel"));
        string bag = s.Do("show Allbagpart");
        Assert.Contains("接命丹\n1", bag);
        Assert.Contains("青茅道剑", bag);
        // Both taken-back products end in the bag, and no herbs from the first pill remain.
        Assert.DoesNotContain("青茅草", bag);
    }

    [Fact]
    public void ArtifactAndMergeWhereTooFewPiecesAreRefused()
    {
        Session s = WithMaterials(60, 61, 62, 63, 54, 54);
        s.Do("call Controlpanel.showandhidecuilian");
        foreach (string name in new[] { "碎空宝石", "空指环", "妖灵筋", "天蚕丝" })
        {
            Put(s, name, "放入");
        }
        s.Do("call CuilianPanel.ForgeItem");
        Assert.Equal("灵空戒指", s.Do("show cuilianmodel"));
        s.Run("tap cuilianmodel 4", "press 取回", "call Controlpanel.showandhidecuilian");
        s.Do("call Controlpanel.showandhidehecheng");
        Put(s, "杀猪刀法残页", "放入");
        // With two pages stored the merge is refused as too few. After they are taken back and a
        // third is stored, the next put is accepted.
        Assert.Contains("需要合成的份数不够。", s.Do("call HechengPanel.hechengitem"));
        s.Run("tap hechengmodel 0", "press 取回", "call Knapsack.StoreMaterial 54");
        Put(s, "杀猪刀法残页", "放入");
        s.Do("call HechengPanel.hechengitem");
        Assert.Equal("杀猪刀法", s.Do("show hechengmodel"));
        // The product sits at index 1 of hechengmodel.
        s.Run("tap hechengmodel 1", "press 取回");
        Assert.Contains("灵空戒指", s.Do("show Allbagpart"));
        Assert.Contains("杀猪刀法", s.Do("show Allbagpart"));
    }

    [Fact]
    public void AnItemPutAfterARefusalTakesItsOwnTooltipAlong()
    {
        Session s = WithMaterials(60, 60);
        s.Do("call Controlpanel.showandhidecuilian");
        // After a refused put, the next item's 放入 must act on its own tooltip. That tooltip closes
        // with the put, so a further press finds no button, and the model holds both copies from
        // the one put.
        Assert.Contains("这个不能放入淬炼炉。", Put(s, "一口浊气", "放入"));
        Put(s, "碎空宝石", "放入");
        Assert.Contains("? no button 放入", s.Do("press 放入"));
        Assert.Equal("碎空宝石\n2", s.Do("show cuilianmodel"));
    }

        [Fact]
    public void OfferingCallsMonstersOnceAMonth()
    {
        Session s = WithMaterials(8, 8);
        s.Do("call Controlpanel.showandhidexianji");
        // An offering on an empty table is refused.
        Assert.Contains("献祭台里空空如也。", s.Do("call XianjiPanel.xianji"));
        Put(s, "野狗肉", "放入");
        XianjiPanel panel = GameObject.Find("XianjiPanel").GetComponent<XianjiPanel>();
        // None of the panel's monsters is in the scene before the offering, and at least one is
        // after it; an immediate second offering is refused because the time has not recovered.
        Assert.DoesNotContain(panel.monsters, m => GameObject.Find(m.name) != null);
        string said = s.Do("call XianjiPanel.xianji");
        Assert.Contains("一道妖光乍起", said);
        Assert.Contains("邪神拿走了祭品。", said);
        Assert.Contains(panel.monsters, m => GameObject.Find(m.name) != null);
        Assert.Contains("没有恢复献祭时间。", s.Do("call XianjiPanel.xianji"));
    }

    [Fact]
    public void PlantingHarvestsAfterItsTimeAndChestsStoreAndGiveBack()
    {
        Session s = Play.NewGame();
        s.Run("call Knapsack.StoreSeed 1", "call Knapsack.StoreMaterial 17", "call Controlpanel.showandhidelingtian");
        Put(s, "青茅草种子", "种植");
        // Fifty seconds after planting, the seed still sits in a plant slot; twenty more seconds
        // bring the harvest and empty the slots.
        Assert.Contains("青茅草种子", s.Run("wait 50", "show plantslots"));
        Assert.Contains("你种下的青茅草种子成熟了，你收获了青茅草。", s.Do("wait 20"));
        Assert.Equal(string.Empty, s.Do("show plantslots"));
        s.Run("call Controlpanel.showandhidelingtian", "call Controlpanel.showandhidechest");
        Put(s, "兔肉", "储存");
        // A new game's chest already holds 干粮, and the stored 兔肉 joins it.
        string chest = s.Do("show chestmodel");
        Assert.Contains("干粮\n1", chest);
        Assert.Contains("兔肉\n1", chest);
        // Takes back chest index 0, which the final bag check expects to be 木剑, before the second
        // chest is tried separately.
        s.Run("tap chestmodel 0", "press 取回", "call Controlpanel.showandhidechest");
        s.Do("call Controlpanel.showandhidechest1");
        Put(s, "青茅草", "储存");
        Assert.Equal("青茅草\n1", s.Do("show chestmodel1"));
        s.Run("tap chestmodel1 0", "press 取回");
        Assert.Equal(string.Empty, s.Do("show chestmodel1"));
        Assert.Contains("青茅草\n1", s.Do("show Allbagpart"));
        Assert.Contains("木剑", s.Do("show Allbagpart"));
    }
}
