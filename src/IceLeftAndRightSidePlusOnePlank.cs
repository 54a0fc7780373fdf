/*
 * Gives a plus-one bonus to the columns of three tiles on both sides of the aimed tile.
 * SearchEffectTiles adds the right neighbour and the tiles above and below it, then the left
 * neighbour and the tiles above and below that. A missing side contributes nothing. After the base
 * effect, each non-garbage tile is converted by type, plays a particle, gains 1 point, refreshes
 * its UI and ends active. The aimed tile's own column is not affected.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 1-*-1型
/// </summary>
public class IceLeftAndRightSidePlusOnePlank : IcePlank
{
    /// <summary>
    /// 搜尋受影響的方塊
    /// </summary>
    /// <returns></returns>
    public override List<AbstractTile> SearchEffectTiles()
    {
        List<AbstractTile> _EffectTiles = new List<AbstractTile>();
        // Both side tiles are looked up before the list is built, and the right side is always
        // added first.
        AbstractTile _RightTile = CommonFunction.FindRightTile(MapTiles, AimSelectTile);
        AbstractTile _LeftTile = CommonFunction.FindLeftTile(MapTiles, AimSelectTile);
        // On the right edge this is null, so only the left column is added.
        if (_RightTile != null)
        {
            _EffectTiles.Add(_RightTile);
            // For each side, the side tile comes first, followed by whatever FindUpAndDown returns
            // for it.
            _EffectTiles.AddRange(CommonFunction.FindUpAndDown(MapTiles, _RightTile));
        }
        // On the left edge the left column is dropped, and only the right column remains.
        if (_LeftTile != null)
        {
            _EffectTiles.Add(_LeftTile);
            _EffectTiles.AddRange(CommonFunction.FindUpAndDown(MapTiles, _LeftTile));
        }

        return _EffectTiles;
    }

    /// <summary>
    /// 執行木板效果
    /// </summary>
    public override void ExcutePlankEffect()
    {
        SoundManager.Inst.PlaySFX("Sound/SFX/sfx_put ice");

        base.ExcutePlankEffect();

        // The aimed tile is not in this list, so IndexOf normally returns -1.
        int OriginTileIndex = EffectTiles.IndexOf(AimSelectTile);
        ushort _ParticleNumber = 0;
        // _ParticleNumber carries over between tiles, so an unmatched type reuses the last value.
        for (int i = 0; i < EffectTiles.Count; i++)
        {
            AbstractTile ResultTile = EffectTiles[i];
            if (ResultTile is GarbageTile || ResultTile == AimSelectTile) continue;
            int DifferenceIndexs = Mathf.Abs(OriginTileIndex - i);
            if (ResultTile is NormalTile)
            {
                // The remaining steps of this iteration act on the tile returned by
                // CommonReplaceTile.
                ResultTile = CommonFunction.CommonReplaceTile<AbstractTile, FishTile>(
                    MapTiles, ResultTile, ResultTile, ResultTile as FishTile);
                // The tile stays hidden until it has been scored and refreshed.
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

            // A null pooled particle skips only the visual effect.
            FXMotion _RtnParticle = ParticlePool.Inst
                .LoadParticle(_ParticleNumber);
            if (_RtnParticle != null)
                _RtnParticle.PlayNormal(ResultTile.transform.position);
            // Each tile gains 1, for up to 6 across both columns.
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
        return "plank_17";
    }
}
