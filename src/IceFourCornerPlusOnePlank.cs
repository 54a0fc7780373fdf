/*
 * Gives a plus-one bonus to the four corner tiles of the aimed tile. SearchEffectTiles returns the
 * diagonal neighbours only. After the base effect, ExcutePlankEffect replaces a NormalTile with a
 * fish tile and an IceTile with an ice-fish tile. It leaves existing fish types as they are and
 * skips garbage. Each visited corner then plays particle 2 or 1, gains 1 point, refreshes its UI
 * and ends active.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 四角 方塊代替魚+1
/// </summary>
public class IceFourCornerPlusOnePlank : IcePlank
{
    /// <summary>
    /// 搜尋受影響的方塊
    /// </summary>
    /// <returns></returns>
    public override List<AbstractTile> SearchEffectTiles()
    {
        List<AbstractTile> _EffectTiles = new List<AbstractTile>();
        // Only the diagonal positions are returned; the side tiles belong to the four-side planks.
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
        // A tile that matches none of the four type checks reuses the previous iteration's
        // particle number.
        for (int i = 0; i < EffectTiles.Count; i++)
        {
            AbstractTile ResultTile = EffectTiles[i];
            if (ResultTile is GarbageTile || ResultTile == AimSelectTile) continue;
            int DifferenceIndexs = Mathf.Abs(OriginTileIndex - i);
            if (ResultTile is NormalTile)
            {
                // ResultTile now refers to the returned tile for the particle, score and UI steps.
                ResultTile = CommonFunction.CommonReplaceTile<AbstractTile, FishTile>(
                    MapTiles, ResultTile, ResultTile, ResultTile as FishTile);
                // The replacement is hidden here and shown again at the end of the iteration.
                ResultTile.SetTileActive(false);
                _ParticleNumber = 2;
            }
            else if (ResultTile is IceTile)
            {
                ResultTile = CommonFunction.CommonReplaceTile<AbstractTile, IceFishTile>(
                    MapTiles, ResultTile, ResultTile, ResultTile as IceFishTile);
                _ParticleNumber = 1;
            }
            else if (ResultTile is FishTile) _ParticleNumber = 2;
            else if (ResultTile is IceFishTile) _ParticleNumber = 1;

            // If no particle is available, only the effect is skipped.
            FXMotion _RtnParticle = ParticlePool.Inst
                .LoadParticle(_ParticleNumber);
            if (_RtnParticle != null)
                _RtnParticle.PlayNormal(ResultTile.transform.position);
            // Each corner gains 1, so four eligible corners add 4 in total.
            ResultTile.AddScore(1);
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
        // Icon name for this plank.
        return "plank_06";
    }
}
