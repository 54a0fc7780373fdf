/*
 * Enemy that raids the fish in one lane of the board, counting down a random 7 to 9 rounds and
 * appearing at a fixed round. ExcuteAttack takes the tile list at this enemy's index in
 * EnemyCollection. After a delay it cuts each fish tile there by one point and reverts any tile
 * that reaches zero, then scores the stage.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
///  獵戶
/// </summary>
public class Seal : AbstractEnemy
{
    public Seal()
    {
    }
    /// <summary>
    /// 出現回合
    /// </summary>
    public override void InitCountdownRound()
    {
        // The int overload excludes the maximum, so the result is 7, 8 or 9.
        CountdownRound = UnityEngine.Random.Range(7, 10);
    }

    public override void InitAppearRound()
    {
        AppearRound = CommonConst.GAME_ENEMY_APPEARROUND;
    }

    public override int TakeCountdownRound()
    {
        return CountdownRound;
    }
    /// <summary>
    /// 獵戶攻擊
    /// </summary>
    /// <param name="Tiles"></param>
    public override void ExcuteAttack(List<List<AbstractTile>> Tiles)
    {
        int taget_enemy_index;
        // This enemy must be in EnemyCollection, and its index must exist in Tiles.
        taget_enemy_index = BattleMain.Inst.EnemyCollection.IndexOf(this);
        List<AbstractTile> hunting_list = new List<AbstractTile>();
        for (int i = 0; i < Tiles[taget_enemy_index].Count; i++)
        {
            if (Tiles[taget_enemy_index][i] is FishTile || Tiles[taget_enemy_index][i] is IceFishTile)
            {
                hunting_list.Add(Tiles[taget_enemy_index][i]);
            }
        }
        if (hunting_list.Count > 0)
        {
            SoundManager.Inst.PlaySFX("Sound/SFX/sfx_hunter2");
            FXMotion fx;
            fx = ParticlePool.Inst.LoadParticle(22);
            if (fx != null)
            {
                fx.PlayNormal(UI003_Battle.Inst.TakeMonsterPos(taget_enemy_index));
            }
            for (int i = 0; i < hunting_list.Count; i++)
            {
                AbstractTile tile = hunting_list[i];
                // Each tile is passed in as the argument, so each delayed call acts on its own
                // tile.
                CorutineInstance.Inst.TimeWaitEventStart(1f, (AbstractTile Tile) =>
                {
                    Tile.MinusScore(1);
                    // At zero or below, a FishTile becomes a NormalTile and an IceFishTile becomes
                    // an IceTile; for example, a score of 1 drops to 0 and the tile is replaced.
                    if (Tile.TakeScore() <= 0 && Tile is FishTile)
                    {
                        Tile = CommonFunction.CommonReplaceTile<AbstractTile, NormalTile>(Tiles, Tile, Tile, Tile as NormalTile);
                    }
                    else if (Tile.TakeScore() <= 0 && Tile is IceFishTile)
                    {
                        Tile = CommonFunction.CommonReplaceTile<AbstractTile, IceTile>(Tiles, Tile, Tile, Tile as IceTile);
                    }
                    Tile.ReviewUI();
                }, tile);
            }
            // Scoring waits 1.5 s, so it runs after the 1 s score cuts.
            CorutineInstance.Inst.TimeWaitEventStart(null, 1.5f, () =>
            {
                BattleMain.Inst.Stage.Scoring(true);
            });
            // The enemy leaves at once, before the delayed tile changes run.
            EnemyDisAppear();
        }
        else
        {
            BattleMain.Inst.Stage.Scoring(true);
            EnemyDisAppear();
        }
    }
    public override string TakeIconString()
    {
        return "icon_10";
    }
}
