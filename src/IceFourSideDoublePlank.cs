/*
 * Doubles the four side tiles around the aimed tile when they already hold fish. The logic matches
 * the four-corner double plank but uses the up, down, left and right neighbours instead. After the
 * base effect, a NormalTile or IceTile only plays particle 6. Every other non-garbage tile plays
 * particle 6 if it is a fish tile or 5 if it is an ice-fish tile. Its own current score is then
 * added to it, and it refreshes its UI and is set active.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 魚塊4邊x2 + 魚變冰塊2倍
/// </summary>
public class IceFourSideDoublePlank : IcePlank
{
    /// <summary>
    /// 搜尋受影響的方塊
    /// </summary>
    /// <returns></returns>
    public override List<AbstractTile> SearchEffectTiles()
    {
        List<AbstractTile> _EffectTiles = new List<AbstractTile>();
        // Only the four orthogonal neighbours are searched.
        _EffectTiles.AddRange(CommonFunction.CommonSearchFourSide(MapTiles, AimSelectTile));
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
        // The particle number persists across iterations, so an unlisted tile type in the last
        // branch uses the previous value.
        for (int i = 0; i < EffectTiles.Count; i++)
        {
            AbstractTile ResultTile = EffectTiles[i];
            if (ResultTile is GarbageTile || ResultTile == AimSelectTile) continue;
            int DifferenceIndexs = Mathf.Abs(OriginTileIndex - i);
            // Plain and ice tiles are left unchanged apart from the particle.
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
                // The fish particle is 6 and the ice-fish particle is 5.
                if (ResultTile is FishTile) _ParticleNumber = 6;
                else if (ResultTile is IceFishTile) _ParticleNumber = 5;
                FXMotion _RtnParticle = ParticlePool.Inst
                .LoadParticle(_ParticleNumber);
                if (_RtnParticle != null)
                    _RtnParticle.PlayNormal(ResultTile.transform.position);

                // The amount passed is the tile's current Score, so a tile at 4 is passed 4.
                ResultTile.AddScore(ResultTile.GetTileData().Score);

                ResultTile.ReviewUI();

                // Only the scored branch explicitly sets the tile active again.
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
        // Icon name for this plank.
        return "plank_20";
    }
}
