// Energy and its spend and recovery rules, the save across a restart, pause / resume / quit, and a broken save.
using System;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using Xunit;

public class EnergyAndSaveTests
{
    /// <summary>
    /// Heart display under the login UI: Label holds the energy count and Time the countdown to the
    /// next point.
    /// </summary>
    const string Heart = TestScene.Login + "Top/Heart/";
    /// <summary>
    /// One energy point recovers per twenty minutes, measured in DateTime ticks.
    /// </summary>
    static readonly long TwentyMinutes = TimeSpan.TicksPerMinute * 20;

    /// <summary>
    /// Builds the scene again on the same save folder, as a new run of the host would; PlayerPrefs is read back from
    /// disk by pointing it away and back.
    /// </summary>
    static void Restart()
    {
        string path = Application.persistentDataPath;
        EngineLoop.Reset();
        Application.persistentDataPath = path + "-away";
        // The result is unused; the call makes PlayerPrefs work against the away folder, so
        // switching back makes it read the real save again.
        PlayerPrefs.HasKey("PlayerSave");
        Application.persistentDataPath = path;
        Host.BuildScene();
    }

    [Fact]
    public void EnergySpendShowsTheTimerAndAddRefills()
    {
        TestScene.Start();
        Host.Run("GameMain.EnergyMinus 1");
        Host.Run("GameMain.EnergyMinus 1");
        // Two spends from 10 leave 8, and the timer shows minutes : seconds to the next point,
        // just under 20 : 00.
        Assert.Equal("8", TestScene.Text(Heart + "Label"));
        Assert.Matches("^19 : 5[0-9]$", TestScene.Text(Heart + "Time"));

        // EnergyAdd 1 adds one point and leaves the running timer alone, while EnergyAdd 0 refills
        // to full and clears the timer text.
        Host.Run("GameMain.EnergyAdd 1");
        Assert.Equal("9", TestScene.Text(Heart + "Label"));
        Assert.Matches("^19 : 5[0-9]$", TestScene.Text(Heart + "Time"));
        Host.Run("GameMain.EnergyAdd 0");
        Assert.Equal("10", TestScene.Text(Heart + "Label"));
        Assert.Equal(string.Empty, TestScene.Text(Heart + "Time"));

        // Energy is capped at 10: 10 - 3 + 5 stays 10, and reaching full resets
        // EnergyLessPointTime to 0.
        Host.Run("GameMain.EnergyMinus 3");
        Host.Run("GameMain.EnergyAdd 5");
        Assert.Equal("10", TestScene.Text(Heart + "Label"));
        Assert.Equal(0, GameMain.saveData.EnergyLessPointTime);
    }

    [Fact]
    public void ProgressSurvivesARestartOfTheHost()
    {
        TestScene.Start();
        Host.Run("UI001_Login.CloseBGM");
        // Turning BGM off, spending one energy and recording one ad view must all still hold after
        // the restart.
        Host.Run("GameMain.EnergyMinus 1");
        Host.Run("UI001_Login.ADView");

        Restart();
        Assert.Equal(EnumState.enumGameState.Login, GameMain.Inst.GameState);
        Assert.Equal("9", TestScene.Text(Heart + "Label"));
        Assert.False(GameMain.saveData.BGMState);
        Assert.True(SoundManager.Inst.GetComponent<AudioSource>().mute);
        Assert.Equal(1u, GameMain.saveData.ADViewAmount);
        Assert.Single(GameMain.saveData.PenguinOpenList, open => open);
    }

    [Fact]
    public void PauseSchedulesTwoNotificationsAndSavesResumeClearsQuitSaves()
    {
        TestScene.Start();
        // Scheduled is static, so it is cleared to keep notices from earlier tests out of the
        // count.
        NotificationManager.Scheduled.Clear();
        Host.Run("GameMain.EnergyMinus 1");
        GameMain.saveData.Whistle = 2;
        // Pausing below full energy schedules the full-energy notice first, due in about 20
        // minutes, then a second notice timed for hour 20 local time. It also saves, as the
        // Whistle value of 2 set just before shows.
        Host.Run("pause");

        Assert.Equal(2, NotificationManager.Scheduled.Count);
        Assert.Equal("Your energy is full!", NotificationManager.Scheduled[0].Message);
        Assert.InRange(NotificationManager.Scheduled[0].Delay, TimeSpan.FromMinutes(19), TimeSpan.FromMinutes(20));
        Assert.Equal(DataTableManager.GetTableString(4022), NotificationManager.Scheduled[1].Message);
        Assert.Equal(20, (DateTime.Now + NotificationManager.Scheduled[1].Delay).Hour);
        Assert.Equal(2, SaveLoadData.LoadData().Whistle);

        // Resuming cancels every scheduled notice.
        Host.Run("resume");
        Assert.Empty(NotificationManager.Scheduled);

        GameMain.saveData.Whistle = 3;
        // Quitting the application also saves the current data.
        EngineLoop.SendApplicationQuit();
        Assert.Equal(3, SaveLoadData.LoadData().Whistle);
    }

    [Fact]
    public void EnergyMinusStartsTheTimerOnlyFromFullAndStacksTwentyMinutes()
    {
        TestScene.Start();
        // A spend from full stamps EnergyLessPointTime with the current time and sets full
        // recovery twenty minutes later.
        long before = DateTime.Now.Ticks;
        GameMain.Inst.EnergyMinus(1);
        long after = DateTime.Now.Ticks;
        long lessPoint = GameMain.saveData.EnergyLessPointTime;
        Assert.InRange(lessPoint, before, after);
        Assert.InRange(GameMain.saveData.EnergyRecoverFullTime, before + TwentyMinutes, after + TwentyMinutes);

        long full = GameMain.saveData.EnergyRecoverFullTime;
        // A second spend keeps the start stamp, pushes full recovery back another twenty minutes
        // and saves.
        GameMain.Inst.EnergyMinus(1);
        PlayerSaveData saved = SaveLoadData.LoadData();
        Assert.Equal(8, saved.Energy);
        Assert.Equal(lessPoint, saved.EnergyLessPointTime);
        Assert.Equal(full + TwentyMinutes, saved.EnergyRecoverFullTime);
    }

    [Fact]
    public void OfflineTimeRecoversOneEnergyPerTwentyMinutesUpToFull()
    {
        TestScene.Start();
        // After 45 minutes offline with 6 energy, two whole twenty-minute steps give 8, the stamp
        // moves forward 40 minutes, and the 5 minutes left over leave about 15 minutes on the
        // timer.
        long start = DateTime.Now.Ticks - TimeSpan.TicksPerMinute * 45;
        GameMain.saveData.Energy = 6;
        GameMain.saveData.EnergyLessPointTime = start;
        Host.Wait(0.1f);
        Assert.Equal(8, GameMain.saveData.Energy);
        Assert.Equal(start + 2 * TwentyMinutes, GameMain.saveData.EnergyLessPointTime);
        Assert.Matches("^1[45] : [0-5][0-9]$", TestScene.Text(Heart + "Time"));

        // Five hours is far more than is needed, so energy stops at 10, the stamp is cleared and
        // the timer text is blank.
        GameMain.saveData.EnergyLessPointTime = DateTime.Now.Ticks - TimeSpan.TicksPerHour * 5;
        Host.Wait(0.1f);
        Assert.Equal(10, GameMain.saveData.Energy);
        Assert.Equal(0, GameMain.saveData.EnergyLessPointTime);
        Assert.Equal(string.Empty, TestScene.Text(Heart + "Time"));
    }

    [Fact]
    public void BrokenSaveGivesAFreshOneAndTheGuestSaveAtStart()
    {
        TestScene.Start();
        // Broom 9 is saved first so that the broken string replaces a real save.
        GameMain.saveData.Broom = 9;
        GameMain.Inst.Save();
        // An unparsable save string makes LoadData return a fresh default object instead of
        // throwing.
        PlayerPrefs.SetString("PlayerSave", "not a save!");
        PlayerSaveData fresh = SaveLoadData.LoadData();
        Assert.Equal(0, fresh.Broom);
        Assert.Equal(string.Empty, fresh.PlayerName);
        Assert.Empty(fresh.PenguinOpenList);

        // After the restart, the broken save is replaced by the start-up guest save, with full
        // energy and six penguin entries.
        PlayerPrefs.Save();
        Restart();
        Assert.Equal(EnumState.enumGameState.Login, GameMain.Inst.GameState);
        Assert.Equal("Ralrono", GameMain.saveData.PlayerName);
        Assert.Equal(0, GameMain.saveData.Broom);
        Assert.Equal("10", TestScene.Text(Heart + "Label"));
        Assert.Equal(6, GameMain.saveData.PenguinOpenList.Count);
    }
}
