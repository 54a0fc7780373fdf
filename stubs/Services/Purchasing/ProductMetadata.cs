// Stand-in for Unity IAP's ProductMetadata: the price text the store shows.
namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        public readonly string localizedPriceString;

        internal ProductMetadata(string localizedPriceString)
        {
            this.localizedPriceString = localizedPriceString;
        }
    }
}
