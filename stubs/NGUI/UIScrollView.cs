// Stand-in for NGUI's UIScrollView: only switched on and off by the scripts.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
}
