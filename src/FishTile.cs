/*
 * Restyles the tile with sprite tile_01 and a fixed label colour; its real score is always zero.
 */
using UnityEngine;

public class FishTile : AbstractTile
{
  public override void ReviewUI()
  {
    base.ReviewUI();
    UpSprite.spriteName = "tile_01";
    AmountLabel.color = new Color32(109, 164, 198, 255);
  }

  public override int TakeRealScore()
  {
    return 0;
  }
}
