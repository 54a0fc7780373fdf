// Stand-in for NGUI's UILabel: keeps the text and outline colour it would draw.
using UnityEngine;

public class UILabel : UIWidget
{
    public string text = string.Empty;
    public Color effectColor = Color.black;
}
