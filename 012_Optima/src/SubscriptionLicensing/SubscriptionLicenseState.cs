/*
 * Answers the same licence questions as the standard provider, but for the subscription licence
 * model. Expiry comes straight from the key's subscription period instead of per-module dates.
 * Most feature checks only ask whether a given subscription module has an original licence count
 * above zero. The four accounting-office checks all resolve to one such count check. The module
 * sets defined here decide which rows the base class lists and reads options from.
 */
using Optima.Common.Logic.ExternalApp;
using Optima.Common.Logic.LicenseStateInfo;
using Optima.Common.Logic.Properties;
using System;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.Licensing;
using log4net;
using DrukowanieTerminaloweFiskalne = Optima.Common.Licensing.DrukowanieTerminaloweFiskalne;
using LicenseBase;

namespace SubscriptionLicensing
{
    /// <summary>
    /// Klasa do pobierania informacji o liconcji, dla licencji od wersji Optima 2019.11.1
    /// </summary>
    internal class SubscriptionLicenseState : LicenseStateProviderBase
    {
        /// <summary>
        /// Returns the end of the subscription period reported by the application without querying
        /// xp_HASPLicenceStateInfo, so MaxLicenceDate plays no part here.
        /// </summary>
        public override DateTime GetLicenseExpirationDate()
        {
            return Context.OptimaAccess.Application.HASPKeySubscriptionPeriod.To;
        }

        /// <summary>
        /// Unlike the standard model, no licence or option bit is tested: the terminal fiscal
        /// module only needs a state row with an Original Count above zero, and a missing row gives
        /// false.
        /// </summary>
        public override bool HasCashRegisterTerminalLicense()
        {
            return HaspHelper.HasOriginalCount((int)PrimaModulSubscription.DrukowanieTerminaloweFiskalne);
        }

        /// <summary>
        /// ECOD likewise depends only on the original count of its subscription module.
        /// </summary>
        public override bool HasECodLicense()
        {
            return HaspHelper.HasOriginalCount((int)PrimaModulSubscription.ECOD);
        }

        /// <summary>
        /// The KP, KH, KHP and general office checks all delegate to the same count check, so under
        /// a subscription key they give the same answer.
        /// </summary>
        public override bool HasBiuroKPLicense()
        {
            return this.HasLegacyBiuroAccess();
        }

        public override bool HasBiuroKHLicense()
        {
            return this.HasLegacyBiuroAccess();
        }

        public override bool HasBiuroKHPLicense()
        {
            return this.HasLegacyBiuroAccess();
        }

        public override bool HasBiuroLicense()
        {
            return this.HasLegacyBiuroAccess();
        }

        /// <summary>
        /// Two inclusive FAS ranges plus the two BI analysis modules; &amp;&amp; binds tighter than
        /// ||, and any number inside a range is a base module even if GetModuleName has no case for
        /// it.
        /// </summary>
        protected override bool IsBaseModule(int aFasNumber)
        {
            if (aFasNumber >= (int)PrimaModulSubscription.WariantPodstawowy && aFasNumber <= (int)PrimaModulSubscription.DodatkowyST
                || aFasNumber >= (int)PrimaModulSubscription.HRBasicPakiet20PracowCD && aFasNumber <= (int)PrimaModulSubscription.HRProPakiet99999PracowBCD
                || aFasNumber == (int)BIAnalysesModule.AnalizyBI
                || aFasNumber == (int)BIAnalysesModule.AnalizyBiNoLimit)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds the terminal fiscal and OPIS subscription modules on top of the base set; the base
        /// class's extended table and its option dictionary filter rows through this set.
        /// </summary>
        protected override bool IsExtendedModule(int aFasNumber)
        {
            if (this.IsBaseModule(aFasNumber) || aFasNumber == (int)PrimaModulSubscription.DrukowanieTerminaloweFiskalne
                || aFasNumber == (int)PrimaModulSubscription.OPIS)
                return true;
            return false;
        }

        /// <summary>
        /// Each named subscription module maps to its own resource string; any other number falls
        /// to the default text formatted with the FAS number.
        /// </summary>
        protected override string GetModuleName(int aFasNumber)
        {
            switch (aFasNumber)
            {
                case (int)PrimaModulSubscription.WariantPodstawowy: return Resources.Modul_Podstawowy;
                case (int)PrimaModulSubscription.FinanseBasicPakiet10GTU: return Resources.Modul_FinanseBasic;
                case (int)PrimaModulSubscription.FinansePro: return Resources.Modul_FinansePro;
                case (int)PrimaModulSubscription.LogistykaBasic: return Resources.Modul_LogistykaBasic;
                case (int)PrimaModulSubscription.LogistykaPro: return Resources.Modul_LogistykaPro;
                case (int)PrimaModulSubscription.RetailBasic: return Resources.Modul_RetailBasic;
                case (int)PrimaModulSubscription.RetailPro: return Resources.Modul_RetailPro;
                case (int)PrimaModulSubscription.HRBasicPakiet20PracowCD: return Resources.Modul_HRBasic20Pracownikow;
                case (int)PrimaModulSubscription.HRBasicPakiet50PracowBCD: return Resources.Modul_HRBasic50Pracownikow;
                case (int)PrimaModulSubscription.HRProPakiet100PracowBCD: return Resources.Modul_HRPro100Pracownikow;
                case (int)PrimaModulSubscription.HRProPakiet200PracowBCD: return Resources.Modul_HRPro200Pracownikow;
                case (int)PrimaModulSubscription.HRProPakiet300PracowBCD: return Resources.Modul_HRPro300Pracownikow;
                case (int)PrimaModulSubscription.HRProPakiet400PracowBCD: return Resources.Modul_HRPro400Pracownikow;
                case (int)PrimaModulSubscription.HRProPakiet500PracowBCD: return Resources.Modul_HRPro500Pracownikow;
                case (int)PrimaModulSubscription.HRProPakiet99999PracowBCD: return Resources.Modul_HRProBezLimituPracownikow;
                case (int)PrimaModulSubscription.DodatkowyFA: return Resources.Modul_DodatkowyFA;
                case (int)PrimaModulSubscription.DodatkowyOBD: return Resources.Modul_DodatkowyOBD;
                case (int)PrimaModulSubscription.DodatkowyCRM: return Resources.Modul_DodatkowyCRM;
                case (int)PrimaModulSubscription.DodatkowyKH: return Resources.Modul_DodatkowyKH;
                case (int)PrimaModulSubscription.DodatkowyOW: return Resources.Modul_DodatkowyOW;
                case (int)PrimaModulSubscription.DodatkowyST: return Resources.Modul_DodatkowyST;

                case (int)PrimaModulSubscription.DrukowanieTerminaloweFiskalne: return Resources.Modul_Terminalowe_drukowanie_fiskalne;
                case (int)PrimaModulSubscription.OPIS: return Resources.Modul_OPIS;
                case (int)BIAnalysesModule.AnalizyBI: return Resources.Modul_AnalizyBI;
                case (int)BIAnalysesModule.AnalizyBiNoLimit: return Resources.Modul_AnalizyBiNoLimit;
                default: return String.Format(Resources.Modul_Default, aFasNumber);
            }
        }

        /// <summary>
        /// The subscription enum value is cast to PrimaModul only to fit the helper's parameter;
        /// the helper compares it as an integer against each row's FAS.
        /// </summary>
        protected override bool CheckCrmKey(string aHasServer)
        {
            return HaspHelper.HasModuleOnServer(aHasServer, (PrimaModul)PrimaModulSubscription.DodatkowyCRM);
        }

        /// <summary>
        /// CRMP has no subscription module of its own here, so it checks the same DodatkowyCRM
        /// module as the CRM check and gives the same answer for the same server.
        /// </summary>
        protected override bool CheckCrmPKey(string aHasServer)
        {
            return HaspHelper.HasModuleOnServer(aHasServer, (PrimaModul)PrimaModulSubscription.DodatkowyCRM);
        }

        protected override bool CheckObdKey(string aHasServer)
        {
            return HaspHelper.HasModuleOnServer(aHasServer, (PrimaModul)PrimaModulSubscription.DodatkowyOBD);
        }

        /// <summary>
        /// True only when a state row with FAS 25141 exists and its Original Count is above zero;
        /// the four office checks above all rely on this result.
        /// </summary>
        protected override bool HasLegacyBiuroAccess()
        {
            return HaspHelper.HasOriginalCount(25141);
        }
    }
}
