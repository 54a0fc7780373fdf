/*
 * Restyles the base tile with sprite tile_02, keeping the base scoring.
 */
using UnityEngine;

public class IceTile : AbstractTile
{
  public override void ReviewUI()
  {
    base.ReviewUI();
    UpSprite.spriteName = "tile_02";
  }
}
