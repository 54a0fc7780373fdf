// Stand-in for Unity IAP's Product: its id and price text.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public readonly ProductDefinition definition;
        public readonly ProductMetadata metadata;

        internal Product(string id, string priceText)
        {
            definition = new ProductDefinition(id);
            metadata = new ProductMetadata(priceText);
        }
    }
}
