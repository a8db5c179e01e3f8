/*
 * Reports whether Windows font smoothing is on and whether it is ClearType, treating a
 * NotSupportedException from the smoothing-type query as no ClearType.
 */
using System;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Common
{
    public class SystemInformationHelper
    {
        /// <summary>
        /// The FontSmoothingType value that identifies ClearType.
        /// </summary>
        private const int ClearTypeFontSmoothing = 2;

        public static bool IsClearTypeEnabled
        {
            get
            {
                try
                {
                    return SystemInformation.FontSmoothingType == ClearTypeFontSmoothing;
                }
                catch (NotSupportedException)
                {
                    return false;
                }
            }
        }

        public static bool IsFontSmoothingEnabled => SystemInformation.IsFontSmoothingEnabled;
    }
}
