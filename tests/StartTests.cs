/*
 * Starts the host and checks the intro stays for 11 seconds and hands over to MainMenu within half
 * a second more.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void TheIntroRunsToItsEndAndLoadsTheMainMenu()
    {
        Host.Start(dataPath, Application.temporaryCachePath);
        Assert.Equal("Intro", Player.currentScene);

        Host.Wait(11f);
        Assert.Equal("Intro", Player.currentScene);
        Host.Wait(0.5f);

        Assert.Equal("MainMenu", Player.currentScene);
        Assert.Contains("scene loaded: MainMenu", reports);
    }
}
