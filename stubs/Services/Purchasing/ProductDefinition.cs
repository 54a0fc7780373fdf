// Stand-in for Unity IAP's ProductDefinition: the product id.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public readonly string id;

        internal ProductDefinition(string id)
        {
            this.id = id;
        }
    }
}
