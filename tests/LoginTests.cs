// Start-up, the login screen, the carousel, starting a battle, options, how to play, share / fan page / leaderboard;
// then the no-energy and locked-penguin refusals.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LoginTests
{
    /// <summary>
    /// The penguin entry the carousel is centred on; each entry is named by its index.
    /// </summary>
    static GameObject Centred()
    {
        return GameObject.Find(TestScene.Login + "PenguinPanel/Scroll View/UIGrid").GetComponent<UICenterOnChild>().centeredObject;
    }

    /// <summary>
    /// The sprite colour shows whether a penguin is open or locked.
    /// </summary>
    static Color PenguinColour(int index)
    {
        return GameObject.Find(TestScene.Login + "PenguinPanel/Scroll View/UIGrid/" + index + "/Penguin").GetComponentInChildren<UISprite>().color;
    }

    [Fact]
    public void StartUpLoadsTablesShopAndGuestSaveAndShowsLogin()
    {
        TestScene.Start();

        Assert.Equal(EnumState.enumGameState.Login, GameMain.Inst.GameState);
        Assert.Equal("Not enough energy.", DataTableManager.GetTableString(4018));
        // At start-up there are 9 achievements and 7 shop entries, the guest save has only the
        // first of six penguins open, and the language pref is 2.
        Assert.Equal(9, DataTableManager.GetAchievementAmount());
        Assert.Equal(7, GameMain.Inst.ShopData.Count);
        Assert.Equal("Ralrono", GameMain.saveData.PlayerName);
        Assert.Equal(new List<bool> { true, false, false, false, false, false }, GameMain.saveData.PenguinOpenList);
        Assert.Equal(2, PlayerPrefs.GetInt("lang"));
        Assert.True(GameMain.Inst.IsPlayServicesSuccess);
        Assert.True(GameObject.Find(TestScene.Login).activeSelf);
        // The battle UI objects already exist under UI Root while the state is still Login.
        foreach (string ui in new[] { "BattleMain", "UI000_Common", "UI003_Battle", "UI004_BattleBg" })
        {
            Assert.NotNull(GameObject.Find("UI Root").transform.Find(ui));
        }
        AudioSource bgm = SoundManager.Inst.GetComponent<AudioSource>();
        Assert.Equal("BGM", bgm.clip.name);
    }

    [Fact]
    public void LoginScreenDrawsSaveCarouselOptionsAndAdButton()
    {
        TestScene.Start();
        GameMain.saveData.DoubleFish = 3;
        GameMain.saveData.Broom = 4;
        GameMain.saveData.Whistle = 5;
        GameMain.saveData.HighScore = 1234;
        GameMain.saveData.SFXState = false;
        // Init redraws the login screen from saveData, so the values set just above appear.
        Host.Run("UI001_Login.Init");

        Assert.Equal("3", TestScene.Text(TestScene.Login + "Top/Fish/Label"));
        Assert.Equal("4", TestScene.Text(TestScene.Login + "Top/Broom/Label"));
        Assert.Equal("5", TestScene.Text(TestScene.Login + "Top/Whistle/Label"));
        Assert.Equal("1234", TestScene.Text(TestScene.Login + "Score/Label"));
        Assert.Equal("10", TestScene.Text(TestScene.Login + "Top/Heart/Label"));
        Assert.Equal(string.Empty, TestScene.Text(TestScene.Login + "Top/Heart/Time"));
        Assert.Equal("1.0", TestScene.Text(TestScene.Login + "Bot/Version/Label"));
        Assert.Equal("Pip", TestScene.Text(TestScene.Login + "PenguinPanel/Scroll View/UIGrid/0/Name"));
        Assert.Equal("Captain", TestScene.Text(TestScene.Login + "PenguinPanel/Scroll View/UIGrid/5/Name"));
        Assert.Equal("plank_19", GameObject.Find(TestScene.Login + "PenguinPanel/Scroll View/UIGrid/2/Plank").GetComponent<UISprite>().spriteName);
        // The open penguin 0 is drawn white and the locked penguin 1 black.
        Assert.Equal((Color)CommonConst.COLOR_FOR_WHITE, PenguinColour(0));
        Assert.Equal((Color)CommonConst.COLOR_FOR_BLACK, PenguinColour(1));
        // The chosen side of each sound switch is dark blue: BGM ON because BGMState was left on,
        // and Sound OFF because SFXState was set to false.
        Assert.Equal((Color)CommonConst.COLOR_FOR_DARKBLUE, GameObject.Find(TestScene.Login + "OptionsContent/Bot/Objects/BGM/ON").GetComponent<UILabel>().color);
        Assert.Equal((Color)CommonConst.COLOR_FOR_DARKBLUE, GameObject.Find(TestScene.Login + "OptionsContent/Bot/Objects/Sound/OFF").GetComponent<UILabel>().color);
        Assert.True(GameObject.Find(TestScene.Login + "Top/Ad").activeSelf);

        // With no internet, the next Init hides the ad button.
        Application.internetReachability = NetworkReachability.NotReachable;
        Host.Run("UI001_Login.Init");
        Assert.False(GameObject.Find(TestScene.Login + "Top/Ad").activeSelf);
    }

    [Fact]
    public void CarouselMovesAndStopsAtBothEnds()
    {
        TestScene.Start();
        Assert.Equal("0", Centred().name);
        // A left click at entry 0 stays there; six right clicks from entry 1 stop at entry 5, the
        // last one.
        Host.Run("UI001_Login.PenguinLeftClick");
        Assert.Equal("0", Centred().name);
        Host.Run("UI001_Login.PenguinRightClick");
        Assert.Equal("1", Centred().name);
        for (int i = 0; i < 6; i++)
        {
            Host.Run("UI001_Login.PenguinRightClick");
        }
        Assert.Equal("5", Centred().name);
        Host.Run("UI001_Login.PenguinLeftClick");
        Assert.Equal("4", Centred().name);
    }

    [Fact]
    public void ClickToStartStartsTheBattleTwoSecondsLaterAndSpendsEnergy()
    {
        TestScene.Start();
        Host.Run("UI001_Login.ClickToStart");
        // The transfer plank shows at once, but energy is spent only when the battle starts about
        // two seconds later: still 10 at 1.5 s and 9 at 2.1 s.
        Assert.True(GameObject.Find("UI Root/UI000_Common/TransferPlank").activeSelf);
        Host.Wait(1.5f);
        Assert.Equal(10, GameMain.saveData.Energy);
        Assert.Equal(EnumState.enumGameState.Login, GameMain.Inst.GameState);

        Host.Wait(0.6f);
        Assert.Equal(EnumState.enumGameState.Playing, GameMain.Inst.GameState);
        Assert.Equal(9, GameMain.saveData.Energy);
        // The battle uses the centred penguin, entry 0.
        Assert.Same(GameMain.Inst.PenguinCollection[0], BattleMain.Inst.BattleData.Penguin);
        Assert.Equal(7, BattleMain.Inst.Tiles.Count);
        Assert.Equal(1u, GameMain.saveData.GamePlaytAmount);
        Assert.False(GameObject.Find(TestScene.Login).activeSelf);
        Assert.True(GameObject.Find("UI Root/UI003_Battle").activeSelf);
        Assert.False(GameObject.Find("UI Root/UI000_Common/TransferPlank").activeSelf);
    }

    [Fact]
    public void OptionsSwitchSoundAndAreSaved()
    {
        TestScene.Start();
        Host.Run("UI001_Login.OpenOption");
        Assert.True(GameObject.Find(TestScene.Login + "OptionsContent").activeSelf);
        Host.Run("UI001_Login.CloseBGM");
        Host.Run("UI001_Login.CloseSound");
        Assert.True(SoundManager.Inst.GetComponent<AudioSource>().mute);
        Assert.Equal((Color)CommonConst.COLOR_FOR_DARKBLUE, GameObject.Find(TestScene.Login + "OptionsContent/Bot/Objects/BGM/OFF").GetComponent<UILabel>().color);
        PlayerSaveData saved = SaveLoadData.LoadData();
        Assert.False(saved.BGMState);
        Assert.False(saved.SFXState);
        // The captured list keeps filling with later log lines, so it is checked after the later
        // calls.
        List<string> log = TestScene.CaptureLog();
        Host.Run("UI001_Login.CloseOption");
        // Closing the options with sound off plays no click; with sound on again, the close does
        // play one.
        Assert.DoesNotContain("Sound: btn_click", log);

        Host.Run("UI001_Login.OpenSound");
        Host.Run("UI001_Login.OpenBGM");
        Host.Run("UI001_Login.CloseOption");
        Assert.Contains("Sound: btn_click", log);
        Assert.False(SoundManager.Inst.GetComponent<AudioSource>().mute);
        Assert.True(SaveLoadData.LoadData().BGMState);
        Assert.True(SaveLoadData.LoadData().SFXState);
        // CloseOption starts the closing, and CloseOptionEnd is what hides the panel.
        Host.Run("UI001_Login.CloseOptionEnd");
        Assert.False(GameObject.Find(TestScene.Login + "OptionsContent").activeSelf);
    }

    [Fact]
    public void HowToPlayShowsSixPagesClosesAndStartsFromTheLast()
    {
        TestScene.Start();
        UITexture page = GameObject.Find(TestScene.Login + "HowToPlayContent/Bot/Objects/Texture").GetComponent<UITexture>();
        string button = TestScene.Login + "HowToPlayContent/Bot/Objects/Button/Label";
        Host.Run("UI001_Login.OpenHowToPlay");
        Assert.True(GameObject.Find(TestScene.Login + "HowToPlayContent").activeSelf);
        Assert.Equal("How_00", page.mainTexture.name);
        Assert.Equal("Next", TestScene.Text(button));
        // Next steps through pages How_00 to How_05, and on the last page the button reads Start.
        for (int i = 1; i <= 5; i++)
        {
            Host.Run("UI001_Login.HowToPlayNext");
            Assert.Equal("How_0" + i, page.mainTexture.name);
        }
        Assert.Equal("Start", TestScene.Text(button));
        Host.Run("UI001_Login.CloseHowToPlay");
        Host.Run("UI001_Login.CloseHowToPlayEnd");
        Assert.False(GameObject.Find(TestScene.Login + "HowToPlayContent").activeSelf);

        Host.Run("UI001_Login.OpenHowToPlay");
        Assert.Equal("How_00", page.mainTexture.name);
        // With no energy, Next on the last page shows the not-enough-energy billboard and stays on
        // How_05; with energy back, it starts the battle as ClickToStart does.
        GameMain.Inst.EnergyMinus(10);
        for (int i = 0; i < 6; i++)
        {
            Host.Run("UI001_Login.HowToPlayNext");
        }
        Assert.Equal(DataTableManager.GetTableString(4018), TestScene.Text(TestScene.Billboard));
        Assert.Equal("How_05", page.mainTexture.name);
        GameMain.saveData.Energy = 10;
        Host.Run("UI001_Login.HowToPlayNext");
        Host.Wait(2.1f);
        Assert.Equal(EnumState.enumGameState.Playing, GameMain.Inst.GameState);
        Assert.Equal(9, GameMain.saveData.Energy);
    }

    [Fact]
    public void ShareFanPageAndLeaderboard()
    {
        TestScene.Start();
        // A large high score set through AchievementProcess feeds both the share text and the
        // leaderboard report.
        GameMain.Inst.AchievementProcess(EnumState.enumAchievementFlag.HighScore, 2000000000);
        List<string> log = TestScene.CaptureLog();
        Host.Run("UI001_Login.Share");
        Host.Run("UI001_Login.OpenFanPage");
        Host.Run("UI001_Login.Leaderboard");

        // The share, URL and leaderboard calls are only logged here, so the log is what is
        // checked.
        Assert.Contains(log, line => line.StartsWith("Share: Let's Play LastPenguins | ") && line.Contains("My best Score 2000000000 "));
        Assert.Contains("OpenURL: https://fanpage.example/", log);
        Assert.Contains("Leaderboard LEADERBOARD_ID_HIGH_SCORE: 2000000000", log);
    }

    [Fact]
    public void StartIsRefusedWithoutEnergyFirstThenForALockedPenguin()
    {
        TestScene.Start();
        // The energy check comes before the lock check: with 0 energy and the locked penguin 1
        // centred, the energy message is shown.
        GameMain.Inst.EnergyMinus(10);
        Host.Run("UI001_Login.PenguinRightClick");
        Host.Run("UI001_Login.ClickToStart");
        Assert.Equal("Not enough energy.", TestScene.Text(TestScene.Billboard));
        Assert.True(GameObject.Find("UI Root/UI000_Common/Billboard").activeSelf);

        // With energy 5, the locked message is shown, no battle starts and the energy is kept.
        GameMain.saveData.Energy = 5;
        Host.Run("UI001_Login.ClickToStart");
        Assert.Equal("This penguin is locked.", TestScene.Text(TestScene.Billboard));
        Host.Wait(2.5f);
        Assert.Equal(EnumState.enumGameState.Login, GameMain.Inst.GameState);
        Assert.Equal(5, GameMain.saveData.Energy);
        Assert.False(GameObject.Find("UI Root/UI000_Common/TransferPlank").activeSelf);
    }
}
