/*
 * Checks the log printed when the scene opens, and that show reads a panel's text while it is open
 * but returns an empty string once it is closed.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void SceneLoadsAndTheLogNamesTheRegion()
    {
        Session session = Play.Open();
        Assert.Contains("你神识一动", session.Opening);
        Assert.Contains("你来到了泥巴沟。", session.Opening);
    }

    [Fact]
    public void ShowReadsAPanelWhileItIsOpenAndNothingOnceItIsClosed()
    {
        Session session = Play.NewGame();
        session.Run("call Controlpanel.showandhideBaike", "call BaiKe.jingjie");
        Assert.StartsWith("境界", session.Do("show BaikePanel"));
        session.Do("call Controlpanel.showandhideBaike");
        Assert.Equal(string.Empty, session.Do("show BaikePanel"));
    }
}
