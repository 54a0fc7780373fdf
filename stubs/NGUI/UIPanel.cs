// Stand-in for NGUI's UIPanel: keeps the clip offset of the scrolled content.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;
}
