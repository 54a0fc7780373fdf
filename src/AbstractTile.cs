using UnityEngine;

/// <summary>
/// Base grid tile: holds the tile's data and the three child widgets it shows. The score change
/// methods update only the data; ReviewUI must be called afterwards to redraw.
/// </summary>
public class AbstractTile : MonoBehaviour, ITile
{
    protected TileData Data;
    protected UISprite BaseSprite;
    protected UISprite UpSprite;
    protected UILabel AmountLabel;

    protected DestroySelf DestroySelfRef;

    public enum enumTileBaseColor
    {
        Normal,
        ItemUse
    }

    public AbstractTile()
    {
    }

    /// <summary>
    /// Needs children named "BaseIcon", "Pic" and "Amount" on the tile prefab; if one is missing,
    /// Find returns null and GetComponent throws.
    /// </summary>
    public virtual void Awake()
    {
        BaseSprite = gameObject.transform.Find("BaseIcon").GetComponent<UISprite>();
        UpSprite = gameObject.transform.Find("Pic").GetComponent<UISprite>();
        AmountLabel = gameObject.transform.Find("Amount").GetComponent<UILabel>();
    }

    /// <summary>
    /// Keeps the passed object itself, so anything else holding the same TileData sees every score
    /// change.
    /// </summary>
    public virtual void Init(TileData data)
    {
        Data = data;
        ReviewUI();
    }

    /// <summary>
    /// Gets the tile data.
    /// </summary>
    /// <returns>The tile data.</returns>
    public virtual TileData GetTileData()
    {
        return Data;
    }

    /// <summary>
    /// Changes the tile.
    /// </summary>
    /// <param name="score">Score.</param>
    public virtual void ChangeTile(TileData ToChangeData)
    {
        Data.Score = ToChangeData.Score;
        Data.TileType = ToChangeData.TileType;
    }
    public virtual void ChangeTile(int score)
    {
        Data.Score = score;
    }
    /// <summary>
    /// Changes the tile.
    /// </summary>
    /// <param name="type">Type.</param>
    public virtual void ChangeTile(EnumState.enumTileType type)
    {
        Data.TileType = type;
    }
    /// <summary>
    /// Adds the score.
    /// </summary>
    /// <param name="score">Score.</param>
    public virtual void AddScore(int score)
    {
        Data.Score += score;
    }
    /// <summary>
    /// Minuses the score.
    /// </summary>
    /// <param name="score">Score.</param>
    public virtual void MinusScore(int score)
    {
        // TileData clamps the score at zero, so subtracting more than the score leaves 0.
        Data.Score -= score;
    }
    /// <summary>
    /// Takes the real score.
    /// </summary>
    /// <returns>The real score.</returns>
    public virtual int TakeRealScore()
    {
        return Data.Score;
    }
    /// <summary>
    /// Takes the score.
    /// </summary>
    /// <returns>The score.</returns>
    public virtual int TakeScore()
    {
        return Data.Score;
    }
    /// <summary>
    /// Reviews the UI.
    /// </summary>
    public virtual void ReviewUI()
    {
        if (BaseSprite != null)
            BaseSprite.spriteName = "tile_00";
        SetBaseSpriteColor(enumTileBaseColor.Normal);
        if (AmountLabel != null)
        {
            // A zero score shows an empty label, so new tiles, which start at 0, show no number.
            if (Data.Score == 0)
            {
                AmountLabel.text = string.Empty;
            }
            else
            {
                AmountLabel.text = Data.Score.ToString();
            }

        }
    }

    /// <summary>
    /// The ItemUse color is a brighter, more opaque tint that marks tiles while an item is in use.
    /// </summary>
    public virtual void SetBaseSpriteColor(enumTileBaseColor color)
    {
        if (BaseSprite != null)
        {
            switch (color)
            {
                case enumTileBaseColor.Normal:
                    BaseSprite.color = new Color32(0, 73, 137, 75);
                    break;
                case enumTileBaseColor.ItemUse:
                    BaseSprite.color = new Color32(124, 255, 141, 154);
                    break;
            }

        }
    }

    /// <summary>
    /// Both widgets are toggled together, and neither changes unless both exist.
    /// </summary>
    public virtual void SetTileActive(bool active)
    {
        if (UpSprite != null && AmountLabel != null)
        {
            UpSprite.gameObject.SetActive(active);
            AmountLabel.gameObject.SetActive(active);
        }

    }

    /// <summary>
    /// Animaions the end.
    /// </summary>
    public virtual void AnimaionEnd()
    {
        SetTileActive(true);
    }

    /// <summary>
    /// Attatches the destroy self reference.
    /// </summary>
    /// <param name="self">Self.</param>
    public virtual void AttatchDestroySelfRef(DestroySelf self)
    {
        DestroySelfRef = self;
    }

    void OnDestroy()
    {
    }
}
