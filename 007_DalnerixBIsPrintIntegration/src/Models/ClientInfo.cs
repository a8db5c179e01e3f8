/*
 * Immutable client identity and culture. The constructor throws ArgumentNullException for a null
 * value in any of the three strings, checking culture first; empty strings are accepted.
 */
using System;

namespace Dalnerix.BI.sPrint.Integration.Models
{
    public class ClientInfo
    {
        public ClientInfo (string uniqueName, string displayName, string culture)
        {
            Culture = culture ?? throw new ArgumentNullException(nameof(culture));
            UniqueName = uniqueName ?? throw new ArgumentNullException(nameof(uniqueName));
            DisplayName = displayName ?? throw new ArgumentNullException(nameof(displayName));
        }

        public string UniqueName { get; }
        public string DisplayName { get; }
        public string Culture { get; }
    }
}
