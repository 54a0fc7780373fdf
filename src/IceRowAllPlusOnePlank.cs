/*
 * An ice plank that affects every tile in the aimed tile's row. After the IcePlank effect and its
 * own sound, each row tile other than garbage or the aimed tile is converted (NormalTile to
 * FishTile, IceTile to IceFishTile) and gains 1 score at once. Its particle, UI refresh and
 * reactivation are delayed, so they ripple outward from the aimed tile.
 */
using System.Collections.Generic;
using UnityEngine;

public class IceRowAllPlusOnePlank : IcePlank
{
    public override List<AbstractTile> SearchEffectTiles()
    {
        return CommonFunction.CommonSearchRowOfTile(MapTiles, AimSelectTile);
    }

	public override void ExcutePlankEffect()
    {
        base.ExcutePlankEffect();
		
        SoundManager.Inst.PlaySFX("Sound/SFX/sfx_put ice plus");
		
		int OriginTileIndex = EffectTiles.IndexOf(AimSelectTile);
		
	    //FX1 Process
        ushort FxID = 0;
		for (int i = 0; i < EffectTiles.Count; i++)
        {
            AbstractTile ResultTile = EffectTiles[i];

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

			
			// The delay grows with list distance from the aimed tile: with the aimed tile at index
			// 2 and TILE_ANIMATION_INTERVAL_TIME t, the tile at index 5 waits 3t. FxID reaches the
			// callback as its argument x.
			CorutineInstance.Inst.TimeWaitEventStart(CommonConst.TILE_ANIMATION_INTERVAL_TIME * DifferenceIndexs, delegate(int x)
			{
				// The delayed step is skipped if the tile reference is null by the time it runs.
				if (ResultTile != null)
                {
                    IntervalPartical(((ushort)x), ResultTile.transform.position);
                    ResultTile.ReviewUI();

                    ResultTile.SetTileActive(true);
                }
			} , FxID);

            ResultTile.AddScore(1);
        }
    }

    public override string TakePlankIconString()
    {
        return "plank_04";
    }
}
