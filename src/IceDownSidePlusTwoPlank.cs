/*
 * Gives a plus-two bonus to the row of three tiles just below the aimed tile, using the same
 * search as the plus-one down-side plank. SearchEffectTiles returns the tile underneath and its
 * left and right neighbours, or an empty list when there is no tile below. After the base effect,
 * each tile is converted by type and plays a particle: 4 for the fish path and 3 for the ice-fish
 * path. It then gains 2 points, refreshes its UI and ends active.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// *-*-*型
/// </summary>
public class IceDownSidePlusTwoPlank : IcePlank
{
    /// <summary>
    /// 搜尋受影響的方塊
    /// </summary>
    /// <returns></returns>
    public override List<AbstractTile> SearchEffectTiles()
    {
        List<AbstractTile> _EffectTiles = new List<AbstractTile>();
        // All three tiles are located from this lower tile, so a missing lower tile means no tiles
        // are affected.
        AbstractTile _FindTile = CommonFunction.FindDownTile(MapTiles, AimSelectTile);
        if (_FindTile != null)
        {
            _EffectTiles.Add(_FindTile);
            // The lower tile comes first in the list, followed by the tiles found on its left and
            // right.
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

        // The aimed tile is not part of this list, so IndexOf normally returns -1.
        int OriginTileIndex = EffectTiles.IndexOf(AimSelectTile);
        ushort _ParticleNumber = 0;
        // If a tile matches none of the four types, it reuses the particle number from the
        // previous iteration.
        for (int i = 0; i < EffectTiles.Count; i++)
        {
            AbstractTile ResultTile = EffectTiles[i];
            if (ResultTile is GarbageTile || ResultTile == AimSelectTile) continue;
            int DifferenceIndexs = Mathf.Abs(OriginTileIndex - i);
            if (ResultTile is NormalTile)
            {
                // The rest of this iteration works on the returned fish tile.
                ResultTile = CommonFunction.CommonReplaceTile<AbstractTile, FishTile>(
                    MapTiles, ResultTile, ResultTile, ResultTile as FishTile);
                // The tile stays hidden until SetTileActive(true) at the end of the iteration.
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

            // A missing pooled particle skips only the visual effect.
            FXMotion _RtnParticle = ParticlePool.Inst
                .LoadParticle(_ParticleNumber);
            if (_RtnParticle != null)
                _RtnParticle.PlayNormal(ResultTile.transform.position);
            // Each tile gains 2, so three eligible tiles add 6 in total.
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
        return "plank_15";
    }
}
