/*
 * IProductization declares no members, so implementing it requires nothing more.
 */
namespace TorvoVel.Article
{
    public interface IProductization
    {
    }
}
