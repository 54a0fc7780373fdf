/*
 * Converts every tile in the aimed tile's column and staggers each tile's visual refresh by its
 * distance from the aimed tile. The conversion itself and the 1-point score are applied at once.
 * The particle, UI refresh and reactivation run later, in a callback scheduled through
 * CorutineInstance, so the effect ripples outward along the column. Here base.ExcutePlankEffect
 * runs before the sound, the reverse of the neighbour-based planks.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 整排 方塊替代魚
/// </summary>
public class IceColumnAllPlusOnePlank : IcePlank
{
    /// <summary>
    /// 搜尋受影響的方塊
    /// </summary>
    /// <returns></returns>
    public override List<AbstractTile> SearchEffectTiles()
    {
        // The list comes in CommonSearchColumnOfTile's order. The stagger delays below depend on
        // that order, measured from the aimed tile's index.
        return CommonFunction.CommonSearchColumnOfTile(MapTiles, AimSelectTile);
    }

    /// <summary>
    /// 執行木板效果
    /// </summary>
    public override void ExcutePlankEffect()
    {
        base.ExcutePlankEffect();
        SoundManager.Inst.PlaySFX("Sound/SFX/sfx_put ice plus");

        // If the aimed tile is not in the column list, IndexOf gives -1, and every distance is
        // then counted from one slot before index 0.
        int OriginTileIndex = EffectTiles.IndexOf(AimSelectTile);
        ushort _ParticleNumber = 0;
        for (int i = 0; i < EffectTiles.Count; i++)
        {
            AbstractTile ResultTile = EffectTiles[i];
            // The aimed tile is found in the column and skipped, so only the other tiles in the
            // column are changed.
            if (ResultTile is GarbageTile || ResultTile == AimSelectTile) continue;
            int DifferenceIndexs = Mathf.Abs(OriginTileIndex - i);
            if (ResultTile is NormalTile)
            {
                ResultTile = CommonFunction.CommonReplaceTile<AbstractTile, FishTile>(
                    MapTiles, ResultTile, ResultTile, ResultTile as FishTile);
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
            // Delay is TILE_ANIMATION_INTERVAL_TIME multiplied by the distance in list slots. With
            // the aimed tile at index 3, the tile at index 5 waits 2 intervals and the tile at
            // index 0 waits 3.
            CorutineInstance.Inst.TimeWaitEventStart(CommonConst.TILE_ANIMATION_INTERVAL_TIME * DifferenceIndexs ,
                delegate (int x)
                {
                    // ResultTile is declared inside the loop, so each callback captures its own
                    // tile. Through Unity's overloaded equality, this check also skips a tile
                    // destroyed before the delay ends.
                    if (ResultTile != null)
                    {
                        // x is the _ParticleNumber passed in when the callback was scheduled, so
                        // later changes to that variable in the loop do not affect this tile.
                        IntervalPartical((ushort)x, ResultTile.transform.position);
                        ResultTile.ReviewUI();

                        ResultTile.SetTileActive(true);
                    }
                },
            _ParticleNumber);
            // The score is added right away, before the delayed UI refresh shows it.
            ResultTile.AddScore(1);
        }
    }

    /// <summary>
    /// 圖片名稱
    /// </summary>
    /// <returns></returns>
    public override string TakePlankIconString()
    {
        // Icon name for this plank; the column-and-row version uses plank_19.
        return "plank_03";
    }
}
