// Test helper: starts a battle as a player does, and sets tiles through the game's own functions.
public static class BattleScene
{
    public static void Start()
    {
        Host.Run("UI001_Login.ClickToStart");
        Host.Wait(2.5f);
        Host.Run("UI003_Battle.GameStartTweenEnd");
        Host.Run("UI003_Battle.PlankTweenStartEnd");
    }

    public static AbstractTile Put<T>(int row, int col, int score) where T : AbstractTile
    {
        AbstractTile tile = BattleMain.Inst.Tiles[row][col];
        tile = CommonFunction.CommonReplaceTile<AbstractTile, T>(BattleMain.Inst.Tiles, tile, tile, tile as T);
        tile.ChangeTile(score);
        tile.ReviewUI();
        return tile;
    }

    /// <summary>
    /// Makes a row of normal tiles with these scores; -1 puts a garbage tile.
    /// </summary>
    public static void SetRow(int row, params int[] scores)
    {
        for (int col = 0; col < 5; col++)
        {
            if (scores[col] < 0)
            {
                Put<GarbageTile>(row, col, 0);
            }
            else
            {
                Put<NormalTile>(row, col, scores[col]);
            }
        }
    }
}
