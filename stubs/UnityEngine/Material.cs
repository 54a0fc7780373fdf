// Stand-in for Unity's Material: a blank placeholder named after its resource.
namespace UnityEngine
{
    public class Material : Object
    {
    }
}
