using System.Linq;
using UnityEngine;
using Xunit;

public class MenuJobs : GameTest
{
    [Fact]
    public void MenuOpensWithSavedCoinsStorePricesAndSignInLabel()
    {
        PlayerPrefs.SetInt(StaticVariables.TotalCoins, 1234);
        Start();
        Assert.All(Enumerable.Range(1, 3), i => Assert.Equal("1234", MenuHandler.Instance.Text_TotalCoins[i - 1].text));
        Assert.Equal(new[] { "$0.99", "$2.99", "$4.99", "$7.99", "$9.99", "$1.99", "$3.99" }, MenuHandler.Instance.Text_InApBtn.Select(t => t.text));
        Assert.True(Shown("Menu_UI"));
        Run("wait 1");
        Assert.Equal("Sign In", MenuHandler.Instance.GPlus_Text.text);
    }
}
