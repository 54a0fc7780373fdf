// Stand-in for Unity's AssetBundle: nothing is bundled here, so unloading has nothing to free.
namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }
}
