using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests
{
    [Fact]
    public void FreshInstallShowsBonusAndVersionThenAgreementLeadsToPrologue()
    {
        string data = Game.Start();
        var title = Game.Find<TitleMaster>();
        Assert.Equal("Title", Game.SceneName);
        Assert.True(((GameObject)Scenes.Get(title, "tokutenPanel")).activeSelf);
        Assert.Equal("Ver." + Application.version, ((Text)Scenes.Get(title, "versionText")).text);

        Game.Do("call TitleMaster.PressStart");
        Assert.True(((GameObject)Scenes.Get(title, "douiPanel")).activeSelf);
        Assert.Equal("Title", Game.SceneName);

        Game.Do("call TitleMaster.PressPuraporiStartButton");
        Assert.Equal("Prologue", Game.SceneName);
        Assert.Empty(Game.Errors);
        Game.Use(data);
        Assert.Equal(12, Game.Save.userId.Length);
    }
}
