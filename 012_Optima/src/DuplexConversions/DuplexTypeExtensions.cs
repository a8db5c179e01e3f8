/*
 * Maps a DuplexInfo to the DuplexTypeInfo member of the same name, with one case for each of the
 * four values.
 */
using Dalnerix.BI.sPrint.Integration.Models;
using Optima.Printing.DevicePrinting;
using System;

namespace DuplexConversions
{
    internal static class DuplexTypeExtensions
    {
        internal static DuplexTypeInfo ToDuplexTypeInfo(this DuplexInfo duplexInfo)
        {
            switch (duplexInfo)
            {
                case DuplexInfo.Normal:
                    return DuplexTypeInfo.Normal;
                case DuplexInfo.SimplexWithTwoFacesInOnePage:
                    return DuplexTypeInfo.SimplexWithTwoFacesInOnePage;
                case DuplexInfo.DuplexFlipLongEdge:
                    return DuplexTypeInfo.DuplexFlipLongEdge;
                case DuplexInfo.DuplexFlipShortEdge:
                    return DuplexTypeInfo.DuplexFlipShortEdge;
                default:
                    // Any other value ends here with an ArgumentException whose message names both
                    // the value and the target enum; an undefined integer cast to DuplexInfo is
                    // one example.
                    throw new ArgumentException($"Value {duplexInfo} doesn't have a counterpart value in {nameof(DuplexTypeInfo)}");
            }
        }
    }
}
