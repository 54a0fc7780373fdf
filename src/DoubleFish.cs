/*
 * Doubles the score of one fish tile as a player item. HilightItemTarget tints every FishTile and
 * IceFishTile. ExcuteItem, for such a tile, plays particle 15 with a sound and halts game time.
 * When DestroySelf ends that particle, the queued callback plays particle 16 on the tile, doubles
 * its score, spends one item, saves and reports completion.
 */
using System.Collections.Generic;
using UnityEngine;

public class DoubleFish : AbstractItem
{
    public DoubleFish(int amount) : base(amount)
    {
    }

    public override void HilightItemTarget(List<List<AbstractTile>> MapTiles)
    {
        for (int x = 0; x < MapTiles.Count; x++)
        {
            for (int y = 0; y < MapTiles[x].Count; y++)
            {
                if (MapTiles[x][y] is FishTile || MapTiles[x][y] is IceFishTile)
                {
                    MapTiles[x][y].SetBaseSpriteColor(AbstractTile.enumTileBaseColor.ItemUse);
                }
            }
        }
    }

    public override void ExcuteItem(List<List<AbstractTile>> MapTiles, AbstractTile Tile)
    {
        FXMotion fx;
        // Other tiles, or a null particle, leave everything unchanged, so no item is spent.
        if (Tile is FishTile || Tile is IceFishTile)
        {
            fx = ParticlePool.Inst.LoadParticle(15);
            if (fx != null)
            {
                SoundManager.Inst.PlaySFX("Sound/SFX/sfx_item_double fish");
                List<DestroySelf.DelDestorySelfEvent> del = new List<DestroySelf.DelDestorySelfEvent>();
                del.Add(() =>
                {
                    fx = ParticlePool.Inst.LoadParticle(16);
                    if (fx != null)
                    {
                        fx.PlayNormal(Tile.transform.position);
                    }
                    // The new score comes from the tile's data; for example, a score of 3 becomes
                    // 6.
                    Tile.ChangeTile(Tile.GetTileData().Score * 2);
                    Tile.ReviewUI();
                    Amount--;
                    UseAmount += 1;
                    GameMain.saveData.DoubleFish -= 1;
                    GameMain.Inst.AchievementProcess(EnumState.enumAchievementFlag.ItemUseAmount, 1);
                    GameMain.Inst.Save();
                    EndExcuteItem(MapTiles);
                    BattleMain.Inst.Delegate_ItemUseComplete();
                });
                // This effect plays at the world origin; only the follow-up particle is placed on
                // the tile.
                fx.PlayNormal(Vector3.zero, del);
                BattleMain.Inst.ItemUseState = EnumState.enumItemUseState.Using;
                BattleMain.Inst.IsGameTimeContinue = false;
            }
        }
    }
}
