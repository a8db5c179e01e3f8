/*
 * Performs the SecureBlackbox licence and PDF library setup once, guarded by a static flag.
 */
using SBPDF;
using SBPDFSecurity;
using SBUtils;

namespace Optima.Common.Logic.Wydruki
{
    public class SecureBlackboxPDFInitHelper
    {
        static bool _initialized;

        public static void Init()
        {
            if (false==_initialized)
            {
                SBUtils.__Global.SetLicenseKey("<SECUREBLACKBOX_LICENSE_KEY>");
                SBPDF.__Global.Initialize();
                SBPDFSecurity.__Global.Initialize();
                // The flag is set last, so if any step throws, the whole setup runs again on the
                // next call.
                _initialized = true;
            }
        }
    }
}
