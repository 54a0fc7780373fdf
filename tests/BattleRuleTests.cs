// The battle rules: row clearing, level-up demand, game end, garbage target, enemies, item refusals, effect lines.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The tests mostly call Stage and BattleMain methods directly, so rows, rounds and enemies change
/// only when a test asks, and time moves only through Host.Wait.
/// </summary>
public class BattleRuleTests
{
    /// <summary>
    /// A getter, so each use reads BattleMain.Inst afresh and follows the battle that the latest
    /// StartBattle set up.
    /// </summary>
    static BattleMain Main
    {
        get { return BattleMain.Inst; }
    }

    static void StartBattle()
    {
        TestScene.Start();
        BattleScene.Start();
    }

    /// <summary>
    /// The first column of rows 0 to count - 1 gets score, and every other tile gets 0. For
    /// example, SetRows(5, 4) gives five rows worth 4, and rows 5 and 6 worth 0.
    /// </summary>
    static void SetRows(int count, int score)
    {
        for (int r = 0; r < 7; r++)
        {
            BattleScene.SetRow(r, r < count ? score : 0, 0, 0, 0, 0);
        }
    }

    /// <summary>
    /// Rows found full go straight to the stage's state check, without the clearing animation, so
    /// the board stays as set and each Scoring counts its full rows again.
    /// </summary>
    static void SkipClearingAnimation()
    {
        // This replaces the delegate for the whole battle, so it has to be set before the Scoring
        // calls that should skip the animation.
        Main.Delegate_DeleteWholeColumnComplete = scores => Main.Stage.CheckGameState();
    }

    static void LevelUpTo(int level)
    {
        // Twenty per row is above every demand these tests reach (up to 10), so all seven rows
        // count on each Scoring until TakeLevel reaches level.
        SetRows(7, 20);
        while (Main.Stage.TakeLevel() < level)
        {
            Main.Stage.Scoring(false);
        }
        SetRows(0, 0);
    }

    [Fact]
    public void EffectLinesMoveToTheirTargetAndCallBackAtTheEnd()
    {
        TestScene.Start();
        FXMotion fx = new GameObject("Line").AddComponent<FXMotion>();
        Transform from = new GameObject("From").transform;
        Transform to = new GameObject("To").transform;
        to.position = new Vector3(4f, 2f, 3f);
        // The line from the origin to (4, 2, 3) is expected to arrive within 0.5 s.
        fx.PlayLine(from, to);
        Host.Wait(0.5f);
        Assert.Equal(to.position, fx.transform.position);

        bool called = false;
        // On the second run the callback is expected after 0.9 s but by 1.1 s, and the motion ends
        // at the target's x and z with y 0.
        fx.PlayLine(from, to, () => called = true);
        Host.Wait(0.9f);
        Assert.False(called);
        Host.Wait(0.2f);
        Assert.True(called);
        Assert.Equal(new Vector3(4f, 0f, 3f), fx.transform.position);
    }

    [Fact]
    public void RowsClearFromTheBottomWithChainMultiplierAndGarbageBonus()
    {
        StartBattle();
        SkipClearingAnimation();
        LevelUpTo(2);
        // LevelUpTo has already scored, so the totals are taken here and the checks below compare
        // differences.
        uint score = Main.Stage.TakeScore();
        uint garbage = Main.Stage.ClearGarbageAmount;
        // Rows 0 to 3 total 5, 7, 4 and 9. A -1 makes a garbage tile and adds nothing to its row.
        BattleScene.SetRow(0, 5, 0, 0, 0, 0);
        BattleScene.SetRow(1, 3, 4, -1, 0, 0);
        BattleScene.SetRow(2, 4, 0, -1, -1, 0);
        BattleScene.SetRow(3, 9, 0, 0, 0, 0);

        Main.Stage.Scoring(false);

        // Level 2, demand 5: 500 x 1 x 2, then (500 + 2 x 300) x 2 x 2 + 2000; row 2 is below
        // demand and ends the chain, so row 3 scores nothing.
        Assert.Equal(new List<int> { 1000, 6400 }, Main.Stage.TakeUninterruptedScores());
        // The total rises by the two chain scores: 1000 + 6400 = 7400.
        Assert.Equal(score + 7400, Main.Stage.TakeScore());
        // Only row 1's garbage tile counts. Row 2's two garbage tiles stay, because that row did
        // not clear.
        Assert.Equal(garbage + 1, Main.Stage.ClearGarbageAmount);
        Assert.Equal(new List<int> { 5, 7, 4, 9, 0, 0, 0 }, Main.ColumnScore);
    }

    [Fact]
    public void LevelUpNeedsLevelTimesTenRowsAndDemandTenAddsFivePlanks()
    {
        StartBattle();
        SkipClearingAnimation();
        // Rows of 3 fall below level 1's demand, so nothing clears.
        SetRows(7, 3);
        Main.Stage.Scoring(false);
        Assert.Empty(Main.Stage.TakeUninterruptedScores());

        // Rows of 4 do clear. The row count reaches 5, then 10 on the second Scoring, which is
        // level 1 times ten.
        SetRows(5, 4);
        Main.Stage.Scoring(false);
        Assert.Equal(1, Main.Stage.TakeLevel());
        Main.Stage.Scoring(false);
        Assert.Equal(2, Main.Stage.TakeLevel());
        Assert.Equal(5, Main.Stage.TakeDeleteRowDemand());
        // Level 2's demand of 5 is above 4, so the same board now clears nothing.
        Main.Stage.Scoring(false);
        Assert.Empty(Main.Stage.TakeUninterruptedScores());

        // Level 2 needs twenty more rows: three Scorings give 15, and the fourth makes 20 and
        // level 3.
        SetRows(5, 5);
        for (int i = 0; i < 3; i++)
        {
            Main.Stage.Scoring(false);
        }
        Assert.Equal(2, Main.Stage.TakeLevel());
        Main.Stage.Scoring(false);
        Assert.Equal(3, Main.Stage.TakeLevel());
        Assert.Equal(30, Main.Stage.TakeLevelUpDemandRowAmount());

        // The pool is kept as a reference and read again after level-ups, so the checks expect the
        // list to grow in place. It holds 12 planks up to level 6, gains five PlusTwo planks at
        // level 7 (where demand reaches 10), and gains none at level 8.
        List<string> pool = Main.BattleData.Penguin.TakePlank();
        LevelUpTo(6);
        Assert.Equal(12, pool.Count);
        LevelUpTo(7);
        Assert.Equal(10, Main.Stage.TakeDeleteRowDemand());
        Assert.Equal(17, pool.Count);
        Assert.Equal(new[] { "IceDownSidePlusTwoPlank", "IceFourSidePlusTwoPlank", "IceLeftSidePlusTwoPlank", "IceRightSidePlusTwoPlank", "IceUpSidePlusTwoPlank" }, pool.Skip(12));
        LevelUpTo(8);
        Assert.Equal(17, pool.Count);
    }

    [Fact]
    public void OnlyFishAndNormalTilesKeepTheGameAndDrawTheGarbage()
    {
        StartBattle();
        // Every tile becomes garbage, then an ice tile and an ice fish tile are put back. With
        // only these left, the game is expected to end and garbage has no target.
        for (int r = 0; r < 7; r++)
        {
            BattleScene.SetRow(r, -1, -1, -1, -1, -1);
        }
        BattleScene.Put<IceTile>(0, 0, 2);
        BattleScene.Put<IceFishTile>(1, 1, 2);
        Assert.True(Main.Stage.CheckingGameEnd());
        Assert.Null(Main.Stage.TakeThrowGarbageTile());

        // Put takes row, column and score. A fish tile alone keeps the game going.
        AbstractTile fish = BattleScene.Put<FishTile>(5, 2, 1);
        Assert.False(Main.Stage.CheckingGameEnd());
        // The fish is the only tile that garbage may land on, so every draw gives it.
        for (int i = 0; i < 5; i++)
        {
            Assert.Same(fish, Main.Stage.TakeThrowGarbageTile());
        }
        // This is the fish's own cell, so the normal tile replaces the fish and becomes the only
        // target.
        AbstractTile normal = BattleScene.Put<NormalTile>(5, 2, 0);
        Assert.False(Main.Stage.CheckingGameEnd());
        Assert.Same(normal, Main.Stage.TakeThrowGarbageTile());
    }

    [Fact]
    public void EnemiesSpawnOnEverySeventhRoundByLevelIntoAFreeSlot()
    {
        StartBattle();
        SkipClearingAnimation();
        LevelUpTo(2);
        // Round 0 is no spawn round.
        Main.Stage.Scoring(true);
        // A slot that holds a plain AbstractEnemy is empty, so this asserts that no enemy is out.
        Assert.All(Main.EnemyCollection, e => Assert.Equal(typeof(AbstractEnemy), e.GetType()));
        // Rounds 1 to 6 bring nothing. The seventh call makes round 7, which brings one seagull at
        // level 2.
        for (int round = 1; round <= 6; round++)
        {
            Main.CaculatorRound();
        }
        Assert.All(Main.EnemyCollection, e => Assert.Equal(typeof(AbstractEnemy), e.GetType()));
        Main.CaculatorRound();
        Assert.Equal(1, Main.EnemyCollection.Count(e => e is Seagull));

        // With one slot left, the next enemy goes there; with none, nothing happens.
        int free = Main.EnemyCollection.FindIndex(e => e.GetType() == typeof(AbstractEnemy));
        for (int i = 0; i < 7; i++)
        {
            if (i != free && Main.EnemyCollection[i].GetType() == typeof(AbstractEnemy))
            {
                Main.EnemyCollection[i] = new Seal();
            }
        }
        Main.Stage.TakeEnemy();
        Assert.IsType<Seagull>(Main.EnemyCollection[free]);
        // ToList copies the slots, so the second TakeEnemy is compared with the slots as they were
        // before it ran.
        List<AbstractEnemy> full = Main.EnemyCollection.ToList();
        Main.Stage.TakeEnemy();
        Assert.Equal(full, Main.EnemyCollection);

        // Levels 5 to 8 bring a seal, 9 and above a rogue seal.
        LevelUpTo(5);
        // Slot 3 is emptied by hand to give TakeEnemy exactly one place to fill.
        Main.EnemyCollection[3] = new AbstractEnemy();
        Main.Stage.TakeEnemy();
        Assert.IsType<Seal>(Main.EnemyCollection[3]);
        LevelUpTo(9);
        Main.EnemyCollection[3] = new AbstractEnemy();
        Main.Stage.TakeEnemy();
        Assert.IsType<RogueSeal>(Main.EnemyCollection[3]);
    }

    [Fact]
    public void EnemyCountsDownThenEveryFishOfItsRowLosesAPoint()
    {
        StartBattle();
        SetRows(0, 0);
        AbstractTile big = BattleScene.Put<FishTile>(2, 0, 2);
        AbstractTile small = BattleScene.Put<FishTile>(2, 1, 1);
        AbstractTile iceFish = BattleScene.Put<IceFishTile>(2, 2, 1);
        AbstractTile other = BattleScene.Put<FishTile>(3, 0, 1);
        Seal seal = new Seal();
        // The slot index is the enemy's row, so its attack is expected to hit row 2 only.
        Main.EnemyCollection[2] = seal;
        seal.EnemyAppear();
        int countdown = seal.TakeCountdownRound();
        // countdown - 1 rounds leave one round to go, with the seal still in its slot.
        for (int round = 1; round < countdown; round++)
        {
            Main.CaculatorRound();
        }
        Assert.Same(seal, Main.EnemyCollection[2]);
        Assert.Equal(1, seal.TakeCountdownRound());
        // The last round empties the slot, and the attack's results are read 1.6 s later.
        Main.CaculatorRound();
        Assert.Equal(typeof(AbstractEnemy), Main.EnemyCollection[2].GetType());
        Host.Wait(1.6f);

        // Each fish of row 2 loses a point. The fish worth 2 drops to 1, while a fish worth 1
        // becomes its plain tile: FishTile turns to NormalTile and IceFishTile to IceTile. Row 3
        // is untouched.
        Assert.Equal(1, big.TakeScore());
        Assert.IsType<NormalTile>(Main.Tiles[2][1]);
        Assert.IsType<IceTile>(Main.Tiles[2][2]);
        Assert.Equal(1, other.TakeScore());
        Assert.True(Main.IsGameTimeContinue);
    }

    [Fact]
    public void WhistleOnAnEmptySlotAndItemsWithoutStockAreIgnored()
    {
        TestScene.Start();
        GameMain.saveData.Broom = 0;
        GameMain.saveData.Whistle = 1;
        BattleScene.Start();

        // A broom with no stock is refused, and the item state stays None.
        Host.Run("UI003_Battle.ItemUse UI Root/UI003_Battle/ResetTweens/Item/Broom");
        Assert.Equal(EnumState.enumItemUseState.None, Main.ItemUseState);

        // The stockless broom does not replace the chosen whistle. ItemCollection runs fish,
        // broom, whistle, as the set-up test's amounts 10, 0, 4 show.
        Host.Run("UI003_Battle.ItemUse UI Root/UI003_Battle/ResetTweens/Item/Whistle");
        Host.Run("UI003_Battle.ItemUse UI Root/UI003_Battle/ResetTweens/Item/Broom");
        Assert.Same(Main.ItemCollection[2], Main.ItemCurrentUse);
        // Slot 3 is empty, so aiming there uses nothing: the state ends at Select and the whistle
        // count stays 1 in the battle and in the save.
        Host.Run("UI003_Battle.ItemUseAimEnemySelect 3");
        Host.Wait(1f);
        Assert.Equal(EnumState.enumItemUseState.Select, Main.ItemUseState);
        Assert.Equal(1, Main.ItemCollection[2].TakeAmount());
        Assert.Equal(1, GameMain.saveData.Whistle);
        Assert.All(Main.EnemyCollection, e => Assert.Equal(typeof(AbstractEnemy), e.GetType()));
    }
}
