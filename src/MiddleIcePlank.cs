/*
 * A plank that freezes only the aimed tile. It rejects garbage and already iced tiles as targets,
 * and on replacement swaps a NormalTile for an IceTile or a FishTile for an IceFishTile.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiddleIcePlank : AbstractPlank
{
    public override bool AimTileChecked(AbstractTile AimTIle)
    {
        if ((AimTIle is GarbageTile) || (AimTIle is IceTile) || (AimTIle is IceFishTile))
            return false;
        else
            return true;
    }

    public override void AimSelectTileReplace()
    {
        base.AimSelectTileReplace();
			
        // AimSelectTile is reassigned so that later steps act on the replacement tile.
        if (AimSelectTile is NormalTile)
            AimSelectTile = CommonFunction.CommonReplaceTile<AbstractTile, IceTile>(MapTiles, AimSelectTile, AimSelectTile, AimSelectTile as IceTile);

        if (AimSelectTile is FishTile)
            AimSelectTile = CommonFunction.CommonReplaceTile<AbstractTile, IceFishTile>(MapTiles, AimSelectTile, AimSelectTile, AimSelectTile as IceFishTile);
    }

    public override List<AbstractTile> SearchEffectTiles()
    {
        List<AbstractTile> SearchReult = new List<AbstractTile>();

        // The effect list holds just the aimed tile.
        SearchReult.Add(AimSelectTile);

        return SearchReult;
    }
}
