using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// char.@相同 Observe 到魚 @分數-1 位元=0 > 變NormalTile
/// </summary>
public class Seagull : AbstractEnemy
{
	public override void InitCountdownRound ()
	{
		this.CountdownRound = UnityEngine.Random.Range(4, 8);
	}
	
	public override void InitAppearRound()
	{
		this.AppearRound = 7;
	}
	
	public override int TakeCountdownRound ()
	{
		return this.CountdownRound;
	}
	
	public override void ExcuteAttack(List<List<AbstractTile>> Tiles)
	{
		int btm_Index = BattleMain.Inst.EnemyCollection.IndexOf(this);
		List<AbstractTile> Fishs = new List<AbstractTile>();
		
		for(int ii = 0; ii < Tiles[btm_Index].Count; ++ii)
		{
			if (Tiles[btm_Index][ii] is FishTile || Tiles[btm_Index][ii] is IceFishTile)
			{
				Fishs.Add(Tiles[btm_Index][ii]);
			}
		}
		
		if (Fishs.Count > 0)
		{
			SoundManager.Inst.PlaySFX("Sound/SFX/sfx_hunter1");
			AbstractTile wAbstractTile = Fishs[UnityEngine.Random.Range(0, Fishs.Count)];

            FXMotion rkonNowobj = ParticlePool.Inst.LoadParticle((ushort)21);
            if (rkonNowobj != null)
            {
                rkonNowobj.PlayNormal(wAbstractTile.transform.position);
            }
			
			CorutineInstance.Inst.TimeWaitEventStart(null, 0.7f, delegate() {
                wAbstractTile.MinusScore(1);

                #region  打鳥後 會損魚球減少血量
                if (wAbstractTile.TakeScore() <= 0 && wAbstractTile is FishTile)
                {
                    wAbstractTile = CommonFunction.CommonReplaceTile<AbstractTile, NormalTile>(Tiles, wAbstractTile, wAbstractTile, wAbstractTile as NormalTile);
                }
                else if (wAbstractTile.TakeScore() <= 0 && wAbstractTile is IceFishTile)
                {
                    wAbstractTile = CommonFunction.CommonReplaceTile<AbstractTile, IceTile>(Tiles, wAbstractTile, wAbstractTile, wAbstractTile as IceTile);
                }

                wAbstractTile.ReviewUI();
                #endregion
			});

            CorutineInstance.Inst.TimeWaitEventStart(null, 1.5f,
			                                         () => { 
				BattleMain.Inst.Stage.Scoring(true);
			});
			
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
