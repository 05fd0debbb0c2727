// Stand-in for Unity IAP (UnityEngine.Purchasing): no store is reached, and no command of the
// example makes a Product, so no purchase passes; only a test's own call makes one.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public ProductDefinition(string id) { this.id = id; }
        public string id { get; }
    }

    public class Product
    {
        public Product(string id) { definition = new ProductDefinition(id); }
        public ProductDefinition definition { get; }
    }
}
