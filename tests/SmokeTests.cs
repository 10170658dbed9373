using UnityEngine;
using Xunit;

public class SmokeTests : GameTest
{
    [Fact]
    public void StartAddsJoiningCoins()
    {
        Wait(0.5f);
        Assert.Equal("50", Find<MainMenuScript>().diamondTxt.text);
        Assert.True(Recorded("onesignal: started YOUR_ONESIGNAL_APP_ID"));
    }
}
