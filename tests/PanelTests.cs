/*
 * Checks the panels around play: every Controlpanel toggle, the story picture, the furnaces and
 * the shop, the skill detail, the BaiKe entries, the sliding boxes with their arrow, and the
 * status lines. Alpha reads a panel's CanvasGroup alpha, which the tests take as shown at 1 and
 * hidden at 0. Later checks in a test rely on what earlier steps left open or running.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The panels' toggles, BaiKe, the sliding boxes and the status lines.</summary>
public class PanelTests
{
    static float Alpha(GameObject panel)
    {
        return panel.GetComponent<CanvasGroup>().alpha;
    }

    [Fact]
    public void EveryPanelToggleOpensAndClosesAndTheBagWaitsWhileBusy()
    {
        Session s = Play.NewGame();
        Controlpanel c = Controlpanel.Instance;
        // Maps each toggle call to the panel field it is expected to flip.
        var toggles = new Dictionary<string, GameObject>
        {
            { "showandhidebag", c.Bagpanel }, { "showandhidegongfa", c.Gongfapanel },
            { "showandhidelinggen", c.Lingenpanel }, { "showandhideState", c.Statepanel },
            { "showandhidelingtian", c.lingtianpanel }, { "showandhidechest", c.ChestPanel },
            { "showandhidechest1", c.ChestPanel1 }, { "showandhidecuilian", c.CuilianPanel },
            { "showandhidehecheng", c.HechengPanel }, { "showandhidexianji", c.XianjiPanel },
            { "showandhideshangren", c.shangrenpanel }, { "showandhideTemprory", c.TemprorayPanel },
            { "showandhideSetting", c.SettingPanel }, { "showandhideBaike", c.BaikePanel },
        };
        // Each toggle must return no text and change alpha to 1 minus its starting value; a second
        // call must restore the start, whichever state the panel began in.
        foreach (KeyValuePair<string, GameObject> t in toggles)
        {
            float before = Alpha(t.Value);
            Assert.Equal("", s.Do("call Controlpanel." + t.Key));
            Assert.Equal(1f - before, Alpha(t.Value));
            s.Do("call Controlpanel." + t.Key);
            Assert.Equal(before, Alpha(t.Value));
        }

        // showjuqing 0 creates juqingbg0, and hidejuqing 0 removes it again.
        s.Do("call Controlpanel.showjuqing 0");
        Assert.NotNull(GameObject.Find("juqingbg0"));
        s.Do("call Controlpanel.hidejuqing 0");
        Assert.Null(GameObject.Find("juqingbg0"));

        // The two furnaces wait for their skill and tool.
        Assert.Contains("你还不会炼丹术", s.Do("call Controlpanel.showandhidedanglu"));
        // Both refused furnaces stay hidden; the ronglu message is not checked.
        Assert.Equal(0f, Alpha(c.danglupanel));
        s.Do("call Controlpanel.showandhideronglu");
        Assert.Equal(0f, Alpha(c.ronglupanel));

        // The shop borrows the bag view and the money.
        s.Do("call Controlpanel.showandhideshangren");
        // While the shop is open, bagpart and moneypart are moved under the deal positions.
        Assert.Equal("bagpositonindeal", GameObject.Find("bagpart").transform.parent.name);
        Assert.Equal("moneypositiondeal", GameObject.Find("moneypart").transform.parent.name);
        s.Do("call Controlpanel.showandhideshangren");

        GameObject detail = GameObject.Find("功法详情");
        s.Do("call Showandhideinskills.showandhidethreepanel@功法详情");
        Assert.Equal(1f, Alpha(detail));
        Assert.True(detail.GetComponent<CanvasGroup>().blocksRaycasts);
        s.Do("call Showandhideinskills.showandhidethreepanel@功法详情");
        Assert.Equal(0f, Alpha(detail));

        // Closes the bag if an earlier step left it open, so the alpha check below shows that the
        // refusal kept it shut.
        if (Alpha(c.Bagpanel) == 1f)
        {
            s.Do("call Controlpanel.showandhidebag");
        }
        s.Do("call Operation.tuna");
        Assert.Contains("你正在干别的事，没有办法打开背包。", s.Do("call Controlpanel.showandhidebag"));
        Assert.Contains("你正在干别的事，没有办法查看技能。", s.Do("call Controlpanel.showandhidegongfa"));
        Assert.Equal(0f, Alpha(c.Bagpanel));
        // With the state set directly to xiulian, the skill panel opens where 吐纳 refused it.
        Player.Instance.state = Player.zhuantaiputong.xiulian;
        s.Do("call Controlpanel.showandhidegongfa");
        Assert.Equal(1f, Alpha(c.Gongfapanel));
    }

    [Fact]
    public void EachBaiKeEntryShowsItsOwnTopic()
    {
        Session s = Play.NewGame();
        // Every entry must show at least two lines and differ from all the others. HashSet.Add
        // returns false on a repeat, and the entry name is the failure message.
        string[] entries = { "jingjie", "gongfa", "tili", "tanxian", "duanzao", "linggen", "dantian", "drabelio",
            "liandan", "debuff", "baojilv", "dengji", "yaoxiao", "yanzhi", "chognwu", "fuben", "xianji", "youshen",
            "fabao", "cuilian", "shengjie", "tiandao" };
        var shown = new HashSet<string>();
        s.Do("call Controlpanel.showandhideBaike");
        foreach (string entry in entries)
        {
            s.Do("call BaiKe." + entry);
            string text = s.Do("show BaikePanel");
            Assert.True(text.Split('\n').Length >= 2, entry);
            Assert.True(shown.Add(text), entry);
        }
        s.Do("call BaiKe.jingjie");
        Assert.StartsWith("境界\n境界分为十重", s.Do("show BaikePanel"));
    }

    [Fact]
    public void TheSlidingBoxesMoveBetweenTheirPlacesAndTurnTheArrow()
    {
        Session s = Play.NewGame();
        GameObject skills = GameObject.Find("技能框");
        GameObject arrow = GameObject.Find("箭头");
        // The first click sends 技能框 to x 536 with the arrow's z angle at -90, and the second sends
        // it back to -538 with 90.
        s.Do("call tanchuruScripts.IfIclickjineng@菜单按钮");
        Assert.Equal(new Vector3(536, 2, 0), skills.transform.localPosition);
        Assert.Equal(new Vector3(0, 0, -90), arrow.transform.rotation.eulerAngles);
        s.Do("call tanchuruScripts.IfIclickjineng@菜单按钮");
        Assert.Equal(new Vector3(-538, 2, 0), skills.transform.localPosition);
        Assert.Equal(new Vector3(0, 0, 90), arrow.transform.rotation.eulerAngles);

        // The monster box runs the other way round.
        GameObject monsters = GameObject.Find("怪物框");
        // On its first click the monster box goes to x -235 and the arrow to 90, the reverse of
        // the skill box.
        s.Do("call tanchuruScripts.IfIclickmonsterkuang@菜单按钮");
        Assert.Equal(new Vector3(-235, 0, 0), monsters.transform.localPosition);
        Assert.Equal(new Vector3(0, 0, 90), arrow.transform.rotation.eulerAngles);

        // The notice box, on its own button.
        s.Do("call tanchuruScripts.IfIclicktongzhi@通知按钮");
        Assert.Equal(new Vector3(530, 10, 0), GameObject.Find("通知框").transform.localPosition);
        // A box that is not at one of its two places stays where it is.
        GameObject menu = GameObject.Find("菜单框");
        // The menu box is set to a spot that is neither of its places, so the click must leave it
        // there.
        menu.transform.localPosition = new Vector3(10, 2, 0);
        s.Do("call tanchuruScripts.IfIclickmenu@菜单按钮");
        Assert.Equal(new Vector3(10, 2, 0), menu.transform.localPosition);
    }

    [Fact]
    public void TheStatusLinesFollowThePlayerAndTheTarget()
    {
        Session s = Play.NewGame();
        Assert.Equal("状态:<空闲>", s.Do("show idletextplayer"));
        Assert.StartsWith("李逍遥<凡人一层>", s.Do("show Playerinformation"));
        Assert.Contains("气血:\t\t\t\t250/250", s.Do("show Playerinformation"));

        s.Do("call Operation.tuna");
        Assert.Equal("状态:<吐纳中>", s.Do("show idletextplayer"));
        Assert.Equal("状态:<吐纳中>", s.Do("show characteridletext"));
        s.Do("call Operation.stopidle");
        // 濒死 is added to idlelist and hp set to half of 250. After half a second, the status line
        // shows both tags, the 气血 line reads 125/250 and the slider reads 0.5.
        Player.Instance.idlelist.Add("<濒死>");
        Player.Instance.currenthp = 125;
        s.Do("wait 0.5");
        Assert.Equal("状态:<空闲><濒死>", s.Do("show idletextplayer"));
        Assert.Contains("气血:\t\t\t\t125/250", s.Do("show Playerinformation"));
        Assert.Equal(0.5f, GameObject.Find("hpslider").GetComponent<UnityEngine.UI.Slider>().value);

        // With no character touched the other status line is empty; touching 村长 fills it with his
        // state.
        Assert.Equal("", s.Do("show idletextother"));
        s.Run("click -1 5", "click 0 5", "click 1 5", "click 2 5", "call CharacterUI.ontouch@村长");
        Assert.Equal("状态:<空闲>", s.Do("show idletextother"));
    }
}
