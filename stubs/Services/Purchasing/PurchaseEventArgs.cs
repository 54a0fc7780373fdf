// Stand-in for Unity IAP's PurchaseEventArgs: the product that was paid for.
namespace UnityEngine.Purchasing
{
    public class PurchaseEventArgs
    {
        public readonly Product purchasedProduct;

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }
}
