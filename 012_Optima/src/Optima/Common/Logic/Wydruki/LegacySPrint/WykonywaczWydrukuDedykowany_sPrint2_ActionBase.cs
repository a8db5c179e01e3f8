/*
 * Gathers what sPrint actions need and keeps it in protected fields for derived classes: the
 * installation, client info, license info, and report and user IDs. The three-argument constructor
 * builds the client info from the ERP product type and the current thread's UI culture. It builds
 * the license info from the HASP key server and number. The parameterless constructor leaves
 * installation, client and license unset. The product name is cached in a static field after the
 * first lookup.
 */
using log4net;
using Optima.Licensing.Hasp;
using System;
using System.Threading;
using Dalnerix.BI.sPrint.Integration;
using Dalnerix.BI.sPrint.Integration.Models;
using Optima.ERP;

namespace Optima.Common.Logic.Wydruki.LegacySPrint
{
    public class WykonywaczWydrukuDedykowany_sPrint2_ActionBase
    {
        protected SPrintInstallation m_sPrintInstallation;

        protected ClientInfo m_sPrintClientInfo;

        protected LicenseInfo m_sPrintLicenseInfo;

        protected string m_sPrintReportID;

        protected string m_sPrintUserID;

        /// <summary>
        /// Starts empty from the static constructor, is filled on the first GetClientInfo call and
        /// is reused by every later call.
        /// </summary>
        private static string s_clientName;

        private static readonly ILog Log;

        public WykonywaczWydrukuDedykowany_sPrint2_ActionBase(SPrintInstallation _sPrintInstallation, string _sPrintReportID, string _sPrintUserID)
        {
            m_sPrintReportID = "";
            m_sPrintUserID = "";
            m_sPrintInstallation = _sPrintInstallation;
            // Client and license info are resolved before the IDs are assigned; an unsupported ERP
            // type throws here, so construction fails.
            m_sPrintClientInfo = GetClientInfo();
            m_sPrintLicenseInfo = GetLicenseInfo();
            m_sPrintReportID = _sPrintReportID;
            m_sPrintUserID = _sPrintUserID;
        }

        /// <summary>
        /// Sets only empty IDs; the installation, client and license fields stay null.
        /// </summary>
        public WykonywaczWydrukuDedykowany_sPrint2_ActionBase()
        {
            m_sPrintReportID = "";
            m_sPrintUserID = "";
        }

        public static ClientInfo GetClientInfo()
        {
            if (string.IsNullOrEmpty(s_clientName))
            {
                s_clientName = GetErpProductName();
            }
            // The product name fills both name arguments, and the culture is taken from whichever
            // thread calls this.
            return new ClientInfo(s_clientName, s_clientName, Thread.CurrentThread.CurrentUICulture.Name);
        }

        /// <summary>
        /// Reads the key server and number, then the remote settings for that server. If the first
        /// tuple item is true, SQL integrated security is used; otherwise the user and password
        /// from the settings are passed explicitly.
        /// </summary>
        public static LicenseInfo GetLicenseInfo()
        {
			HaspKeyReader haspKeyReader = new HaspKeyReader();
			string text = haspKeyReader.GetHaspKeyServer();
			string text2 = haspKeyReader.GetHaspKeyNumber();
			Log.Debug((object)("Creating LicenseInfo object with haspServer = " + text + ", haspKeyNumber = " + text2));
			(bool item, string item2, string item3) = haspKeyReader.ReadRemoteSettings(text);
			bool flag = item;
			string text3 = item2;
			string text4 = item3;
			if (flag)
			{
				Log.Debug((object)("NT == true; calling new LicenseInfo(LicenseServerType.SqlIntegratedSecurity, " + text + ", " + text2 + ")"));
				return new LicenseInfo(LicenseServerType.SqlIntegratedSecurity, text, text2);
			}
			// Only whether the user and password are empty is logged, never their values.
			string text5 = ((!string.IsNullOrEmpty(text3)) ? "NOT empty user" : "EMPTY user");
			string text6 = ((!string.IsNullOrEmpty(text4)) ? "NOT empty password" : "EMPTY password");
			Log.Debug((object)("NT == true; calling new LicenseInfo(" + text + ", " + text2 + ", " + text5 + ", " + text6));
			return new LicenseInfo(text, text2, text3, text4);
		}

        private static string GetErpProductName()
        {
            switch (ErpInfo.Type)
            {
                case ErpType.Optima: return "Dalnerix ERP Optima";
                case ErpType.XLHR: return "Dalnerix ERP XL HR";
                case ErpType.AltumHR: return "Dalnerix ERP Altum HR";
                case ErpType.EnterpriseHR: return "Dalnerix ERP Enterprise HR";
                // Any other ERP type throws, which also fails GetClientInfo and the three-argument
                // constructor.
                default: throw new ArgumentOutOfRangeException();
            }
        }

        static WykonywaczWydrukuDedykowany_sPrint2_ActionBase()
        {
            s_clientName = "";
            Log = LogManager.GetLogger(typeof(WykonywaczWydrukuDedykowany_sPrint2_ActionBase));
        }
    }
}
