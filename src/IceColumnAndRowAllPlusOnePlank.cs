/*
 * Applies the column conversion to both the column and the row through the aimed tile, in two
 * separate staggered passes. SearchEffectTiles stores both lines in one list, with a null entry
 * between them. ExcutePlankEffect finds that null and splits the list back into the column part
 * and the row part. Each part then runs its own loop with its own origin index. Scores are added
 * right away; particles, UI refreshes and reactivation are delayed in proportion to each tile's
 * distance from the aimed tile within its own line.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 整排方塊 + 魚變方塊
/// </summary>
public class IceColumnAndRowAllPlusOnePlank : IcePlank
{
    /// <summary>
    /// 搜尋受影響的方塊
    /// </summary>
    /// <returns></returns>
    public override List<AbstractTile> SearchEffectTiles()
    {
        List<AbstractTile> _EffectTiles = new List<AbstractTile>();
        _EffectTiles.AddRange(CommonFunction.CommonSearchColumnOfTile(
            MapTiles, AimSelectTile));
        // This null is the separator that ExcutePlankEffect searches for. Removing it or adding
        // another null would break the column/row split.
        _EffectTiles.Add(null);
        _EffectTiles.AddRange(CommonFunction.CommonSearchRowOfTile(
            MapTiles, AimSelectTile));
        return _EffectTiles;
    }

    /// <summary>
    /// 執行木板效果
    /// </summary>
    public override void ExcutePlankEffect()
    {
        base.ExcutePlankEffect();
        SoundManager.Inst.PlaySFX("Sound/SFX/sfx_put ice plus");

        List<AbstractTile> _ColumnTiles = new List<AbstractTile>();
        List<AbstractTile> _RowTiles = new List<AbstractTile>();
        // FindIndex returns the position of the first null, which is the separator added by
        // SearchEffectTiles.
        int _ArrySplit = EffectTiles.FindIndex(delegate (AbstractTile x)
        {
            if (x == null) return true;
            else return false;
        });
        // The column takes everything before the separator. For a 7-tile column and a 5-tile row
        // the list holds 13 entries, and the split index is 7, so the column is indices 0 to 6.
        _ColumnTiles = EffectTiles.GetRange(0, _ArrySplit);
        // The row starts just after the separator, and its count is what remains. In the same
        // example, GetRange(8, 13 - 7 - 1) gives the 5 row tiles, and the null itself falls in
        // neither part.
        _RowTiles = EffectTiles.GetRange(_ArrySplit + 1, EffectTiles.Count - _ArrySplit - 1);

        // The origin is looked up in the column part alone, so column delays are measured along
        // the column.
        int OriginTileIndex = _ColumnTiles.IndexOf(AimSelectTile);
        ushort _ParticleNumber = 0;
        for (int i = 0; i < _ColumnTiles.Count; i++)
        {
            AbstractTile ResultTile = _ColumnTiles[i];
            // The aimed tile sits in both lines. It is skipped in both loops, so it is never
            // converted or scored.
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
            // The delay is the interval multiplied by the tile's distance from the origin within
            // the column. The particle number is passed as the callback argument so each callback
            // keeps its own value.
            CorutineInstance.Inst.TimeWaitEventStart(CommonConst.TILE_ANIMATION_INTERVAL_TIME * DifferenceIndexs,
                delegate (int x)
                {
                    // Each callback has its own loop-scoped ResultTile. The check also skips a
                    // tile destroyed before the delay runs out.
                    if (ResultTile != null)
                    {
                        IntervalPartical((ushort)x, ResultTile.transform.position);
                        ResultTile.ReviewUI();

                        ResultTile.SetTileActive(true);
                    }
                },
            _ParticleNumber);
            // Scoring is immediate; only the visual update waits for the delay.
            ResultTile.AddScore(1);
        }

        // The origin index is recomputed inside the row, so row delays restart from zero at the
        // aimed tile and the two lines animate at the same time.
        OriginTileIndex = _RowTiles.IndexOf(AimSelectTile);
        // _ParticleNumber carries over from the column loop, so an unmatched first row tile reuses
        // the last value set there.
        for (int i = 0; i < _RowTiles.Count; i++)
        {
            AbstractTile ResultTile = _RowTiles[i];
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
            // This is the same delayed refresh as the column loop, timed by the distance along the
            // row.
            CorutineInstance.Inst.TimeWaitEventStart(CommonConst.TILE_ANIMATION_INTERVAL_TIME * DifferenceIndexs,
                delegate (int x)
                {
                    if (ResultTile != null)
                    {
                        IntervalPartical((ushort)x, ResultTile.transform.position);
                        ResultTile.ReviewUI();

                        ResultTile.SetTileActive(true);
                    }
                },
            _ParticleNumber);
            ResultTile.AddScore(1);
        }
    }

    /// <summary>
    /// 圖片名稱
    /// </summary>
    /// <returns></returns>
    public override string TakePlankIconString()
    {
        // Icon name for this plank.
        return "plank_19";
    }
}
