/*
 * Enemy whose attack picks one random fish or ice fish tile from the tile list at its own index in
 * the enemy collection and lowers its score by one after 0.7 seconds. At zero or below a fish
 * becomes a normal tile and an ice fish an ice tile. Scoring follows at 1.5 seconds, or at once
 * when no fish exist, and the enemy disappears in both cases.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// char.@相同 Observe 到魚 @分數-1 位元=0 > 變NormalTile
/// </summary>
public class Seagull : AbstractEnemy
{
	public override void InitCountdownRound ()
	{
		// Integer Random.Range excludes the maximum, so the countdown is 4 to 7 rounds.
		this.CountdownRound = UnityEngine.Random.Range(4, 8);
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
			SoundManager.Inst.PlaySFX("Sound/SFX/sfx_hunter1");
			// The upper bound is excluded, so any found fish can be chosen and the index stays in
			// range.
			AbstractTile TargetTile = Fishs[UnityEngine.Random.Range(0, Fishs.Count)];

            FXMotion fx = ParticlePool.Inst.LoadParticle(21);
            if (fx != null)
            {
                // The effect plays at the chosen tile's position.
                fx.PlayNormal(TargetTile.transform.position);
            }
			
			// The delegate captures TargetTile, so assigning the replacement to it makes ReviewUI
			// act on the new tile.
			CorutineInstance.Inst.TimeWaitEventStart(null, 0.7f, delegate() {
                TargetTile.MinusScore(1);

                #region  打鳥後 會損魚球減少血量
                if (TargetTile.TakeScore() <= 0 && TargetTile is FishTile)
                {
                    TargetTile = CommonFunction.CommonReplaceTile<AbstractTile, NormalTile>(Tiles, TargetTile, TargetTile, TargetTile as NormalTile);
                }
                else if (TargetTile.TakeScore() <= 0 && TargetTile is IceFishTile)
                {
                    TargetTile = CommonFunction.CommonReplaceTile<AbstractTile, IceTile>(Tiles, TargetTile, TargetTile, TargetTile as IceTile);
                }

                TargetTile.ReviewUI();
                #endregion
			});

            // Scoring waits 1.5 seconds, after the tile change at 0.7 seconds.
            CorutineInstance.Inst.TimeWaitEventStart(null, 1.5f,
			                                         () => { 
				BattleMain.Inst.Stage.Scoring(true);
			});
			
			// The enemy leaves immediately; the delayed attack and scoring still run through
			// CorutineInstance.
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
        return "icon_09";
    }
}
