/*
 * Base MonoBehaviour for planks applied to a chosen tile of the map grid: ToExcuteOrder stores the
 * grid and tile, and if the tile passes the check it runs the search, effect, tile replacement and
 * completion steps, which subclasses override.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbstractPlank : MonoBehaviour, IPlank
{
    public DelAnimaionEnd Delegate_AnimaionEnd;

    protected List<List<AbstractTile>> MapTiles;
    protected AbstractTile AimSelectTile;
    protected List<AbstractTile> EffectTiles;

    public AbstractPlank()
    {

    }
    //決定遊戲時間是否暫停
    public virtual void ToExcuteOrder(List<List<AbstractTile>> Tiles, AbstractTile Tile)
    {
        MapTiles = Tiles;
        AimSelectTile = Tile;

        if (AimTileChecked(AimSelectTile))
        {
            // Game time is stopped before the effect; this class does not resume it, PlankEnd only
            // notifies BattleMain.
            BattleMain.Inst.IsGameTimeContinue = false;
            // Effect tiles are searched before the chosen tile is deactivated.
            EffectTiles = SearchEffectTiles();
            ExcutePlankEffect();
            AimSelectTileReplace();
            PlankEnd();
        }        
    }

    /// <summary>
    /// 判斷選中方塊是否為允許被道具效果引用方塊
    /// </summary>
    public virtual bool AimTileChecked(AbstractTile AimTIle)
    {
        return true;
    }

    public virtual void AimSelectTileReplace()
    {
        AimSelectTile.SetTileActive(false);
    }

    public virtual List<AbstractTile> SearchEffectTiles()
    {
        return new List<AbstractTile>();
    }

    public virtual void ExcutePlankEffect()
    {

    }

    public virtual void AnimationEnd()
    {

    }

    public virtual void PlankEnd()
    {
        BattleMain.Inst.Delegate_PlankComplete();
    }

    protected void IntervalPartical(ushort parID, Vector3 pos)
    {
        FXMotion tempEffect = ParticlePool.Inst.LoadParticle(parID);
        // No effect plays when the pool returns nothing for the ID.
        if (tempEffect != null)
        {
            tempEffect.PlayNormal(pos);
        }
    }

    public virtual string TakePlankIconString() //用以判断點選選定板的ICON符合指定板以取消選定板
    {
        return string.Empty;
    }

    public delegate void DelAnimaionEnd();
}
