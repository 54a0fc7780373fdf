/*
 * Gives the basic ice plank effect: the ice sound plus particle 0 on the aimed tile, shown with
 * icon plank_01.
 */
using UnityEngine;
using System.Collections.Generic;

public class IcePlank : MiddleIcePlank
{
    public override void ExcutePlankEffect()
    {
        SoundManager.Inst.PlaySFX("Sound/SFX/sfx_put ice");
        FXMotion IceMotion = ParticlePool.Inst.LoadParticle(0);

        // If the pool returns no particle, neither animation-end callback is registered here.
        if (IceMotion != null)
        {
            List<DestroySelf.DelDestorySelfEvent> DestroyEventList = new List<DestroySelf.DelDestorySelfEvent>();
            DestroyEventList.Add(AimSelectTile.AnimaionEnd);
            DestroyEventList.Add(AnimationEnd);
            IceMotion.PlayNormal(AimSelectTile.transform.position, DestroyEventList);
        }
    }

    public override string TakePlankIconString()
    {
        return "plank_01";
    }
}
