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
        // Two columns, right first and then left: each side cell with the cells above and below
        // it, up to six.
        List<AbstractTile> _EffectTiles = new List<AbstractTile>();
        AbstractTile _FindTile1 = CommonFunction.FindRightTile(MapTiles, AimSelectTile);
        AbstractTile _FindTile2 = CommonFunction.FindLeftTile(MapTiles, AimSelectTile);
        // A missing right cell drops that whole column, but the left column is still searched.
        if (_FindTile1 != null)
        {
            _EffectTiles.Add(_FindTile1);
            _EffectTiles.AddRange(CommonFunction.FindUpAndDown(MapTiles, _FindTile1));
        }
        if (_FindTile2 != null)
        {
            _EffectTiles.Add(_FindTile2);
            _EffectTiles.AddRange(CommonFunction.FindUpAndDown(MapTiles, _FindTile2));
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

        // Always -1, because the selected tile is never added.
        int _MyIndexInNudeList = EffectTiles.IndexOf(AimSelectTile);
        ushort _ParticleNumber = 0;
        for (int i = 0; i < EffectTiles.Count; i++)
        {
            AbstractTile ResultTile = EffectTiles[i];
            if (ResultTile is GarbageTile || ResultTile == AimSelectTile) continue;
            int _OutArg = Mathf.Abs(_MyIndexInNudeList - i);
            if (ResultTile is NormalTile)
            {
                ResultTile = CommonFunction.CommonReplaceTile<AbstractTile, FishTile>(
                    MapTiles, ResultTile, ResultTile, ResultTile as FishTile);
                ResultTile.SetTileActive(false);
                // Plain tiles become fish with particle 2; icy tiles become ice fish with particle
                // 1.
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

            FXMotion _RtnParticle = ParticlePool.Inst
                .LoadParticle(_ParticleNumber);
            if (_RtnParticle != null)
                _RtnParticle.PlayNormal(ResultTile.transform.position);
            // Each cell gains 1 point, at most 6.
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
        return "plank_17";
    }
}
