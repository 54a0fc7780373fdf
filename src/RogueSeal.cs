/*
 * Enemy whose attack takes one score from every fish and ice fish tile in the tile list at its own
 * index in the enemy collection, one second later. A fish tile that reaches zero or below becomes
 * a normal tile and an ice fish an ice tile. Scoring runs after 1.5 seconds, or at once when no
 * fish are found, and the enemy disappears in both cases.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// @相同 Observe 到魚 @分數-1 位元=0 > 變NormalTile
/// </summary>
public class RogueSeal : AbstractEnemy
{
	public override void InitCountdownRound ()
	{
		// Integer Random.Range excludes the maximum, so the countdown is 4, 5 or 6 rounds.
		this.CountdownRound = UnityEngine.Random.Range(4, 7);
	}
	
	public override void InitAppearRound()
	{
		this.AppearRound = CommonConst.GAME_ENEMY_APPEARROUND;
	}
	
	public override int TakeCountdownRound ()
	{
		return this.CountdownRound;
	}
	
	public override void ExcuteAttack(List<List<AbstractTile>> Tiles)
	{
		// The enemy's position in EnemyCollection selects which tile list it attacks, so both
		// lists must line up.
		int EnemyIndex = BattleMain.Inst.EnemyCollection.IndexOf(this);
		List<AbstractTile> Fishs = new List<AbstractTile>();
		
		for(int ii = 0; ii < Tiles[EnemyIndex].Count; ++ii)
		{
			if (Tiles[EnemyIndex][ii] is FishTile || Tiles[EnemyIndex][ii] is IceFishTile)
			{
				Fishs.Add(Tiles[EnemyIndex][ii]);
			}
		}
		
		if (Fishs.Count > 0)
		{
			SoundManager.Inst.PlaySFX("Sound/SFX/sfx_hunter3");

            FXMotion fx = ParticlePool.Inst.LoadParticle(22);
            if (fx != null)
            {
                fx.PlayNormal(UI003_Battle.Inst.TakeMonsterPos(EnemyIndex));
            }

			for(int ii = 0; ii < Fishs.Count; ++ii)
			{
				AbstractTile tile = Fishs[ii];
				
				// Each tile is passed as the event argument, so every delayed callback works on
				// its own tile.
				CorutineInstance.Inst.TimeWaitEventStart(1.0f ,
				                                         delegate(AbstractTile Tile) 
				                                         {
					Tile.MinusScore(1);
					
					if (Tile.TakeScore() <= 0 && Tile is FishTile)
					{
						// The replacement is assigned back to Tile so ReviewUI below refreshes the
						// new tile.
						Tile = CommonFunction.CommonReplaceTile<AbstractTile, NormalTile>(Tiles, Tile, Tile, Tile as NormalTile);
					}
                    else if ( Tile.TakeScore()<=0 && Tile is IceFishTile)
					{
						Tile = CommonFunction.CommonReplaceTile<AbstractTile, IceTile>(Tiles, Tile, Tile, Tile as IceTile);
					}
					
					Tile.ReviewUI();
				}, tile);
			}

            // Scoring waits 1.5 seconds, after the tile changes at 1 second have run.
            CorutineInstance.Inst.TimeWaitEventStart(null, 1.5f, () => {
				BattleMain.Inst.Stage.Scoring(true);
			});
			
			// EnemyDisAppear runs at once, before the delayed events fire.
			this.EnemyDisAppear();
		}
		else
		{
			BattleMain.Inst.Stage.Scoring(true);
			
			this.EnemyDisAppear();
		}
	}

    public override string TakeIconString()
    {
        return "icon_10";
    }
}
