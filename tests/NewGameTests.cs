/*
 * Walks the create panel of a first start. Play.Open gives a session without a game, and the
 * create call is made again each time the test clears one refusal. PlayerData.Json under
 * Application.persistentDataPath must not exist until creation succeeds. Afterwards the name and
 * realm, the starting attributes, and the items in the bag and chest are checked.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// A new game.
/// </summary>
public class NewGameTests
{
    [Fact]
    public void TheCreatePanelRefusesUntilANameAndARollThenSavesAndStarts()
    {
        Session session = Play.Open();
        session.Do("call Controlpanel.showandhidestartpanelforfirst");
        Assert.Contains("[提示] 请写下尊姓大名！", session.Do("call Controlpanel.showandhidecreatepanel"));
        // The six-character name is refused as malformed and the five-character one after it
        // passes, so the test puts the limit between those lengths.
        session.Do("type Setname 李逍遥逍遥遥");
        Assert.Contains("[提示] 名字不规范。", session.Do("call Controlpanel.showandhidecreatepanel"));
        session.Do("type Setname 李逍遥逍遥");
        Assert.Contains("[提示] 请随机属性！", session.Do("call Controlpanel.showandhidecreatepanel"));
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "PlayerData.Json")));

        session.Do("call launch.randomall");
        Assert.Contains("福运:", session.Do("show CreatePanel"));
        string started = session.Do("call Controlpanel.showandhidecreatepanel");
        Assert.Contains("你神魂刺痛", started);
        Assert.Contains("初始化完毕!", started);
        Assert.Contains("你来到了荒草坡。", started);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "PlayerData.Json")));
        Assert.StartsWith("李逍遥逍遥<凡人一层>", session.Do("show Playerinformation"));
        // Whatever randomall rolls, the six basic attributes must sum to 70.
        Assert.Equal(70, Player.Instance.basicQili + Player.Instance.basicLingdong + Player.Instance.basicDongcha
            + Player.Instance.basicKuangbao + Player.Instance.basicHuti + Player.Instance.basicGedang);
        session.Run("call Controlpanel.showandhidechest", "call Controlpanel.showandhidebag");
        Assert.StartsWith("一口浊气", session.Do("show Allbagpart"));
        Assert.Contains("干粮", session.Do("show chestmodel"));
    }
}
