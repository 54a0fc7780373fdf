// Stand-in for NGUI's UITexture: keeps the texture it would draw.
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture;
}
