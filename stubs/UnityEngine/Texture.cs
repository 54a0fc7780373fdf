// Stand-in for Unity's Texture: a blank placeholder named after its resource.
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
