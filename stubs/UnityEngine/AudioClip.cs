// Stand-in for Unity's AudioClip: a blank placeholder named after its resource.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
