// Stand-in for Unity IAP's IExtensionProvider: store extensions, none are offered.
namespace UnityEngine.Purchasing
{
    public interface IExtensionProvider
    {
    }
}
