/*
 * Clears one garbage tile as a player item. HilightItemTarget tints every GarbageTile as a target.
 * ExcuteItem, given a chosen garbage tile, plays particle 17 with a sound and halts game time.
 * When DestroySelf ends that particle, the queued callback turns the tile into a NormalTile,
 * spends one broom, updates the counters, saves and reports completion.
 */
using System.Collections.Generic;
using UnityEngine;

public class Broom : AbstractItem
{
    public Broom(int amount) : base(amount)
    {
    }

    public override void HilightItemTarget(List<List<AbstractTile>> MapTiles)
    {
        for (int x = 0; x < MapTiles.Count; x++)
        {
            for (int y = 0; y < MapTiles[x].Count; y++)
            {
                if (MapTiles[x][y] is GarbageTile)
                {
                    MapTiles[x][y].SetBaseSpriteColor(AbstractTile.enumTileBaseColor.ItemUse);
                }
            }
        }
    }

    public override void ExcuteItem(List<List<AbstractTile>> MapTiles, AbstractTile Tile)
    {
        FXMotion fx;
        // Any other tile, or no particle available at the next step, leaves the item count and the
        // use state unchanged.
        if (Tile is GarbageTile)
        {
            fx = ParticlePool.Inst.LoadParticle(17);
            if (fx != null)
            {
                SoundManager.Inst.PlaySFX("Sound/SFX/sfx_item_broom");
                List<DestroySelf.DelDestorySelfEvent> del = new List<DestroySelf.DelDestorySelfEvent>();
                del.Add(() =>
                {
                    fx = ParticlePool.Inst.LoadParticle(18);
                    if (fx != null)
                    {
                        fx.PlayNormal(Tile.transform.position);
                    }

                    // Assigning the result back to the captured Tile makes ReviewUI and the later
                    // steps act on the replacement tile.
                    Tile = CommonFunction.CommonReplaceTile<AbstractTile, NormalTile>(MapTiles, Tile, Tile, Tile as NormalTile);
                    Tile.ReviewUI();
                    Amount--;
                    UseAmount += 1;
                    GameMain.saveData.Broom -= 1;
                    BattleMain.Inst.Stage.ClearGarbageAmount += 1;
                    GameMain.Inst.AchievementProcess(EnumState.enumAchievementFlag.ItemUseAmount, 1);
                    GameMain.Inst.Save();
                    EndExcuteItem(MapTiles);
                    BattleMain.Inst.Delegate_ItemUseComplete();
                });
                fx.PlayNormal(Vector3.zero, del);
                // These run as soon as the effect is scheduled; the callback runs later, once the
                // effect ends.
                BattleMain.Inst.ItemUseState = EnumState.enumItemUseState.Using;
                BattleMain.Inst.IsGameTimeContinue = false;
            }
        }
    }

}
