// The program's own COM library CALREBEXHeal written from its .NET callers.
namespace CALREBEXHeal
{
    /// <summary>
    /// Document definition. The callers hand it on where CDNHeal.IDefinicjaDokumentu is expected
    /// (IDDfEdycjaView.DefinicjaDokumentu), so it is that interface under this library's name.
    /// </summary>
    public interface IDefinicjaDokumentu : CDNHeal.IDefinicjaDokumentu
    {
    }
}
