using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void Placeholder()
    {
        Scenes.Register();
        Host.Start("MainMenuScreen");
        Host.RunFrames(2);
        Assert.Equal("MainMenuScreen", Host.scene);
    }
}
