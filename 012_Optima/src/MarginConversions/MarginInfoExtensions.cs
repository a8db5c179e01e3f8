/*
 * Copies the four margins of the DevicePrinting MarginInfo into the Integration.Models MarginInfo.
 * Named arguments keep each side in its matching slot despite the bottom-first order.
 */
using Dalnerix.BI.sPrint.Integration.Models;
using Optima.Printing.DevicePrinting;
using System.Runtime.CompilerServices;

namespace MarginConversions
{
    internal static class MarginInfoExtensions
    {
        public static Dalnerix.BI.sPrint.Integration.Models.MarginInfo ToMarginInfo(this Optima.Printing.DevicePrinting.MarginInfo optimaMarginInfo)
        {
            return new Dalnerix.BI.sPrint.Integration.Models.MarginInfo(
                bottom: optimaMarginInfo.Bottom,
                left: optimaMarginInfo.Left,
                right: optimaMarginInfo.Right,
                top: optimaMarginInfo.Top);
        }
    }
}
