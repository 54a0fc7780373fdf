// Stand-in for the store behind Unity IAP: every purchase answers unpaid unless a test sets PurchasesPay.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class FakeStore : IStoreController
    {
        /// <summary>Only a test sets this: purchases then answer paid (ProcessPurchase).</summary>
        public static bool PurchasesPay;

        readonly IStoreListener listener;
        readonly ProductCollection productList;

        internal FakeStore(IStoreListener listener, List<Product> products)
        {
            this.listener = listener;
            productList = new ProductCollection(products);
        }

        public ProductCollection products
        {
            get { return productList; }
        }

        public void InitiatePurchase(string productId)
        {
            Product product = productList.WithID(productId);
            if (PurchasesPay)
            {
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
            else
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
