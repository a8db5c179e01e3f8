/*
 * IArticleLotImportInformation declares no members and serves only as a named type.
 */
namespace TorvoVel.Article
{
    public interface IArticleLotImportInformation
    {
    }
}
