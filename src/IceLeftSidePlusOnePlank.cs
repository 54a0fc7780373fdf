/*
 * Gives a plus-one bonus to the column of three tiles on the left of the aimed tile.
 * SearchEffectTiles finds the left neighbour and adds the tiles above and below it. If there is no
 * left neighbour, the list is empty. After the base effect, each non-garbage tile is handled by
 * type. A NormalTile becomes a fish tile, an IceTile becomes an ice-fish tile, and existing fish
 * keep their type. Each tile then plays particle 2 or 1, gains 1 point, refreshes its UI and ends
 * active.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 左側式
/// </summary>
public class IceLeftSidePlusOnePlank : IcePlank
{
    /// <summary>
    /// 搜尋受影響的方塊
    /// </summary>
    /// <returns></returns>
    public override List<AbstractTile> SearchEffectTiles()
    {
        List<AbstractTile> _EffectTiles = new List<AbstractTile>();
        // All affected tiles are found relative to this left neighbour, not the aimed tile.
        AbstractTile _FindTile = CommonFunction.FindLeftTile(MapTiles, AimSelectTile);

        // On the left edge there is no neighbour, the list stays empty and the effect loop does
        // nothing.
        if (_FindTile != null)
        {
            _EffectTiles.Add(_FindTile);
            // The left tile comes first in the list, followed by the tiles FindUpAndDown returns
            // for it.
            _EffectTiles.AddRange(CommonFunction.FindUpAndDown(MapTiles, _FindTile));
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

        // The aimed tile is outside this column, so IndexOf normally returns -1.
        int OriginTileIndex = EffectTiles.IndexOf(AimSelectTile);
        ushort _ParticleNumber = 0;
        // A tile that matches none of the type checks keeps the previous iteration's particle
        // number.
        for (int i = 0; i < EffectTiles.Count; i++)
        {
            AbstractTile ResultTile = EffectTiles[i];
            if (ResultTile is GarbageTile || ResultTile == AimSelectTile) continue;
            int DifferenceIndexs = Mathf.Abs(OriginTileIndex - i);
            if (ResultTile is NormalTile)
            {
                // ResultTile switches to the returned fish tile for the rest of the iteration.
                ResultTile = CommonFunction.CommonReplaceTile<AbstractTile, FishTile>(
                    MapTiles, ResultTile, ResultTile, ResultTile as FishTile);
                // The fish tile is hidden until SetTileActive(true) at the end of the iteration.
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

            // When the pool returns null, the particle is skipped, but the tile is still scored
            // and shown.
            FXMotion _RtnParticle = ParticlePool.Inst
                .LoadParticle(_ParticleNumber);
            if (_RtnParticle != null)
                _RtnParticle.PlayNormal(ResultTile.transform.position);
            // Each tile in the left column gains 1, for at most 3 in total.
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
        return "plank_08";
    }
}
