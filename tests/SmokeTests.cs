using Xunit;

public class SmokeTests
{
    [Fact]
    public void MainMenuLoads()
    {
        Game.Load();
        Assert.Equal("MainMenu", UnityEngine.Application.loadedLevelName);
    }
}
