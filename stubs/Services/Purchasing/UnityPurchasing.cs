// Stand-in for Unity IAP's UnityPurchasing: initialisation answers at once with the products asked for.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            List<Product> products = new List<Product>();
            foreach (string id in builder.ProductIds)
            {
                products.Add(new Product(id, "$0.99"));
            }
            listener.OnInitialized(new FakeStore(listener, products), null);
        }
    }
}
