/*
 * Holds a tile's type and score. The Score setter floors negatives at zero, so -3 becomes 0.
 */
using UnityEngine;
public class TileData
{
    private int _Score;
    public EnumState.enumTileType TileType;

    public TileData(int score, EnumState.enumTileType type)
    {
        Score = score;
        TileType = type;
    }
    public int Score
    {
        get
        {
            return _Score;
        }
        set
        {
            _Score = Mathf.Clamp(value, 0, value);
        }
    }



}
