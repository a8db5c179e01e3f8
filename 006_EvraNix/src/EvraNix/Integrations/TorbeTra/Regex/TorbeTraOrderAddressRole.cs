/*
 * Enumerates three address roles: buyer, recipient and payer.
 */
using System.Text.RegularExpressions;

namespace EvraNix.Integrations.TorbeTra.Regex
{
    internal enum TorbeTraOrderAddressRole
    {
        Buyer,
        Recipient,
        Payer
    }
}
