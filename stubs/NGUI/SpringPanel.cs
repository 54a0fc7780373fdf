// Stand-in for NGUI's SpringPanel: the scroll spring a panel may carry; the scripts only remove it.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
}
