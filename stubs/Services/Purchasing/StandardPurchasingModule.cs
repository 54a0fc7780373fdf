// Stand-in for Unity IAP's StandardPurchasingModule: the platform store module, passed to ConfigurationBuilder.
namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }
}
