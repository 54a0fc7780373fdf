/*
 * Gives the eight tiles around the aimed tile a plus-two bonus, using the same side-then-corner
 * search as the plus-one version. ExcutePlankEffect runs the base effect first, then walks
 * EffectTiles. A NormalTile is replaced by a fish tile and an IceTile by an ice-fish tile, and
 * garbage and the aimed tile itself are skipped. Compared with the plus-one plank, this one uses
 * particles 4 and 3 instead of 2 and 1, and adds 2 points per tile instead of 1.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 同心 8格
/// </summary>
public class IceAroundEightPlusTwoPlank : IcePlank
{
    /// <summary>
    /// 搜尋受影響的方塊
    /// </summary>
    /// <returns></returns>
    public override List<AbstractTile> SearchEffectTiles()
    {
        List<AbstractTile> _EffectTiles = new List<AbstractTile>();
        // The four side tiles come first in the list, followed by the four corner tiles.
        _EffectTiles.AddRange(CommonFunction.CommonSearchFourSide(MapTiles, AimSelectTile));
        _EffectTiles.AddRange(CommonFunction.CommonSearchFourCornerSide(MapTiles, AimSelectTile));
        return _EffectTiles;
    }

    /// <summary>
    /// 執行木板效果
    /// </summary>
    public override void ExcutePlankEffect()
    {
        SoundManager.Inst.PlaySFX("Sound/SFX/sfx_put ice");

        base.ExcutePlankEffect();

        int OriginTileIndex = EffectTiles.IndexOf(AimSelectTile);
        ushort _ParticleNumber = 0;
        // A tile of any other type keeps the particle number left over from the previous
        // iteration.
        for (int i = 0; i < EffectTiles.Count; i++)
        {
            AbstractTile ResultTile = EffectTiles[i];
            if (ResultTile is GarbageTile || ResultTile == AimSelectTile) continue;
            int DifferenceIndexs = Mathf.Abs(OriginTileIndex - i);
            if (ResultTile is NormalTile)
            {
                // From here on, the loop works on the tile returned by CommonReplaceTile, not on
                // the original NormalTile.
                ResultTile = CommonFunction.CommonReplaceTile<AbstractTile, FishTile>(
                    MapTiles, ResultTile, ResultTile, ResultTile as FishTile);
                // The tile is hidden here and shown again at the end of the iteration, once its
                // score and UI have been updated.
                ResultTile.SetTileActive(false);
                _ParticleNumber = 4;
            }
            else if (ResultTile is IceTile)
            {
                ResultTile = CommonFunction.CommonReplaceTile<AbstractTile, IceFishTile>(
                    MapTiles, ResultTile, ResultTile, ResultTile as IceFishTile);
                _ParticleNumber = 3;
            }
            else if (ResultTile is FishTile) _ParticleNumber = 4;
            else if (ResultTile is IceFishTile) _ParticleNumber = 3;

            // A null result from the pool skips only the particle; the score, UI refresh and
            // reactivation still run.
            FXMotion _RtnParticle = ParticlePool.Inst
                .LoadParticle(_ParticleNumber);
            if (_RtnParticle != null)
                _RtnParticle.PlayNormal(ResultTile.transform.position);
            // Each neighbour gains 2, so a full ring of eight eligible tiles adds 16 in total.
            ResultTile.AddScore(2);
            ResultTile.ReviewUI();

            ResultTile.SetTileActive(true);
        }
    }

    /// <summary>
    /// 圖片名稱
    /// </summary>
    /// <returns></returns>
    public override string TakePlankIconString()
    {
        return "plank_21";
    }
}
