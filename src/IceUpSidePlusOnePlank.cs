/*
 * An ice plank whose effect reaches the tile above the aimed tile and the tiles left and right of
 * that neighbour. SearchEffectTiles builds that list. ExcutePlankEffect first runs the IcePlank
 * effect on the aimed tile, then walks EffectTiles: NormalTile entries become FishTile and IceTile
 * entries become IceFishTile. Each one plays particle 2 or 1 and gains 1 score.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class IceUpSidePlusOnePlank : IcePlank
{
    public override List<AbstractTile> SearchEffectTiles()
    {
        List<AbstractTile> SearchReult = new List<AbstractTile>();

        // When the aimed tile has no tile above it the list stays empty, so the effect loop does
        // nothing.
        AbstractTile UpTile = CommonFunction.FindUpTile(MapTiles, AimSelectTile);

        if (UpTile != null)
        {
            SearchReult.Add(UpTile);
            SearchReult.AddRange(CommonFunction.FindLeftAndRight(MapTiles, UpTile));
        }

        return SearchReult;
    }
	public override void ExcutePlankEffect()
    {
        SoundManager.Inst.PlaySFX("Sound/SFX/sfx_put ice");
		base.ExcutePlankEffect();
		
		
		int OriginTileIndex = EffectTiles.IndexOf(AimSelectTile);
		
	    //FX1 Process
        ushort FxID = 0;
		for (int i = 0; i < EffectTiles.Count; i++)
        {
            AbstractTile ResultTile = EffectTiles[i];

            // Garbage tiles and the aimed tile get neither conversion nor score.
            if ((ResultTile is GarbageTile) || (ResultTile == AimSelectTile))
            continue;

            int DifferenceIndexs = Mathf.Abs(OriginTileIndex - i);

            if (ResultTile is NormalTile)
            {
                ResultTile = CommonFunction.CommonReplaceTile<AbstractTile, FishTile>(MapTiles, ResultTile, ResultTile, ResultTile as FishTile);
                ResultTile.SetTileActive(false);

                FxID = 2;
            }
            else if (ResultTile is IceTile)
            {
                ResultTile = CommonFunction.CommonReplaceTile<AbstractTile, IceFishTile>(MapTiles, ResultTile, ResultTile, ResultTile as IceFishTile);

                FxID = 1;
            }
            else if (ResultTile is FishTile)
            {
                FxID = 2;
            }
            else if (ResultTile is IceFishTile)
            {
                FxID = 1;
            }

            // A tile of any other type reuses the FxID from the previous iteration, or 0 if there
            // was none.
            FXMotion CurrentFXMotion = ParticlePool.Inst.LoadParticle(FxID);
            if (CurrentFXMotion != null)
                CurrentFXMotion.PlayNormal(ResultTile.transform.position);

            ResultTile.AddScore(1);
            ResultTile.ReviewUI();

            ResultTile.SetTileActive(true);
        }
    }

    public override string TakePlankIconString()
    {
        return "plank_11";
    }
}
