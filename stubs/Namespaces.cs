// Stand-in for the DG.Tweening and Stores namespaces: the scripts only import them. An empty namespace
// declaration is not seen from another assembly, so each holds one internal placeholder type.
namespace DG.Tweening
{
    internal class NamespacePlaceholder
    {
    }
}

namespace Stores
{
    internal class NamespacePlaceholder
    {
    }
}
