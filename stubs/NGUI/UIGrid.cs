// Stand-in for NGUI's UIGrid: takes children under the grid; the layout itself is not computed.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public bool repositionNow;

    public void AddChild(Transform trans)
    {
        trans.parent = transform;
    }
}
