/*
 * Grants a plus-one bonus to the eight tiles around the aimed tile: the four sides and the four
 * corners. SearchEffectTiles collects those neighbours, and ExcutePlankEffect walks EffectTiles
 * once, after the base plank effect has run. In that walk, a NormalTile becomes a fish tile and an
 * IceTile becomes an ice-fish tile, while existing fish stay as they are. Each visited tile then
 * plays a particle, is given 1 point, refreshes its UI and ends active.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 同心 8格 + 方塊代替魚
/// </summary>
public class IceAroundEightPlusOnePlank : IcePlank
{
    /// <summary>
    /// 搜尋受影響的方塊
    /// </summary>
    /// <returns></returns>
    public override List<AbstractTile> SearchEffectTiles()
    {
        List<AbstractTile> _EffectTiles = new List<AbstractTile>();
        // Side tiles are added first and corner tiles after them, so the list order is the four
        // sides followed by the four corners.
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

        // The base effect runs before the loop, so the sound plays first and the neighbour
        // conversion comes last.
        base.ExcutePlankEffect();

        int OriginTileIndex = EffectTiles.IndexOf(AimSelectTile);
        ushort _ParticleNumber = 0;
        // _ParticleNumber is declared outside the loop. A tile that matches none of the four type
        // checks reuses the previous tile's number, or 0 if it is the first tile.
        for (int i = 0; i < EffectTiles.Count; i++)
        {
            AbstractTile ResultTile = EffectTiles[i];
            if (ResultTile is GarbageTile || ResultTile == AimSelectTile) continue;
            int DifferenceIndexs = Mathf.Abs(OriginTileIndex - i);
            if (ResultTile is NormalTile)
            {
                // ResultTile is reassigned to the tile that CommonReplaceTile returns, so the
                // particle, score and UI steps below act on that returned tile.
                ResultTile = CommonFunction.CommonReplaceTile<AbstractTile, FishTile>(
                    MapTiles, ResultTile, ResultTile, ResultTile as FishTile);
                // The new fish tile stays inactive until SetTileActive(true) at the end of this
                // iteration, after its score and UI are updated.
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

            // If the pool returns no particle, only the effect is skipped; the score, UI refresh
            // and reactivation still run.
            FXMotion _RtnParticle = ParticlePool.Inst
                .LoadParticle(_ParticleNumber);
            if (_RtnParticle != null)
                _RtnParticle.PlayNormal(ResultTile.transform.position);
            // Every non-garbage neighbour gets the same 1 point, whether it was converted or was
            // already a fish.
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
        // Icon name for this plank. The PlusTwo variant with the same shape uses plank_21 instead.
        return "plank_05";
    }
}
