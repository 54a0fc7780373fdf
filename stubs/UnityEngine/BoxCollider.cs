// Stand-in for Unity's BoxCollider: only its enabled switch is used, to take taps or not.
namespace UnityEngine
{
    public class BoxCollider : Behaviour
    {
    }
}
