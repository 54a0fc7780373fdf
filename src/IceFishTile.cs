/*
 * Restyles the base tile with sprite tile_03 and a fixed label colour.
 */
using UnityEngine;

public class IceFishTile : AbstractTile
{
  public override void ReviewUI()
  {
    base.ReviewUI();
    UpSprite.spriteName = "tile_03";
    AmountLabel.color = new Color32(177, 125, 165, 255);
  }
}
