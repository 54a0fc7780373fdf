/*
 * Shows sprite tile_04 and hides the amount text; its real score is always zero.
 */
using UnityEngine;

public class GarbageTile : AbstractTile
{
  public override void ReviewUI()
  {
    base.ReviewUI();
    UpSprite.spriteName = "tile_04";
    AmountLabel.text = string.Empty;
  }

  public override int TakeRealScore()
  {
    return 0;
  }
}
