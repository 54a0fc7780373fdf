/// <summary>
/// 踩到魚變冰方塊同時*2
/// </summary>
public class IceDoublePlank : IcePlank
{
    /// <summary>
    /// 執行木板效果
    /// </summary>
    public override void ExcutePlankEffect()
    {
        // The sound plays before anything else; base.ExcutePlankEffect runs last here, after the
        // tile has changed.
        SoundManager.Inst.PlaySFX("Sound/SFX/sfx_put ice");

        // Particle 5 plays only when the aimed tile is a fish tile.
        if (AimSelectTile is FishTile)
        {
            FXMotion _RtnParticle = ParticlePool.Inst
                .LoadParticle(5);
            if (_RtnParticle != null)
                _RtnParticle.PlayNormal(AimSelectTile.transform.position);
        }
        // ChangeTile receives double the aimed tile's current Score, so a tile scoring 3 is passed
        // 6. This happens for any tile type.
        AimSelectTile.ChangeTile(AimSelectTile.GetTileData().Score * 2);
        base.ExcutePlankEffect();
    }

    /// <summary>
    /// 圖片名稱
    /// </summary>
    /// <returns></returns>
    public override string TakePlankIconString()
    {
        // Icon name for this plank.
        return "plank_02";
    }
}
