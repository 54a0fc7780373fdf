/*
 * Triples the aimed tile's score through ChangeTile, showing particle 7 first when the tile is a
 * FishTile, and then runs the IcePlank effect.
 */
using UnityEngine;
using DG.Tweening;

public class IceTriplePlank : IcePlank
{
    public override void ExcutePlankEffect()
	{
		//Score setting first
		SoundManager.Inst.PlaySFX("Sound/SFX/sfx_put ice");
		if (AimSelectTile is FishTile)
        {
            FXMotion TripleIceMotion = ParticlePool.Inst.LoadParticle(7);
            if (TripleIceMotion != null)
                TripleIceMotion.PlayNormal(AimSelectTile.transform.position);
        }
		
        // For example, a score of 4 becomes 12.
        AimSelectTile.ChangeTile(AimSelectTile.GetTileData().Score * 3);

		//Post process effecct.
		base.ExcutePlankEffect();
    }

    public override string TakePlankIconString()
    {
        return "plank_18";
    }
}
