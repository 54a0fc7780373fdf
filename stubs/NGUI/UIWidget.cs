// Stand-in for NGUI's UIWidget: the colour and width a widget is drawn with (nothing is drawn).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width;
}
