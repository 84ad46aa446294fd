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
}
