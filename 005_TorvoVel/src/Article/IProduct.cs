/*
 * Requires one non-nullable integer, IntegrationTypeId, readable and writable on every product.
 */
namespace TorvoVel.Article
{
    public interface IProduct
    {
        int IntegrationTypeId { get; set; }
    }
}
