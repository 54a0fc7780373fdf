/*
 * Gives a plus-one bonus to the three tiles directly below the aimed tile: the tile underneath and
 * its left and right neighbours. SearchEffectTiles first finds the tile below, then adds that
 * tile's left and right neighbours. ExcutePlankEffect runs the base effect, then converts each
 * tile by type. A NormalTile becomes a fish tile and an IceTile becomes an ice-fish tile. Each
 * tile then plays a particle, gets 1 point, refreshes its UI and ends active.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// *-*-*型
/// </summary>
public class IceDownSidePlusOnePlank : IcePlank
{
    /// <summary>
    /// 搜尋受影響的方塊
    /// </summary>
    /// <returns></returns>
    public override List<AbstractTile> SearchEffectTiles()
    {
        List<AbstractTile> _EffectTiles = new List<AbstractTile>();
        // The other tiles are found relative to this lower tile, not to the aimed tile.
        AbstractTile _FindTile = CommonFunction.FindDownTile(MapTiles, AimSelectTile);
        // With no tile below, for example on the bottom edge, the list stays empty and the effect
        // loop does nothing.
        if (_FindTile != null)
        {
            _EffectTiles.Add(_FindTile);
            // The neighbours are added after the tile below, giving the order: tile below, then
            // whatever FindLeftAndRight returns.
            _EffectTiles.AddRange(CommonFunction.FindLeftAndRight(MapTiles, _FindTile));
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

        // The aimed tile is not among the tiles below it, so this normally gives -1, and the skip
        // check on the aimed tile never matches.
        int OriginTileIndex = EffectTiles.IndexOf(AimSelectTile);
        ushort _ParticleNumber = 0;
        // _ParticleNumber carries over, so an unmatched tile reuses the previous iteration's
        // value, or 0 on the first.
        for (int i = 0; i < EffectTiles.Count; i++)
        {
            AbstractTile ResultTile = EffectTiles[i];
            if (ResultTile is GarbageTile || ResultTile == AimSelectTile) continue;
            int DifferenceIndexs = Mathf.Abs(OriginTileIndex - i);
            if (ResultTile is NormalTile)
            {
                // The tile returned by CommonReplaceTile takes the place of ResultTile for the
                // rest of this iteration.
                ResultTile = CommonFunction.CommonReplaceTile<AbstractTile, FishTile>(
                    MapTiles, ResultTile, ResultTile, ResultTile as FishTile);
                // The new fish tile is hidden until the end of the iteration, after its score and
                // UI are set.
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

            // When the pool returns null, the particle is skipped but the tile is still scored and
            // shown.
            FXMotion _RtnParticle = ParticlePool.Inst
                .LoadParticle(_ParticleNumber);
            if (_RtnParticle != null)
                _RtnParticle.PlayNormal(ResultTile.transform.position);
            // Each of the up to three tiles gains 1, however it was converted.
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
        // Icon name; the plus-two version of this shape uses plank_15.
        return "plank_10";
    }
}
