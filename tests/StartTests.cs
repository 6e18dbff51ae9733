using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TitleAgreementAndPrologueReachTheEggHuntWithTheHeroOnTheMap()
    {
        Game.Start();
        Game.Do("call TitleMaster.PressStart", "call TitleMaster.PressPuraporiStartButton",
                "call PrologueMaster.OpenNamePanel", "type nameInputField タロウ", "button nameButton", "wait 1");
        Assert.Equal("Tamago", Game.SceneName);
        Assert.Equal("タロウ", Game.Save.userName);

        Game.Do("call SelectMapPanel.Init", "button Map1", "button YesButton", "wait 2");
        Assert.Equal("TamagoMap1", Game.SceneName);
        Assert.NotNull(Hero.s_hero);
        Assert.Contains("[hero]", Game.Screen());
        Assert.Empty(Game.Errors);
    }

    [Fact]
    public void EverySceneTheCodeLoadsBuildsAndRunsFrames()
    {
        Game.Start();
        foreach (var scene in Scenes.SceneNames)
        {
            Game.Load(scene);
            Engine.Run(1);
            Assert.Equal(scene, Game.SceneName);
            Assert.True(Engine.Roots.Any());
        }
        Assert.Empty(Game.Errors);
    }
}
