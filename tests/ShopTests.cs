/*
 * Buys and sells through the vendor panel. With no new game there are no coins and buying is
 * refused. A new game starts with 2500 碎灵石, so buying 干粮 for 5 and selling a 武道丹 for 250 leaves
 * 2745.
 */
using UnityEngine;
using Xunit;

/// <summary>The shop.</summary>
public class ShopTests
{
    [Fact]
    public void BuyingIsRefusedWithoutCoinsThenBuyAndSell()
    {
        Session s = Play.Open();
        s.Run("call Controlpanel.showandhideshangren", "tap AllvenderSlot 0");
        Assert.Contains("你的碎灵石不够，买不起干粮。", s.Do("press 购买"));
        s.Do("call Controlpanel.showandhideshangren");
        // Closing the panel leaves no item views in the vendor slots.
        Assert.Empty(GameObject.Find("AllvenderSlot").GetComponentsInChildren<ItemUI>());

        s = Play.NewGame();
        s.Do("call Controlpanel.showandhideshangren");
        Assert.Equal("2500", s.Do("show moneypart"));
        s.Do("tap AllvenderSlot 0");
        Assert.Contains("你花了5碎灵石，买下了干粮。", s.Do("press 购买"));
        Assert.Contains("干粮\n1", s.Do("show Allbagpart"));
        s.Do("tap Allbagpart 4");
        Assert.Contains("你卖出了1个武道丹，得到了250碎灵石。", s.Do("press 卖出"));
        Assert.Equal("2745", s.Do("show moneypart"));
        Assert.DoesNotContain("武道丹", s.Do("show Allbagpart"));
    }
}
