// Battles played through the host's scene: set-up, planks, levels, garbage, enemies, game over, try again and the menu.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test plays the battle as a player would, through TileClick, UI handlers run by Host.Run and
/// time moved by Host.Wait, then checks the board, the save and the UI labels.
/// </summary>
public class BattleTests
{
    /// <summary>
    /// This is the prefix for TestScene.Text paths, which start at the scene root. Ui looks paths
    /// up under UI003_Battle itself, so its paths start below this prefix.
    /// </summary>
    const string Battle = "UI Root/UI003_Battle/";

    /// <summary>
    /// Places an ice plank on the tile and lets the round (and its row clearing) play out.
    /// </summary>
    static void PlaceIcePlank(AbstractTile tile, float seconds)
    {
        // A plain IcePlank freezes only its tile, so the click does that whatever plank was drawn.
        BattleMain.Inst.PlankCollection[0] = new IcePlank();
        BattleMain.Inst.TileClick(tile.transform);
        // Callers wait about 1.5 s for each row they expect to clear, plus a margin, as in 6 *
        // 1.5f + 0.5f for six rows.
        Host.Wait(seconds);
    }

    static Transform Ui(string path)
    {
        return UI003_Battle.Inst.transform.Find(path);
    }

    static void LeaveOneNormalTile(int row, int col)
    {
        // A value of -1 makes a garbage tile, so all 35 tiles turn to garbage before one normal
        // tile worth 0 goes at row, col. Freezing that tile is expected to end the game.
        for (int r = 0; r < 7; r++)
        {
            BattleScene.SetRow(r, -1, -1, -1, -1, -1);
        }
        BattleScene.Put<NormalTile>(row, col, 0);
    }

    [Fact]
    public void BattleSetUpUsesSaveAndPenguin()
    {
        TestScene.Start();
        // The battle is expected to show 15 fish as 10 while the save keeps 15, and to show -3
        // brooms as 0.
        GameMain.saveData.DoubleFish = 15;
        GameMain.saveData.Broom = -3;
        GameMain.saveData.Whistle = 4;
        GameMain.saveData.PenguinOpenList[1] = true;
        Host.Run("UI001_Login.PenguinRightClick");
        BattleScene.Start();

        Assert.True(BattleMain.Inst.IsGameTimeContinue);
        foreach (List<AbstractTile> row in BattleMain.Inst.Tiles)
        {
            Assert.Equal(5, row.Count);
            Assert.All(row, t => Assert.True(t is NormalTile || t is GarbageTile));
            Assert.True(row.Count(t => t is GarbageTile) <= 3);
        }
        List<string> pool = BattleMain.Inst.BattleData.Penguin.TakePlank();
        Assert.IsType<Penguin_2>(BattleMain.Inst.BattleData.Penguin);
        // The three planks in hand come from the penguin's pool of 12, and each one's icon shows
        // in the plank bar slot of the same index.
        Assert.Equal(12, pool.Count);
        Assert.Contains("IceTriplePlank", pool);
        Assert.Equal(3, BattleMain.Inst.PlankCollection.Count);
        for (int i = 0; i < 3; i++)
        {
            Assert.Contains(BattleMain.Inst.PlankCollection[i].GetType().Name, pool);
            Assert.Equal(BattleMain.Inst.PlankCollection[i].TakePlankIconString(), Ui("ResetTweens/PlankBar/Planks/" + i).GetComponent<UISprite>().spriteName);
        }
        Assert.Equal(7, BattleMain.Inst.EnemyCollection.Count);
        Assert.All(BattleMain.Inst.EnemyCollection, e => Assert.Equal(typeof(AbstractEnemy), e.GetType()));
        Assert.Equal(new[] { 10, 0, 4 }, BattleMain.Inst.ItemCollection.Select(i => i.TakeAmount()));
        Assert.Equal("10", TestScene.Text(Battle + "ResetTweens/Item/Fish/Label"));
        Assert.Equal("0", TestScene.Text(Battle + "ResetTweens/Item/Broom/Label"));
        Assert.Equal(15, GameMain.saveData.DoubleFish);
        // Starting a battle is expected to save one more game played.
        Assert.Equal(1u, SaveLoadData.LoadData().GamePlaytAmount);
    }

    [Fact]
    public void PlacedPlankFreezesTileClearsRowsAndLevelsUp()
    {
        TestScene.Start();
        BattleScene.Start();
        BattleMain main = BattleMain.Inst;
        for (int r = 0; r < 6; r++)
        {
            // Rows 0 to 5 each total 4, level 1's demand. Row 6 totals 0 and has a garbage tile in
            // column 4.
            BattleScene.SetRow(r, 0, 4, 0, 0, 0);
        }
        BattleScene.SetRow(6, 0, 0, 0, 0, -1);
        AbstractPlank second = main.PlankCollection[1];
        AbstractPlank third = main.PlankCollection[2];

        // A garbage tile is no target: the plank stays in front.
        main.PlankCollection[0] = new IcePlank();
        AbstractPlank first = main.PlankCollection[0];
        main.TileClick(main.Tiles[6][4].transform);
        Assert.Same(first, main.PlankCollection[0]);
        Assert.IsType<GarbageTile>(main.Tiles[6][4]);

        GameObject aimed = main.Tiles[6][2].gameObject;
        main.TileClick(aimed.transform);
        // Using the plank moves the queue forward and a newly drawn plank fills the third place.
        Assert.Same(second, main.PlankCollection[0]);
        Assert.Same(third, main.PlankCollection[1]);
        Assert.Equal(3, main.PlankCollection.Count);
        Host.Wait(6 * 1.5f + 0.5f);

        // Six rows of demand 4 cleared in one chain: 400 x (1 + 2 + ... + 6).
        Assert.IsType<IceTile>(aimed.GetComponent<AbstractTile>());
        // Rows 0 to 5 cleared from the bottom and the chain stopped at row 6, so the frozen tile's
        // row moved down to index 0. New rows bring the board back to seven.
        Assert.Same(aimed, main.Tiles[0][2].gameObject);
        Assert.Equal(7, main.Tiles.Count);
        Assert.Equal(8400u, main.Stage.TakeScore());
        Assert.Equal("8400", TestScene.Text(Battle + "ResetTweens/ScoreContect/Label"));
        Assert.Equal(main.PlankCollection[2].TakePlankIconString(), Ui("ResetTweens/PlankBar/Planks/2").GetComponent<UISprite>().spriteName);
        // Six rows are below level 1's ten, so the level stays at 1.
        Assert.Equal(1, main.Stage.TakeLevel());
        Assert.True(main.IsGameTimeContinue);

        // Four more rows make ten: level 2, demand 5.
        for (int r = 0; r < 4; r++)
        {
            BattleScene.SetRow(r, 4, 0, 0, 0, 0);
        }
        BattleScene.SetRow(4, 0, 0, 0, 0, 0);
        PlaceIcePlank(main.Tiles[4][1], 4 * 1.5f + 0.5f);
        // Rows 0 to 3 clear in one chain: 400 x (1 + 2 + 3 + 4) = 4000, and 8400 + 4000 = 12400.
        Assert.Equal(12400u, main.Stage.TakeScore());
        Assert.Equal(2, main.Stage.TakeLevel());
        Assert.Equal("2", TestScene.Text(Battle + "ResetTweens/LevelContect/Label"));
        Assert.Equal("5", TestScene.Text(Battle + "ResetTweens/TargetContect/Label"));
        // The level-up panel shows and game time is held for it, resuming within 2 s.
        Assert.True(Ui("ResetAndDisableTweens/LevelUp").gameObject.activeSelf);
        Assert.False(main.IsGameTimeContinue);
        Host.Wait(2f);
        Assert.True(main.IsGameTimeContinue);
    }

    [Fact]
    public void EveryPlankFreezesItsTileAndWorksOnTheBoard()
    {
        TestScene.Start();
        BattleScene.Start();
        List<string> log = TestScene.CaptureLog();
        BattleMain main = BattleMain.Inst;
        // Every type assignable to IcePlank, IcePlank included.
        List<Type> planks = typeof(IcePlank).Assembly.GetTypes().Where(t => typeof(IcePlank).IsAssignableFrom(t)).ToList();
        Assert.Equal(22, planks.Count);
        foreach (Type plank in planks)
        {
            // A normal tile worth 1 in the middle, its eight neighbours fish worth 1.
            for (int r = 0; r < 7; r++)
            {
                BattleScene.SetRow(r, 0, 0, 0, 0, 0);
            }
            for (int r = 2; r <= 4; r++)
            {
                for (int c = 1; c <= 3; c++)
                {
                    BattleScene.Put<FishTile>(r, c, 1);
                }
            }
            GameObject aimed = BattleScene.Put<NormalTile>(3, 2, 1).gameObject;
            // Restarting the 25-second garbage timer on each pass keeps a throw out of the
            // one-second wait.
            main.Stage.ResetThrowGarbageSecond();
            // Every other tile's type and score are joined into one string, so comparing before
            // and after shows whether the plank touched anything besides its own tile.
            Func<string> others = () => string.Join(",", main.Tiles.SelectMany(row => row).Where(t => t.gameObject != aimed).Select(t => t.GetType().Name + t.TakeScore()));
            string before = others();

            main.PlankCollection[0] = (AbstractPlank)Activator.CreateInstance(plank);
            // No row reaches level 1's demand of 4: rows 2 to 4 total 3 and the rest 0. Only the
            // plank's own effect can change the board.
            main.TileClick(aimed.transform);
            Host.Wait(1f);

            AbstractTile frozen = main.Tiles[3][2];
            Assert.Same(aimed, frozen.gameObject);
            Assert.True(frozen is IceTile, plank.Name);
            bool changed = others() != before || frozen.TakeScore() != 1;
            // Plain IcePlank must change nothing else, and every derived plank must change another
            // tile or the frozen tile's score.
            Assert.True(changed == (plank != typeof(IcePlank)), plank.Name);
            Assert.True(main.IsGameTimeContinue, plank.Name);
        }
        // The log is checked once at the end, so an exception from any plank fails the test.
        Assert.DoesNotContain(log, line => line.Contains("Exception"));
    }

    [Fact]
    public void GarbageIsThrownEveryTwentyFiveSeconds()
    {
        TestScene.Start();
        BattleScene.Start();
        BattleMain main = BattleMain.Inst;
        main.Stage.ResetThrowGarbageSecond();
        Host.Wait(12.5f);
        // Halfway through the 25 s, the timer bar is expected to be 430 to 440 wide.
        Assert.InRange(Ui("ResetTweens/TimeBar/Bg_Mid").GetComponent<UISprite>().width, 430, 440);

        Func<int> garbage = () => main.Tiles.SelectMany(row => row).Count(t => t is GarbageTile);
        int before = garbage();
        // By 26 s after the restart exactly one garbage tile has been added, and the timer,
        // restarted after that throw, still has more than 23 s left.
        Host.Wait(12.5f + 1f);
        Assert.Equal(before + 1, garbage());
        Assert.True(main.Stage.GarbageThrowTime > 23f);
        Assert.Equal(EnumState.enumThrowGarbageState.CountSecond, main.ThrowGarbageState);

        // The last normal tile turned to garbage ends the game.
        LeaveOneNormalTile(5, 1);
        // Cutting the timer to 0.1 s makes the next throw land within the wait, on the only normal
        // tile left.
        main.Stage.GarbageThrowTime = 0.1f;
        Host.Wait(1f);
        Assert.IsType<GarbageTile>(main.Tiles[5][1]);
        Assert.Equal(EnumState.enumGameState.GameOver, GameMain.Inst.GameState);
    }

    [Fact]
    public void EnemyAppearsOnSeventhRoundFromLevelTwoAndAttacksItsRow()
    {
        TestScene.Start();
        BattleScene.Start();
        BattleMain main = BattleMain.Inst;
        for (int r = 0; r < 7; r++)
        {
            BattleScene.SetRow(r, 0, 4, 0, 0, 0);
        }
        // Seven rows of 4 clear: seven rows in all, so the level stays at 1.
        PlaceIcePlank(main.Tiles[0][0], 7 * 1.5f + 0.5f);
        for (int r = 0; r < 3; r++)
        {
            BattleScene.SetRow(r, 0, 4, 0, 0, 0);
        }
        BattleScene.SetRow(3, 0, 0, 0, 0, 0);
        // Three more rows make ten and level 2, and the extra 2 s covers the level-up pause. These
        // two placements are rounds 1 and 2.
        PlaceIcePlank(main.Tiles[3][0], 3 * 1.5f + 2.5f);
        Assert.Equal(2, main.Stage.TakeLevel());

        // Rounds 3 to 6 bring nothing, round 7 an enemy.
        for (int round = 3; round <= 7; round++)
        {
            // Row 0 is zeroed so that each plank clears nothing, and round % 5 only picks a
            // column.
            Assert.All(main.EnemyCollection, e => Assert.Equal(typeof(AbstractEnemy), e.GetType()));
            BattleScene.SetRow(0, 0, 0, 0, 0, 0);
            PlaceIcePlank(main.Tiles[0][round % 5], 1f);
        }
        int slot = main.EnemyCollection.FindIndex(e => e is Seagull);
        Assert.True(slot >= 0);
        Assert.True(Ui("Monster/" + slot).gameObject.activeSelf);
        Assert.Equal("icon_09", Ui("Monster/" + slot + "/Button/Bg").GetComponent<UISprite>().spriteName);

        // It counts down a round at a time, then a fish of its row loses a point.
        BattleScene.SetRow(slot, 0, 0, 0, 0, 0);
        AbstractTile fish = BattleScene.Put<FishTile>(slot, 4, 2);
        AbstractEnemy seagull = main.EnemyCollection[slot];
        int countdown = seagull.TakeCountdownRound();
        // Planks go on a row other than the seagull's, so its fish is left alone until the attack.
        int playRow = slot == 6 ? 5 : 6;
        for (int left = countdown; left >= 1; left--)
        {
            Assert.Same(seagull, main.EnemyCollection[slot]);
            Assert.Equal(left.ToString(), TestScene.Text(Battle + "Monster/" + slot + "/Button/Label"));
            BattleScene.SetRow(playRow, 0, 0, 0, 0, 0);
            // The last round waits only 0.1 s, so the slot is checked as soon as it empties, and
            // the fish is read 2 s later.
            PlaceIcePlank(main.Tiles[playRow][left % 5], left > 1 ? 1f : 0.1f);
        }
        Assert.Equal(typeof(AbstractEnemy), main.EnemyCollection[slot].GetType());
        Assert.False(Ui("Monster/" + slot).gameObject.activeSelf);
        Host.Wait(2f);
        Assert.Equal(1, fish.TakeScore());
    }

    [Fact]
    public void GameOverShowsPanelReportsScoresAndReturnsToLogin()
    {
        TestScene.Start();
        BattleScene.Start();
        // With no network, the game-over panel's Video entry is expected to stay hidden.
        Application.internetReachability = NetworkReachability.NotReachable;
        BattleMain main = BattleMain.Inst;
        BattleScene.SetRow(0, 5000, -1, 0, 0, 0);
        BattleScene.SetRow(1, 0, 0, 0, 0, 0);
        PlaceIcePlank(main.Tiles[1][0], 2f);
        // Level 1, chain 1, demand 4: 400 for the demand, 300 for each of the 4996 points above
        // it, and 2000 for the row's garbage tile.
        uint score = (400 + 4996 * 300) + 2000;
        Assert.Equal(score, main.Stage.TakeScore());

        LeaveOneNormalTile(3, 3);
        PlaceIcePlank(main.Tiles[3][3], 0.5f);
        Assert.Equal(EnumState.enumGameState.GameOver, GameMain.Inst.GameState);
        Assert.True(Ui("GameOver").gameObject.activeSelf);
        Assert.Equal(score.ToString(), TestScene.Text(Battle + "GameOver/Bot/Objects/Score/Label"));
        Assert.Equal("1", TestScene.Text(Battle + "GameOver/Bot/Objects/Level/Label"));
        Assert.Equal("5000", TestScene.Text(Battle + "GameOver/Bot/Objects/FishCatch/Label"));
        Assert.Equal("1", TestScene.Text(Battle + "GameOver/Bot/Objects/CleanUp/Label"));
        Assert.True(Ui("GameOver/Bot/Objects/BestScore").gameObject.activeSelf);
        Assert.True(Ui("GameOver/Bot/Objects/TryAgain").gameObject.activeSelf);
        Assert.False(Ui("GameOver/Bot/Objects/Video").gameObject.activeSelf);
        Assert.Equal(score, SaveLoadData.LoadData().HighScore);

        // Closing is expected to take between 1.5 and 2.1 s and to end on the login screen.
        Host.Run("UI003_Battle.CloseGameOver");
        Host.Wait(1.5f);
        Assert.True(main.gameObject.activeSelf);
        Host.Wait(0.6f);
        Assert.False(main.gameObject.activeSelf);
        Assert.False(Ui("GameOver").gameObject.activeSelf);
        Assert.True(UI001_Login.Inst.gameObject.activeSelf);
    }

    [Fact]
    public void TryAgainAndMenuRestartSpendEnergyAndKeepThePenguin()
    {
        TestScene.Start();
        // Two right clicks are expected to reach Penguin_3.
        GameMain.saveData.PenguinOpenList[2] = true;
        Host.Run("UI001_Login.PenguinRightClick");
        Host.Run("UI001_Login.PenguinRightClick");
        BattleScene.Start();
        AbstractPenguin penguin = BattleMain.Inst.BattleData.Penguin;
        Assert.IsType<Penguin_3>(penguin);
        LeaveOneNormalTile(0, 0);
        PlaceIcePlank(BattleMain.Inst.Tiles[0][0], 0.5f);
        Assert.Equal(EnumState.enumGameState.GameOver, GameMain.Inst.GameState);

        // TryAgain costs one energy and starts a fresh stage with the same penguin and a score of
        // 0.
        Host.Run("UI003_Battle.TryAgain");
        Assert.Equal(8, GameMain.saveData.Energy);
        Assert.Equal(EnumState.enumGameState.Playing, GameMain.Inst.GameState);
        Assert.Same(penguin, BattleMain.Inst.BattleData.Penguin);
        Assert.Equal(0u, BattleMain.Inst.Stage.TakeScore());
        Assert.Contains(BattleMain.Inst.Tiles.SelectMany(row => row), t => t is NormalTile);

        Host.Run("UI003_Battle.GameStartTweenEnd");
        Host.Run("UI003_Battle.OpenMenu");
        // A restart from the menu costs one more energy.
        Host.Run("UI003_Battle.MenuRestart");
        Assert.Equal(7, GameMain.saveData.Energy);
        Assert.Same(penguin, BattleMain.Inst.BattleData.Penguin);

        // Without energy both refuse with billboard 4018 and the game goes on as it was.
        GameMain.saveData.Energy = 0;
        UILabel billboard = GameObject.Find(TestScene.Billboard).GetComponent<UILabel>();
        AbstractStage stage = BattleMain.Inst.Stage;
        Host.Run("UI003_Battle.MenuRestart");
        Assert.Same(stage, BattleMain.Inst.Stage);
        Assert.Equal(DataTableManager.GetTableString(4018), billboard.text);
        // The billboard is emptied so the next check sees TryAgain's own refusal.
        billboard.text = string.Empty;
        Host.Run("UI003_Battle.GameStartTweenEnd");
        LeaveOneNormalTile(0, 0);
        // Game over again, now with no energy: TryAgain must leave the energy, the GameOver state
        // and the stage as they are.
        PlaceIcePlank(BattleMain.Inst.Tiles[0][0], 0.5f);
        Host.Run("UI003_Battle.TryAgain");
        Assert.Equal(0, GameMain.saveData.Energy);
        Assert.Equal(EnumState.enumGameState.GameOver, GameMain.Inst.GameState);
        Assert.Same(stage, BattleMain.Inst.Stage);
        Assert.Equal(DataTableManager.GetTableString(4018), billboard.text);
    }

    [Fact]
    public void BattleMenuPausesSavesSoundAndQuits()
    {
        TestScene.Start();
        BattleScene.Start();
        Host.Run("UI003_Battle.OpenMenu");
        Assert.Equal(EnumState.enumGameState.Pause, GameMain.Inst.GameState);
        Assert.True(Ui("MenuContent").gameObject.activeSelf);
        // While the menu is open, the garbage timer must not move during a one-second wait.
        float left = BattleMain.Inst.Stage.GarbageThrowTime;
        Host.Wait(1f);
        Assert.Equal(left, BattleMain.Inst.Stage.GarbageThrowTime);

        // Each sound switch is written to the save at once, as LoadData reads it back.
        Host.Run("UI003_Battle.CloseBGM");
        Host.Run("UI003_Battle.CloseSound");
        Assert.False(SaveLoadData.LoadData().BGMState);
        Assert.False(SaveLoadData.LoadData().SFXState);
        Host.Run("UI003_Battle.OpenSound");
        Assert.True(SaveLoadData.LoadData().SFXState);

        Host.Run("UI003_Battle.CloseMenu");
        Host.Run("UI003_Battle.CloseMuseEnd");
        Assert.Equal(EnumState.enumGameState.Playing, GameMain.Inst.GameState);
        Assert.False(Ui("MenuContent").gameObject.activeSelf);
        Host.Wait(1f);
        Assert.True(BattleMain.Inst.Stage.GarbageThrowTime < left);

        Host.Run("UI003_Battle.OpenMenu");
        // Quitting takes the same 1.5 to 2.1 s as closing the game-over panel and ends on the
        // login screen.
        Host.Run("UI003_Battle.MenuQuit");
        Host.Wait(1.5f);
        Assert.True(BattleMain.Inst.gameObject.activeSelf);
        Host.Wait(0.6f);
        Assert.False(BattleMain.Inst.gameObject.activeSelf);
        Assert.False(UI003_Battle.Inst.gameObject.activeSelf);
        Assert.True(UI001_Login.Inst.gameObject.activeSelf);
    }
}
