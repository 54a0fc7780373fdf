// Stand-in for NGUI's UISprite: keeps the sprite name, atlas and fill amount it would draw.
public class UISprite : UIWidget
{
    public string spriteName;
    public UIAtlas atlas;
    public float fillAmount = 1f;
}
