/*
 * Keeps a list of products keyed by integration type, starting empty. AddProduct appends without
 * checking for duplicates. GetProductByIntegrationTypeId returns the first match, so the earliest
 * added entry wins when two share a type, and no match gives null.
 */
using System.Collections.Generic;
using System.Linq;

namespace TorvoVel.Article.Implementation
{
    public class Productization : IProductization
    {
        public List<IProduct> Products { get; set; } = new List<IProduct>();

        public IProduct GetProductByIntegrationTypeId(int integrationTypeId)
        {
            // Throws ArgumentNullException if Products has been set to null.
            return Products.FirstOrDefault(product => product.IntegrationTypeId == integrationTypeId);
        }

        public void AddProduct(int integrationTypeId, string productId, string marketplace = null)
        {
            Products.Add(new Product { IntegrationTypeId = integrationTypeId, ProductId = productId, Marketplace = marketplace });
        }
    }
}
