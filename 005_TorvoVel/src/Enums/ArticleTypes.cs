/*
 * ArticleTypes declares no named values, so any value comes from a cast or default.
 */
namespace TorvoVel.Enums
{
    public enum ArticleTypes
    {
    }
}
