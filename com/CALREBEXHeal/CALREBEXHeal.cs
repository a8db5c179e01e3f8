// The program's own COM library CALREBEXHeal written from its .NET callers. Its document definition interface is the
// one CDNHeal's definitions implement, so it stands in CDNHeal (namespace CALREBEXHeal) and is forwarded from here.
using System.Runtime.CompilerServices;

[assembly: TypeForwardedTo(typeof(CALREBEXHeal.IDefinicjaDokumentu))]
