// Stand-in for NGUI's UIAtlas: a sprite atlas, only passed around by the scripts.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
