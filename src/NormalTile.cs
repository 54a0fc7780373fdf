/*
 * Restyles the base tile with an empty sprite name, so no top sprite is shown.
 */
using UnityEngine;

public class NormalTile : AbstractTile 
{
  public override void ReviewUI()
  {
    base.ReviewUI();
    UpSprite.spriteName = string.Empty;
  }
}
