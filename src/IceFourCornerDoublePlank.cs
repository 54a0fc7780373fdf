/*
 * Doubles the four corner tiles around the aimed tile, but only when those tiles are already fish
 * or ice-fish. SearchEffectTiles returns the four diagonal neighbours. After the base effect,
 * ExcutePlankEffect handles each non-garbage corner in one of two ways. A NormalTile or IceTile
 * only plays particle 6: it is not converted, scored or refreshed. Every other tile type plays its
 * particle and has its own current score added to it, then refreshes its UI and is set active.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 魚塊4角x2 + 魚變冰塊2倍
/// </summary>
public class IceFourCornerDoublePlank : IcePlank
{
    /// <summary>
    /// 搜尋受影響的方塊
    /// </summary>
    /// <returns></returns>
    public override List<AbstractTile> SearchEffectTiles()
    {
        List<AbstractTile> _EffectTiles = new List<AbstractTile>();
        // Only the diagonal neighbours are searched; the side tiles are not affected.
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
        // _ParticleNumber is shared across iterations. In the final branch, a tile that is neither
        // a FishTile nor an IceFishTile reuses the previous value.
        for (int i = 0; i < EffectTiles.Count; i++)
        {
            AbstractTile ResultTile = EffectTiles[i];
            if (ResultTile is GarbageTile || ResultTile == AimSelectTile) continue;
            int DifferenceIndexs = Mathf.Abs(OriginTileIndex - i);
            // Plain and ice tiles get only the visual cue here. Their score and state are left
            // unchanged.
            if (ResultTile is NormalTile)
            {
                _ParticleNumber = 6;
                FXMotion _RtnParticle = ParticlePool.Inst
                    .LoadParticle(_ParticleNumber);
                if (_RtnParticle != null)
                    _RtnParticle.PlayNormal(ResultTile.transform.position);
            }
            else if (ResultTile is IceTile)
            {
                _ParticleNumber = 6;
                FXMotion _RtnParticle = ParticlePool.Inst
                    .LoadParticle(_ParticleNumber);
                if (_RtnParticle != null)
                    _RtnParticle.PlayNormal(ResultTile.transform.position);
            }
            else
            {
                // FishTile uses particle 6 and IceFishTile uses particle 5, matching the values
                // used by IceDoublePlank for a fish tile.
                if (ResultTile is FishTile) _ParticleNumber = 6;
                else if (ResultTile is IceFishTile) _ParticleNumber = 5;
                FXMotion _RtnParticle = ParticlePool.Inst
                .LoadParticle(_ParticleNumber);
                if (_RtnParticle != null)
                    _RtnParticle.PlayNormal(ResultTile.transform.position);

                // The amount added is the tile's current Score from GetTileData, so a tile scoring
                // 3 is passed 3 and a tile scoring 5 is passed 5.
                ResultTile.AddScore(ResultTile.GetTileData().Score);

                ResultTile.ReviewUI();

                // Only tiles that were scored are explicitly reactivated.
                ResultTile.SetTileActive(true);
            }
        }
    }

    /// <summary>
    /// 圖片名稱
    /// </summary>
    /// <returns></returns>
    public override string TakePlankIconString()
    {
        // Icon name; the four-side double plank uses plank_20.
        return "plank_22";
    }
}
