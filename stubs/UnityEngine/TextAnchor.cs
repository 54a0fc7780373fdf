// Stand-in for Unity's TextAnchor.
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft
    }
}
