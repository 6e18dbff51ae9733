/*
 * Exercises the title flow end to end through the Game test driver. Game.Start prepares a save
 * directory and returns it, Game.Do drives buttons and other inputs by name, and Game.Use(data)
 * reads the save back from that directory. Scenes.Get reads private fields by name so the tests
 * can check panels, sliders and audio sources. The tests cover the title screen, agreement,
 * prologue, returning players, settings, SoundManager, save and reset, pause notifications and
 * sharing.
 */
using System.Linq;
using Model;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests
{
    [Fact]
    public void FreshInstallShowsBonusAndVersionThenAgreementLeadsToPrologue()
    {
        // The returned string is both the save location handed back to Game.Use and, in the
        // sharing test, the folder the screenshot is written to.
        string data = Game.Start();
        var title = Game.Find<TitleMaster>();
        Assert.Equal("Title", Game.SceneName);
        // On a first run tokutenPanel is already active before any input.
        Assert.True(((GameObject)Scenes.Get(title, "tokutenPanel")).activeSelf);
        Assert.Equal("Ver." + Application.version, ((Text)Scenes.Get(title, "versionText")).text);

        // With no agreement recorded, StartButton only opens douiPanel and the scene stays Title.
        Game.Do("button StartButton");
        Assert.True(((GameObject)Scenes.Get(title, "douiPanel")).activeSelf);
        Assert.Equal("Title", Game.SceneName);

        Game.Do("button DouiStartButton");
        Assert.Equal("Prologue", Game.SceneName);
        Assert.Empty(Game.Errors);
        // Reading the save back shows that the agreement path stored a twelve-character userId.
        Game.Use(data);
        Assert.Equal(12, Game.Save.userId.Length);
    }

    /// <summary>
    /// These helpers cast whatever Scenes.Get returns for a field name, so a wrong field name or
    /// type fails with a cast error.
    /// </summary>
    static AudioSource Source(string field) { return (AudioSource)Scenes.Get(SoundManager.Instance, field); }
    static AudioSource[] Sources(string field) { return (AudioSource[])Scenes.Get(SoundManager.Instance, field); }
    static GameObject Panel(Component owner, string field) { return (GameObject)Scenes.Get(owner, field); }

    [Fact]
    public void TitlePlaysBgm0AndTheBonusPanelStaysClosedOnceClosed()
    {
        string data = Game.Start();
        Assert.Equal("Sound/BGM/0", Source("BGMsource").clip.name);
        Assert.True(Source("BGMsource").isPlaying);
        // Closing tokutenPanel before starting is what leaves titleYoyakuBoolInt at 1.
        Game.Do("button TokutenCloseButton", "button StartButton", "button DouiStartButton");
        Assert.Equal(1, Game.Save.titleYoyakuBoolInt);

        // Reloading the save and then the Title scene checks that the closed state comes from the
        // stored flag and not from objects left in memory.
        Game.Use(data);
        Game.Load("Title");
        Assert.False(Panel(Game.Find<TitleMaster>(), "tokutenPanel").activeSelf);
        Assert.Empty(Game.Errors);
    }

    [Fact]
    public void AgreementPanelOpensAndClosesItsPrivacyAndTermsPanels()
    {
        Game.Start();
        var doui = Panel(Game.Find<TitleMaster>(), "douiPanel").GetComponent<DouiPanel>();
        Game.Do("button StartButton");
        Assert.True(doui.gameObject.activeSelf);
        // When the agreement panel opens, neither of its sub-panels is shown.
        Assert.False(doui.puraporiPanel.activeSelf || doui.kiyakuPanel.activeSelf);

        // KiyakuButton and PuraporiButton each show their own panel and hide the other, so only
        // one of the two is ever open.
        Game.Do("button KiyakuButton");
        Assert.True(doui.kiyakuPanel.activeSelf && !doui.puraporiPanel.activeSelf);
        Game.Do("button PuraporiButton");
        Assert.True(doui.puraporiPanel.activeSelf && !doui.kiyakuPanel.activeSelf);
        Game.Do("button PuraporiPanel/CloseButton");
        Assert.False(doui.puraporiPanel.activeSelf || doui.kiyakuPanel.activeSelf);
        Game.Do("button DouiCloseButton");
        Assert.False(doui.gameObject.activeSelf);
        // Closing the agreement panel without accepting leaves titleDouiBoolInt at 0.
        Assert.Equal(0, Game.Save.titleDouiBoolInt);
    }

    [Theory]
    [InlineData(false, "Tamago")]
    [InlineData(true, "Ikusei")]
    public void ReturningPlayerStartsWhereTheyLeftOffWithTheSameId(bool training, string scene)
    {
        // Start(null) is followed by an explicit Load("Title"), so the fields written and saved
        // below are in place before the title scene reads them.
        string data = Game.Start(null);
        Game.Save.titleDouiBoolInt = 1;
        Game.Save.userId = "abcdefghijkl";
        Game.Save.isTraining = training;
        if (training) Game.Save.successData.MonsterData = new MonsterData(0) { Name = "ポチ" };
        // Save writes to the directory, and Use(data) reads it back, so the scene sees only
        // persisted values.
        Game.Save.Save();
        Game.Use(data);
        Game.Load("Title");
        Game.Do("button StartButton");
        Assert.Equal(scene, Game.SceneName);

        // the agreement button with an id already made keeps it and skips the prologue
        Game.Load("Title");
        // This calls the handler directly rather than through a button, and checks that an
        // existing userId is kept rather than replaced.
        Game.Do("call TitleMaster.PressPuraporiStartButton");
        Assert.Equal(scene, Game.SceneName);
        Assert.Equal("abcdefghijkl", Game.Save.userId);
        Assert.Empty(Game.Errors);
    }

    [Fact]
    public void PrologueNeedsANameAndSavesItBeforeTheEggs()
    {
        string data = Game.Start();
        Game.Do("button StartButton", "button DouiStartButton", "button NameOpenButton");
        // Game.Do returns its log, and the message shows nameButton rejects presses while the
        // input field is empty.
        Assert.Contains("nameButton cannot be pressed now", Game.Do("button nameButton"));
        Assert.Equal("Prologue", Game.SceneName);

        Game.Do("type nameInputField タロウ", "button nameButton");
        Assert.Equal("Tamago", Game.SceneName);
        // The name is checked after a reload, so it must already have been written to storage when
        // Tamago loaded.
        Game.Use(data);
        Assert.Equal("タロウ", Game.Save.userName);
    }

    [Fact]
    public void SettingsShowSavedVolumesSetThemOnTheSoundManagerAndSaveOnClose()
    {
        string data = Game.Start(null);
        Game.Save.bgmVolume = 3;
        Game.Save.seVolume = 7;
        Game.Load("Title");
        // Stored volumes run from 0 to 10 and become AudioSource volume divided by ten, so 3 gives
        // 0.3.
        Assert.Equal(0.3f, Source("BGMsource").volume, 3);

        Game.Do("button SettingButton");
        var setting = Game.Find<SettingPanel>();
        Assert.Equal(3f, ((Slider)Scenes.Get(setting, "bgmSlider")).value);
        Assert.Equal(7f, ((Slider)Scenes.Get(setting, "seSlider")).value);

        // A BGM slider at 0 mutes the BGM source instead of only lowering it, while seSlider 4
        // sets every source in all three SE arrays to 0.4.
        Game.Do("slide bgmSlider 0", "slide seSlider 4");
        Assert.True(Source("BGMsource").mute);
        foreach (var f in new[] { "SystemSEsources", "BattleSEsources", "LongSEsources" })
            Assert.All(Sources(f), s => { Assert.False(s.mute); Assert.Equal(0.4f, s.volume, 3); });
        // Going back up from 0 unmutes the source, and 10 gives full volume 1.0.
        Game.Do("slide bgmSlider 10");
        Assert.False(Source("BGMsource").mute);
        Assert.Equal(1f, Source("BGMsource").volume, 3);

        Game.Do("button CreditButton");
        Assert.True(Panel(setting, "creditPanel").activeSelf);
        Game.Do("button creditPanel/CloseButton", "button OtherGameButton");
        Assert.False(Panel(setting, "creditPanel").activeSelf);
        Assert.True(Panel(setting, "otherGamePanel").activeSelf);
        // StoreButton is checked only through the OpenURL entry in Engine.Log, with
        // Scenes.StoreURL as the target.
        Game.Do("button StoreButton", "button otherGamePanel/CloseButton");
        Assert.Contains("OpenURL " + Scenes.StoreURL, Engine.Log);
        Assert.False(Panel(setting, "otherGamePanel").activeSelf);

        Game.Do("button SettingCloseButton");
        Assert.False(setting.gameObject.activeSelf);
        // The values come from the stored save, so SettingCloseButton must save bgm 10 and se 4.
        Game.Use(data);
        Assert.Equal(10, Game.Save.bgmVolume);
        Assert.Equal(4, Game.Save.seVolume);
    }

    [Fact]
    public void OneSoundManagerPlaysClipsByIndexAndIgnoresOutOfRange()
    {
        Game.Start();
        var sm = SoundManager.Instance;
        Game.Do("button StartButton", "button DouiStartButton");
        Game.Load("Title");
        // After loading Title again there is still one SoundManager, and it is the same instance
        // as before.
        Assert.Single(Object.FindObjectsOfType<SoundManager>());
        Assert.Same(sm, Game.Find<SoundManager>());

        // Index 8 for BGM and -1 are both ignored: the clip stays Sound/BGM/0, and a later valid
        // index replaces it.
        sm.PlayBGM(8);
        sm.PlayBGM(-1);
        Assert.Equal("Sound/BGM/0", Source("BGMsource").clip.name);
        sm.PlayBGM(2);
        Assert.Equal("Sound/BGM/2", Source("BGMsource").clip.name);
        sm.StopBGM();
        Assert.False(Source("BGMsource").isPlaying);
        sm.PlayBGM(2);
        Assert.True(Source("BGMsource").isPlaying);

        Game.Do("wait 2");
        sm.PlaySystemSE(16);
        sm.PlayLongSE(4);
        sm.PlayBattleSE(-1);
        // SystemSE 16, LongSE 4 and BattleSE -1 are all out of range, so no source in any array
        // starts playing.
        Assert.DoesNotContain(Sources("SystemSEsources").Concat(Sources("LongSEsources")).Concat(Sources("BattleSEsources")), s => s.isPlaying);
        sm.PlaySystemSE(3);
        sm.PlayLongSE(1);
        sm.PlayBattleSE(5);
        sm.PlayBattleSE(6);   // a second battle SE in the same frame is dropped
        Assert.Equal("Sound/SystemSE/3", Sources("SystemSEsources").Single(s => s.isPlaying).clip.name);
        Assert.Equal("Sound/LongSE/1", Sources("LongSEsources").Single(s => s.isPlaying).clip.name);
        Assert.Equal("Sound/BattleSE/5", Sources("BattleSEsources").Single(s => s.isPlaying).clip.name);
        // After one frame the same battle SE is accepted again and plays alongside clip 5, giving
        // two playing sources.
        Engine.Frame();
        sm.PlayBattleSE(6);
        Assert.Equal(2, Sources("BattleSEsources").Count(s => s.isPlaying));
    }

    [Fact]
    public void TheWholeSaveSurvivesARestartAndTheResetsStartAfresh()
    {
        string data = Game.Start();
        var save = Game.Save;
        // The save is filled with nested lists, enums, floats and indexed arrays so that the JSON
        // compare covers each kind of field.
        var monster = new MonsterData(0) { Name = "ポチ", WazaList = { new WazaData(CSVLoader.Instance.GetWazaMasters()[3]) } };
        monster.PassivSkillList.Add(CSVLoader.Instance.GetSkillMasters()[2]);
        save.myMonsterList.Add(monster);
        save.successData.MonsterData = monster;
        save.successData.HaveItemIDList.Add(CSVLoader.Instance.GetItemMaster()[4]);
        save.successData.Stamina = 42.5f;
        save.successData.Condition = Condition.絶好調;
        save.successData.Season = Section.Trainning2;
        save.successData.MonsterDemand = new TrainingStruct { trainingNo = 3, trainingName = "ダッシュ" };
        save.successData.EventFlugList.Add(301);
        save.heroData.exp = 1234;
        save.tamagoData.walkLimit = 77.5f;
        save.tamagoData.tamagoGotList[2] = 5;
        save.trainingCnt[6] = 2;
        save.crystal = 99;
        save.isTraining = true;
        save.userId = "abcdefghijkl";
        save.Save();
        // LitJson serialisation gives a full snapshot to compare, since SaveData is checked here
        // by its JSON and not by reference.
        string before = LitJson.JsonMapper.ToJson(save);

        Game.Use(data);
        // Use(data) builds a new SaveData object, so the match below comes from stored data and
        // not from the same instance.
        Assert.NotSame(save, Game.Save);
        Assert.Equal(before, LitJson.JsonMapper.ToJson(Game.Save));
        Assert.Equal("ポチ", Game.Save.successData.MonsterData.Name);

        Game.Load("Title");
        // ResetButton on Title leaves stored data equal to a freshly built SaveData.
        Game.Do("button ResetButton");
        Game.Use(data);
        Assert.Equal(LitJson.JsonMapper.ToJson(new SaveData()), LitJson.JsonMapper.ToJson(Game.Save));

        Game.Save.crystal = 5;
        Game.Save.Save();
        Game.Load("Tamago");
        // After DataResetButton in Tamago the live save holds 30 crystals, while the stored data
        // read back equals a new SaveData.
        Game.Do("button DataResetButton");
        Assert.Equal(30, Game.Save.crystal);
        Game.Use(data);
        Assert.Equal(LitJson.JsonMapper.ToJson(new SaveData()), LitJson.JsonMapper.ToJson(Game.Save));
    }

    [Fact]
    public void PausingRegistersAReminderNamingTheMonsterOnlyWhileRaising()
    {
        UniLocalNotification.Requests.Clear();
        UniLocalNotification.Pending.Clear();
        Game.Start();
        Game.Do("pause on");
        // Pausing with no training under way registers one reminder, delayed 3600, with the
        // general message.
        Assert.Equal(new[] { "3600 ポケファーム: さぁ、新しいタマゴを探しに行きましょ！" }, UniLocalNotification.Pending);
        // Unpausing cancels it, so nothing is left pending.
        Game.Do("pause off");
        Assert.Empty(UniLocalNotification.Pending);

        Game.Save.isTraining = true;
        Game.Save.successData.MonsterData.Name = "ポチ";
        Game.Load("Title");
        Assert.Single(Object.FindObjectsOfType<ComeBackManager>());
        Game.Do("pause on");
        Assert.Equal(new[] { "3600 ポケファーム: ポチちゃんが寂しがってますよ！" }, UniLocalNotification.Pending);
        // Only the first word of each request is compared: one Initialize, then a Register for
        // each pause, with CancelAll between them.
        Assert.Equal(new[] { "Initialize", "Register", "CancelAll", "Register" }, UniLocalNotification.Requests.Select(r => r.Split(' ')[0]));
    }

    [Fact]
    public void SharingTakesAScreenshotThenSharesTextUrlAndImage()
    {
        SocialConnector.SocialConnector.Shared.Clear();
        string data = Game.Start();
        // The screenshot is requested at once, but nothing is shared in the same step.
        Game.Do("button ShareButton");
        Assert.Contains("CaptureScreenshot image.png", Engine.Log);
        Assert.Empty(SocialConnector.SocialConnector.Shared);
        // After one second the share holds the fixed text, the share link and the image path
        // inside the save directory, joined with " | ".
        Game.Do("wait 1");
        string image = data + "/image.png";
        Assert.Equal(new[] { "ちくちく遊べる元祖モンスター育成＆ドット絵の世界でタマゴ探し！  #ポケファーム  | https://share.example/redirect.html | " + image },
                     SocialConnector.SocialConnector.Shared);

        // _share takes the caller's text in place of the default, while the link and the image
        // stay the same.
        Game.Find<SocialCI>()._share("優勝しました！");
        Game.Do("wait 1.2");
        Assert.Equal("優勝しました！ | https://share.example/redirect.html | " + image, SocialConnector.SocialConnector.Shared.Last());
        Assert.Empty(Game.Errors);
    }
}
