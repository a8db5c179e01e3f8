/*
 * Answers licence questions for the standard (non-subscription) licence model by reading the HASP
 * key through the shared helper. Most checks do one of two things. Some test option bits of one
 * module through HASPGetLicenceOptionInfo. Others walk the rows of xp_HASPLicenceStateInfo and
 * keep only rows whose FAS number is in the base or extended module set defined here. The base
 * class builds its licence tables and option dictionary from the same sets, so changing a range
 * here also changes what those show. Server-specific checks pass a server string down to the
 * helper, which keeps only the part from '::' on before querying.
 */
using Optima.Common.Logic.LicenseStateInfo;
using Optima.Common.Logic.Properties;
using System;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.Licensing;
using log4net;
using DrukowanieTerminaloweFiskalne = Optima.Common.Licensing.DrukowanieTerminaloweFiskalne;
using LicenseBase;

namespace StandardLicensing
{
    /// <summary>
    /// Klasa do pobierania informacji o liconcji, dla licencji od wersji Optima 2017.5
    /// </summary>
    internal class StandardLicenseState : LicenseStateProviderBase
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(StandardLicenseState));

        /// <summary>
        /// Returns the earliest expiry date among base modules whose key state is OK. Only when
        /// there is no OK module does it fall back to the earliest date among the other base
        /// modules. Example: OK rows dated 2025-03-31 and 2025-06-30 give 2025-03-31. With no OK
        /// rows and one other row dated 2024-12-31, lData stays at MaxLicenceDate and 2024-12-31 is
        /// returned. With no base-module rows at all, the result is MaxLicenceDate.
        /// </summary>
        public override DateTime GetLicenseExpirationDate()
        {
            var lDane = HaspHelper.GetHaspConnectionData(); // (HaspConnection, HaspServer, HaspServerQualifiedName)
            var lHaspConnection = lDane.Item1;
            // Item3 is the ' @QualifiedName=...' argument text, or empty when the helper found no
            // server part, and it is appended directly to the procedure name to form the command
            // text.
            var lHaspServerQualifiedName = lDane.Item3;

            // Both minima start at the far-future date so that any real row date replaces them;
            // lDataDolna collects the dates of modules that are not in the OK state.
            DateTime lData = LicenseStateInfoConsts.MaxLicenceDate;
            DateTime lDataDolna = LicenseStateInfoConsts.MaxLicenceDate;
            var lHasp = Context.OptimaAccess.Application;
            ADODB.Recordset lRs = lHaspConnection.Execute("master..xp_HASPLicenceStateInfo" + lHaspServerQualifiedName, out var lRecsAffected);
            if (lRs.State == (int)ADODB.ObjectStateEnum.adStateOpen && lRs.EOF == false)
            {
                while (lRs.EOF == false)
                {
                    if (IsBaseModule((int)lRs.Fields["FAS"].Value))
                    {
                        // The Date column counts days from 2000-01-01, so a value of 366 maps to
                        // 2001-01-01 because 2000 is a leap year.
                        DateTime lDzis = new System.DateTime(2000, 1, 1).AddDays((int)lRs.Fields["Date"].Value);
                        // The state comes from a separate per-module call on the application, not
                        // from the recordset, so a module can have a dated row and still not count
                        // as OK.
                        if (lHasp.HASPGetLicenceStateInfo((int)lRs.Fields["FAS"].Value) == (int)HASPKeyStateType.hkstOK)
                        {
                            if (lData > lDzis)
                                lData = lDzis;
                        }
                        else
                        {
                            if (lDataDolna > lDzis)
                                lDataDolna = lDzis;
                        }
                    }

                    lRs.MoveNext();
                }
            }

            // Comparing against MaxLicenceDate tells whether any OK module lowered lData; if none
            // did, the minimum over the non-OK modules is returned.
            return lData < LicenseStateInfoConsts.MaxLicenceDate ? lData : lDataDolna;
        }

        /// <summary>
        /// True when either the ModConfOut licence is held and the warehouse module has the
        /// terminal fiscal bit, or the Object licence is held and the HAP module has its fiscal
        /// bit; the helper requires every bit of the given value to be set.
        /// </summary>
        public override bool HasCashRegisterTerminalLicense()
        {
            return HaspHelper.HasLicenseWithOption(License.ModConfOut, PrimaModul.Magazyn, (int)DrukowanieTerminaloweFiskalne.KSF_Fiscal)
                || HaspHelper.HasLicenseWithOption(License.Object, PrimaModul.HAP, (int)KasaFiskalna.KSF_Fiscal);
        }

        /// <summary>
        /// Any one of three modules carrying its ECOD option bit is enough; each test is a separate
        /// call on the key, and || stops at the first true one.
        /// </summary>
        public override bool HasECodLicense()
        {
            return HaspHelper.HasModuleOption(PrimaModul.FakturyZakupu, (int)ModulFakturyZakupu.ECODZ)
                || HaspHelper.HasModuleOption(PrimaModul.Magazyn, (int)ModulMagazynu.ECOD)
                || HaspHelper.HasModuleOption(PrimaModul.HAP, (int)ModulHAP.ECOD);
        }

        /// <summary>
        /// Each office check tests one option mask on one module; the KH and KHP checks below
        /// follow the same pattern with their own module and mask.
        /// </summary>
        public override bool HasBiuroKPLicense()
        {
            return HaspHelper.HasModuleOption(PrimaModul.FenvoVex, (int)ModulKP.FenvoVex);
        }

        public override bool HasBiuroKHLicense()
        {
            return HaspHelper.HasModuleOption(PrimaModul.KadryDominient, (int)ModulKadryDominient.KadryDominient);
        }

        public override bool HasBiuroKHPLicense()
        {
            return HaspHelper.HasModuleOption(PrimaModul.KadryBiuro, (int)ModulKadryBiuro.KadryBiuro);
        }

        /// <summary>
        /// Walks the state rows and returns true as soon as any extended module carries an
        /// accounting-office option bit; it returns false when the recordset is closed or empty, or
        /// when no row matches.
        /// </summary>
        public override bool HasBiuroLicense()
        {
            var lDane = HaspHelper.GetHaspConnectionData(); // (HaspConnection, HaspServer, HaspServerQualifiedName)
            var lHaspConnection = lDane.Item1;
            var lHaspServerQualifiedName = lDane.Item3;

            bool lBiuro = false;
            ADODB.Recordset lRs = lHaspConnection.Execute("master..xp_HASPLicenceStateInfo" + lHaspServerQualifiedName, out _);
            Log.Info("Before xp_HASPLicenceStateInfo results loop");
            if (lRs.State == (int)ADODB.ObjectStateEnum.adStateOpen && lRs.EOF == false)
            {
                while (lRs.EOF == false)
                {
                    if (IsExtendedModule((int)lRs.Fields["FAS"].Value))
                    {
                        // The FAS number is cast straight to PrimaModul; a value with no named
                        // member still casts and simply matches no case below.
                        PrimaModul lModul = (PrimaModul)(int)lRs.Fields["FAS"].Value;
                        int lOpcje = (int)lRs.Fields["Options"].Value;
                        Log.Info(string.Format("lModul = {0}, lOpcje = {1}", lModul, lOpcje));

                        // A module without a case here leaves lBiuro unchanged, and the scan moves
                        // on.
                        switch (lModul)
                        {
                            // podklady
                            case PrimaModul.FenvoVex:         // 72
                            case PrimaModul.KadryDominient:     // 70
                            case PrimaModul.KadryBiuro:         // 54
                                // For these three modules all three office masks are tested
                                // together, so a row of any of them counts when it has any one of
                                // those bits set.
                                if ((lOpcje & (int)ModulKP.FenvoVex) != 0
                                    || (lOpcje & (int)ModulKadryDominient.KadryDominient) != 0
                                    || (lOpcje & (int)ModulKadryBiuro.KadryBiuro) != 0)
                                {
                                    Log.Info("Has KP/KH/KHP BR");
                                    lBiuro = true;
                                }
                                break;

                            // Biuro Rachunkowe i klienci BR
                            case PrimaModul.KadryStart:         // 68
                                if ((lOpcje & (int)ModulKadryStart.BiuroRachunkowe) != 0)
                                {
                                    Log.Info("Has ST BR");
                                    lBiuro = true;
                                }
                                break;

                            case PrimaModul.FakturyZakupu:      // 66
                                if ((lOpcje & (int)ModulFakturyZakupu.BiuroRachunkowe43) != 0)
                                {
                                    Log.Info("Has FA BR");
                                    lBiuro = true;
                                }
                                break;

                            case PrimaModul.Magazyn:            // 64
                                if ((lOpcje & (int)ModulMagazynu.BiuroRachunkowe440) != 0)
                                {
                                    Log.Info("Has MAG BR");
                                    lBiuro = true;
                                }
                                break;

                            case PrimaModul.HAP:                // 40
                                if ((lOpcje & (int)ModulHAP.BiuroRachunkowe48BiurRachunkowych) != 0)
                                {
                                    Log.Info("Has HAP BR");
                                    lBiuro = true;
                                }
                                break;

                            // AnalytBI
                            case PrimaModul.KadryDetalFinanse:  // 56
                                if ((lOpcje & (int)ModulKadryDetalFinanse.AnalityBIBRBiuraRachunkowe) != 0)
                                {
                                    Log.Info("Has DPL BR");
                                    lBiuro = true;
                                }
                                break;
                        }
                    }

                    // Breaking before MoveNext ends the scan at the first matching row.
                    if (lBiuro) break;
                    // This is logged for every row that did not set lBiuro, including rows outside
                    // the extended set.
                    Log.Info("Has not BR");
                    lRs.MoveNext();
                }
            }
            Log.Info("After xp_HASPLicenceStateInfo results loop");

            return lBiuro;
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so the condition is two inclusive FAS ranges plus
        /// three single values. Every number inside a range counts, even one with no named module.
        /// For example, 60 falls inside KadryBiuro (54) to FenvoVex (72).
        /// </summary>
        protected override bool IsBaseModule(int aFasNumber)
        {
            if (aFasNumber >= (int)PrimaModul.KadryBiuro && aFasNumber <= (int)PrimaModul.FenvoVex
                || aFasNumber >= (int)PrimaModul.HAP && aFasNumber <= (int)PrimaModul.Bills
                || aFasNumber == (int)PrimaModul.CRMP
                || aFasNumber == (int)BIAnalysesModule.AnalizyBI
                || aFasNumber == (int)BIAnalysesModule.AnalizyBiNoLimit)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Extends the base set with four more FAS values, one of them the terminal fiscal number
        /// 14 taken from the base class; HasBiuroLicense and the base class's extended table and
        /// option dictionary filter rows through this set.
        /// </summary>
        protected override bool IsExtendedModule(int aFasNumber)
        {
            if (IsBaseModule(aFasNumber) || aFasNumber == (int)PrimaModul.Biuro || aFasNumber == (int)PrimaModul.Deklaracje
                || aFasNumber == (int)PrimaModul.OPIS || aFasNumber == TerminalFiscalPrintingFas)
                return true;
            return false;
        }

        /// <summary>
        /// Maps a FAS number to a display string from the resources; a number with no case,
        /// including a base-range number without a name, gets the default text formatted with that
        /// number.
        /// </summary>
        protected override string GetModuleName(int aFasNumber)
        {
            switch (aFasNumber)
            {
                case (int)PrimaModul.FenvoVex: return Resources.Modul_KP;
                case (int)PrimaModul.KadryDominient: return Resources.Modul_KH;
                case (int)PrimaModul.KadryStart: return Resources.Modul_ST;
                case (int)PrimaModul.FakturyZakupu: return Resources.Modul_FA;
                case (int)PrimaModul.Magazyn: return Resources.Modul_MAG;
                case (int)PrimaModul.KasaFiskalna: return Resources.Modul_PK;
                case (int)PrimaModul.ANL: return Resources.Modul_ANL;
                case (int)PrimaModul.CRM: return Resources.Modul_CRM;
                case (int)PrimaModul.KadryDetalFinanse: return Resources.Modul_PKXL;
                case (int)PrimaModul.KadryBiuro: return Resources.Modul_KHP;
                case (int)PrimaModul.Deklaracje: return Resources.Modul_DET;
                case (int)PrimaModul.Biuro: return Resources.Modul_BIU;
                case (int)PrimaModul.Bills: return Resources.Modul_SRW;
                case (int)PrimaModul.Seller: return Resources.Modul_OBD;
                case (int)PrimaModul.KB: return Resources.Modul_KB;
                case (int)PrimaModul.KBP: return Resources.Modul_KBP;
                case (int)PrimaModul.HAP: return Resources.Modul_HAP;
                case (int)PrimaModul.CRMP: return Resources.Modul_CRMP;
                case (int)PrimaModul.OPIS: return Resources.Modul_OPIS;
                case TerminalFiscalPrintingFas: return Resources.Modul_Terminalowe_drukowanie_fiskalne;
                case (int)BIAnalysesModule.AnalizyBI: return Resources.Modul_AnalizyBI;
                case (int)BIAnalysesModule.AnalizyBiNoLimit: return Resources.Modul_AnalizyBiNoLimit;
                default: return String.Format(Resources.Modul_Default, aFasNumber);
            }
        }

        /// <summary>
        /// Each of the three server checks asks the helper whether any state row on the given
        /// server has this module's FAS; the helper returns false when the HASP connection is
        /// missing or not open.
        /// </summary>
        protected override bool CheckCrmKey(string aHasServer)
        {
            return HaspHelper.HasModuleOnServer(aHasServer, PrimaModul.CRM);
        }

        protected override bool CheckCrmPKey(string aHasServer)
        {
            return HaspHelper.HasModuleOnServer(aHasServer, PrimaModul.CRMP);
        }

        protected override bool CheckObdKey(string aHasServer)
        {
            return HaspHelper.HasModuleOnServer(aHasServer, PrimaModul.Seller);
        }

        /// <summary>
        /// True only if the state rows contain FAS 1701 with an Original Count above zero; the
        /// first row with that FAS decides, and a missing row gives false.
        /// </summary>
        protected override bool HasLegacyBiuroAccess()
        {
            return HaspHelper.HasOriginalCount(1701);
        }
    }
}
