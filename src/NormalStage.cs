/*
 * Runs one round of the normal stage. After the base round start, each placed enemy counts down
 * and attacks when it reaches zero, and if none attacked, the rows are scored at once. Scoring
 * sums tile scores per row and counts garbage tiles, then DeleteRowProcess clears the leading run
 * of rows that meet the demand, scoring them with a growing multiplier and reporting the scores to
 * BattleMain. CheckGameState then ends the game, levels up or continues, and may place a new
 * enemy. RealFishOfRow and GarbageOfRow carry the per-row totals from Scoring to DeleteRowProcess.
 */
using System;
using System.Collections.Generic;

public class NormalStage : AbstractStage
{
    List<int> RealFishOfRow = new List<int>();
    List<int> GarbageOfRow = new List<int>();
    public NormalStage(List<List<AbstractTile>> Tiles)  : base(Tiles) 
    {
    }
    
    public override void StartRoundProcess(List<List<AbstractTile>> Tiles)
    {
        base.StartRoundProcess(Tiles);
        EnemyCheck();
    }
    
    private void EnemyCheck()
    {
        int RealAttackAmount=0;
        for (int i = 0; i < BattleMain.Inst.EnemyCollection.Count; i++)
        {
            AbstractEnemy enemy = BattleMain.Inst.EnemyCollection[i];
            // Entries whose exact type is AbstractEnemy act as free slots that TakeEnemy fills, so
            // only subclass enemies count down and attack.
            if( (enemy != null) && (enemy.GetType()!=typeof(AbstractEnemy)) )
            {
				enemy.MinusCountdownRound(1);
                
				if (enemy.TakeCountdownRound() == 0)
                {
                    enemy.ExcuteAttack(MapData);
                    RealAttackAmount++;
                }
            }
        }
        // Scoring starts here only when no enemy attacked this round, and then with enemy
        // placement enabled.
        if(RealAttackAmount <=0)
        {
             Scoring(true);
        }
    }
    
    public override void Scoring(bool _ToTakeEnemy)
    {
        ToTakeEnemy = _ToTakeEnemy;
        BattleMain.Inst.IsGameTimeContinue = false;
        RealFishOfRow = new List<int>();
        GarbageOfRow = new List<int>();

        // MapData[i] is one row, despite the local name Column. Garbage tiles are counted, and
        // their score is skipped.
        for (int i = 0; i < CommonConst.TILE_MAP_HEIGHT; i++)
        {
            int RowScore = 0;
            int GarbageAmount = 0;
            List<AbstractTile> Column = MapData[i];
            for (int j = 0; j < Column.Count; j++)
            {
                if (Column[j] is GarbageTile)
                {
                    GarbageAmount++;
                    continue;
                }
                RowScore += Column[j].TakeRealScore();
            }
            RealFishOfRow.Add(RowScore);
            GarbageOfRow.Add(GarbageAmount);
            BattleMain.Inst.ColumnScore[i] = RowScore;
        }
        DeleteRowProcess();
    }
    
    public override void DeleteRowProcess()
    {
        UninterruptedScores = new List<int>();
        int Multiply = 1;
        for (int i = 0; i < RealFishOfRow.Count; i++)
        {
            int RowScore = RealFishOfRow[i];
            int GarbageAmount = GarbageOfRow[i];
            
            // The loop stops at the first row below the demand, so only an unbroken run starting
            // at row 0 is cleared. Example at Level 1 (demand 4), with rows scoring 5, 4 and 2:
            // row 0 gives 400 + 300 = 700, times 1 × 1, plus 2000 for one garbage tile = 2700. Row
            // 1 gives 400 × 2 = 800. Row 2 breaks the loop.
            if(RowScore >= TakeDeleteRowDemand())
            {
                int score = 0;
                score += TakeDeleteRowDemand() * 100;
                score += (RowScore - TakeDeleteRowDemand()) * 300;
                score = score * Multiply * Level;
                // The garbage bonus is added after multiplying, so Multiply and Level never scale
                // it.
                score += GarbageAmount * 2000;

                BattleMain.Inst.Stage.ClearGarbageAmount += (uint)GarbageAmount;
                UninterruptedScores.Add(score);
                StageScore += (uint)score;
                Multiply++;
                PenguinEatAmount += (uint)RowScore;
            }
            else
            {
                break;
            }
        }
		// CheckGameState later reads UninterruptedScores.Count, so it relies on this list having
		// been filled first.
		BattleMain.Inst.Delegate_DeleteWholeColumnComplete(UninterruptedScores);
    }
    
    public override void CheckGameState()
    {
        // Every cleared row counts toward the level-up record, and any clear resets the
        // garbage-throw timer.
        DeleteRowRecord += UninterruptedScores.Count;
        if(UninterruptedScores.Count >0)
        {
            ResetThrowGarbageSecond();
        }

        // The end check comes first. Otherwise the stage levels up when the record reaches Level ×
        // 10 rows (20 at Level 2), and the record then restarts from zero.
        if (CheckingGameEnd())
        {
            BattleMain.Inst.Delegate_GameOver();
        }
        else if (DeleteRowRecord >= TakeLevelUpDemandRowAmount())
        {
            Level += 1;
            DeleteRowRecord = 0;
            if(ToTakeEnemy)
            {
                TakeEnemy();
            }
            BattleMain.Inst.Delegate_StageLevelUp();
        }
        else
        {
            if(ToTakeEnemy)
            {
                TakeEnemy();
            }
            BattleMain.Inst.Delegate_StageLevelContinue();
        }
    }

    public override void TakeEnemy()
    {
        List<AbstractEnemy> TypeOfAbstractEnemy = new List<AbstractEnemy>();
        List<int> EnemyIndexs = new List<int>();
        
        for (int i = 0; i < BattleMain.Inst.EnemyCollection.Count; i++)
        {
            AbstractEnemy enemy = BattleMain.Inst.EnemyCollection[i];
            if ( (enemy != null) && (enemy.GetType() == typeof(AbstractEnemy)) )
            {
                TypeOfAbstractEnemy.Add(enemy);
                EnemyIndexs.Add(i);
            }
        }

        if (TypeOfAbstractEnemy.Count != 0)
        {
            // A spawn happens only on rounds that are nonzero multiples of GAME_ENEMY_APPEARROUND,
            // into a random free slot. At Level 1 no branch matches, so nothing spawns.
            if(TotalRound != 0 && TotalRound % CommonConst.GAME_ENEMY_APPEARROUND == 0)
            {
                int EnemyIndex = EnemyIndexs[UnityEngine.Random.Range(0, EnemyIndexs.Count)];
                AbstractEnemy EnemyTake = null;
                
                if (Level >= 2 && Level <= 4)
                {
                    EnemyTake = new Seagull();
                }
                else if (Level >= 5 && Level <= 8)
                {
                    EnemyTake = new Seal();
                }
                else if (Level >= 9)
                {
                    EnemyTake = new RogueSeal();
                }

                if(EnemyTake != null)
                {
                    BattleMain.Inst.EnemyCollection[EnemyIndex] = EnemyTake;
                    EnemyTake.EnemyAppear();
                }
            }
        }
    }
    
    public override int TakeLevelUpDemandRowAmount()
    {
        return Level * 10;
    }
    public override int TakeDeleteRowDemand()
    {
        // A row must score at least Level + 3 to clear, for example 4 at Level 1 and 6 at Level 3.
        return Level + 3;
    }
    public override AbstractTile TakeThrowGarbageTile()
    {
        // Picks uniformly among the fish and normal tiles, or returns null when there are none.
        List<AbstractTile> tiles = new List<AbstractTile>();
        for (int i = 0; i < MapData.Count; i++)
        {
            for (int j = 0; j < MapData[i].Count; j++)
            {
                AbstractTile tileinfo = MapData[i][j];
                if ((tileinfo is FishTile) || (tileinfo is NormalTile))
                {
                    tiles.Add(MapData[i][j]);
                }
            }
        }
        if (tiles.Count <= 0)
        {
            return null;
        }

        return tiles[UnityEngine.Random.Range(0, tiles.Count)];
    }
    /// <summary>
    /// The game ends once no fish or normal tile remains, which is the same test
    /// TakeThrowGarbageTile uses.
    /// </summary>
    public override bool CheckingGameEnd()
    {
        for (int i = 0; i < MapData.Count; i++)
        {
            for (int j = 0; j < MapData[i].Count; j++)
            {
                AbstractTile tileinfo = MapData[i][j];
                if ((tileinfo is FishTile) || (tileinfo is NormalTile))
                {
                    return false;
                }
            }
        }
        return true;
    }
}
