/*
 * Posts accounting documents automatically through a COM-visible helper. Every public Ksieguj
 * overload funnels into the six-argument Ksieguj, which runs a chain of gates (branch mode,
 * licence, bookkeeping kind, per-type permission, parameter name, global and per-type auto-posting
 * flags, cash-PIT blocking) and returns -1 as soon as one fails. Before the flags are read,
 * UstawAutomatczneKsiegowanieNaTak may offer an admin the chance to switch auto-posting on, so a
 * Yes lets the same call go on. When every gate passes, a session object of class CDN.SerwisKPR or
 * CDN.SerwisRyc posts the documents. Static helpers read cash-PIT flags and pick the auto-posting
 * parameter for a trade document.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using CDNBase;
using CDNDeklaracje;
using CDNHlmn;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic.Messages;
using Optima.Common.Messages;
using System.Collections.Generic;
using System.ServiceModel.Configuration;
using Optima.Common.Helpers;

namespace Optima.Common.Logic.Helpers
{
    [ComVisible(true)]
    [Guid("B3C46578-B101-4058-BB3C-1563887F7538")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("CDN.KsiegujHelper")]
    [ComDefaultInterface(typeof(IKsiegujHelper))]
    public class KsiegujHelper : IKsiegujHelper
    {
        /// <summary>
        /// Document kinds are passed around as plain ints (dokTyp) and compared by casting these
        /// members, so the numeric values matter more than the names; they are not declared in
        /// numeric order.
        /// </summary>
        public enum TypDokumentu
        {
            TraNag = 1,              //Dokumenty handlowe
            VatNag = 2,              //Rejestry VAT
            DeklNag = 6,             //Deklaracje
            TrwaleHist = 7,          //Ewidencja trwałych
            BnkRaporty = 9,          //Bank
            ListyPlac = 10,          //Listy płac
            NotaOdsetkowa = 11,      //Nota odsetkowa
            EwidDodatkowa = 12,      //Ewidencja dodatkowa

            BnkRozKwoty = 13,        //Rozliczenia kwotowe bank
            BnkRozKwotyMW = 43,      //Rozliczenia kwotowe bank MW

            NagNotaOdsetkowaKH = 49, //Karta kontrahenta
            Kompensata = 50,         //Kompensata

            Delegacje = 108,         //Delegacje

            PonaglenieZaplaty = 222, //Wezwanie do zapłaty

            AutoRozlicz = 3,         //Automatyczne rozliczanie płatności przychodzących
            RemanentNag = 4,         //Remanent
            WyplatyNag = 5,          //Wypłaty

            ZapisyKasowe = 14,       //Zapisy kasowe
            PitKasowy = 15,
        }

        /// <summary>
        /// Pairs a document id with the text shown to the user, for example in the cash-PIT
        /// blocking message.
        /// </summary>
        public class DokumentIDINazwa
        {
            public int ID;
            public string nazwa;

            public DokumentIDINazwa(int ID, string nazwa)
            {
                this.ID = ID;
                this.nazwa = nazwa;
            }
        }

        /// <summary>
        /// Logs exceptions from the permission checks and from the COM posting call; both paths
        /// still return the current result instead of rethrowing.
        /// </summary>
        private static readonly log4net.ILog sLog = log4net.LogManager.GetLogger(typeof(KsiegujHelper));

        #region IKsiegujHelper Members

        /// <summary>
        /// The convenience overloads wrap a single id in an array where needed and pass new
        /// DateTime(), which is DateTime.MinValue, and an empty currency. That date reaches the
        /// posting object only when the DataKsiegowania setting is not 1.
        /// </summary>
        public int Ksieguj(int[] IDs, int dokTyp, string paramName)
        {
            return Ksieguj(IDs, dokTyp, paramName, new DateTime(), "");
        }

        public int Ksieguj(int id, int dokTyp, string paramName)
        {
            return Ksieguj(new[] { id }, dokTyp, paramName, new DateTime(), "");
        }

        public int Ksieguj(int id, int dokTyp, string paramName, DateTime dataOpe)
        {
            return Ksieguj(new[] { id }, dokTyp, paramName, dataOpe, "");
        }

        public int Ksieguj(int id, int dokTyp, string paramName, string waluta)
        {
            return Ksieguj(new[] { id }, dokTyp, paramName, new DateTime(), waluta);
        }

        /// <summary>
        /// The only overload that forwards czyPytac; the others rely on its default of true.
        /// </summary>
        public int Ksieguj(int id, int dokTyp, string paramName, string waluta, bool czyPytac)
        {
            return Ksieguj(new[] { id }, dokTyp, paramName, new DateTime(), waluta, czyPytac);
        }

        #endregion

        /// <summary>
        /// Returns true only for a trade document (dokTyp 1) under bookkeeping kind 1 or 2, and
        /// only when the query counts at least one row. It walks the config key tree ROOT2 &gt;
        /// Księgowość &gt; Deklaracje, then requires the key 'Metoda rozliczania PIT' to hold '2'
        /// for a period covering the document's TrN_DataWys, and requires the document type to be
        /// 301, 302 or 305.
        /// </summary>
        public bool PodlegaPitKasowyHandel(int id, int dokTyp, int rKsi)
        {
            if (dokTyp == 1)
            {
                if ((rKsi == 2) || (rKsi == 1))
                {
                    string cCmd = @"DECLARE @ParentID INT 
select @ParentID = CFK_CfkId from cdn.cfgklucze where CFK_ParentId = 1 AND CFK_Nazwa = 'ROOT2' 
select @ParentID = CFK_CfkId from cdn.cfgklucze where CFK_ParentId = @ParentID AND CFK_Nazwa = 'Księgowość' 
select @ParentID = CFK_CfkId from cdn.cfgklucze where CFK_ParentId = @ParentID AND CFK_Nazwa = 'Deklaracje' 
select COUNT(TrN_TrNID) from cdn.cfgwartosci 
join cdn.CfgKlucze on CFW_CfkId = CFK_CfkId AND CFK_ParentId = @ParentID AND CFK_Nazwa = 'Metoda rozliczania PIT' AND CFW_Wartosc = '2' 
join cdn.TraNag on TrN_DataWys >= CFK_OkresOd AND TrN_DataWys<CFK_OkresDo 
where TrN_TrNID = @TrnId AND (TrN_TypDokumentu=301 OR TrN_TypDokumentu=302 OR TrN_TypDokumentu=305)";
                    // Scalar COUNT result; any nonzero value means the document falls under the
                    // cash-PIT setting.
                    Int64 iRes = OptimaContext.Instance.Data.SqlUtils.GetSqlInt(cCmd, false,
                        new System.Data.SqlClient.SqlParameter("@TrnId", id));
                    if (iRes != 0)
                    {
                        return true;
                    }

                }
            }
            return false;
        }

        /// <summary>
        /// These are exactly the two types that UstalKtoreDokumentyMajaPITKasowyOWartosci has
        /// queries for.
        /// </summary>
        public static bool CzyToTypDokumentowDlaKtorychMaBycBlokada(int dokTyp)
        {
            return dokTyp == (int)TypDokumentu.VatNag || dokTyp == (int)TypDokumentu.EwidDodatkowa;
        }

        /// <summary>
        /// Returns null for an empty array rather than an empty one. Each element is unboxed to
        /// int, so a non-int element throws InvalidCastException; names are filled with a
        /// placeholder.
        /// </summary>
        public static DokumentIDINazwa[] SkonwertujWybraneObiektyDoTablicyDokumentow(object[] IDs)
        {
            if (IDs.Length == 0)
            {
                return null;
            }

            DokumentIDINazwa[] sortedIDsFoDocs = new DokumentIDINazwa[IDs.Length];

            int iIndex = 0;
            foreach (object id in IDs)
            {
                sortedIDsFoDocs[iIndex++] = new DokumentIDINazwa((int)id, "???");
            }
            return sortedIDsFoDocs;
        }

        /// <summary>
        /// Returns the subset of ids whose cash-PIT flag equals wartoscPITUKasowego, or null when
        /// the input is empty or nothing matches. For example, ids {7,3} with value 1 for VatNag
        /// builds "... VaN_PitKasowy=1 And Van_VaNID In (7,3) ...".
        /// </summary>
        public static DokumentIDINazwa[] UstalKtoreDokumentyMajaPITKasowyOWartosci(object[] sortedIds, int wartoscPITUKasowego, int dokTyp)
        {
            if (sortedIds.Length == 0)
            {
                return null;
            }

            string strCommand = string.Empty;
            
            switch (dokTyp)
            {
                case (int)TypDokumentu.VatNag:
                    strCommand = string.Format("SELECT VaN_VaNID as ID, VaN_Dokument as Dokument FROM CDN.VatNag Where VaN_PitKasowy={0} And Van_VaNID In ({1}) Order By Van_VaNID", wartoscPITUKasowego.ToString(), string.Join(",", sortedIds.Select(w => w.ToInt().ToString())));
                    break;
                case (int)TypDokumentu.EwidDodatkowa:
                    strCommand = string.Format("SELECT EDN_EDNID as ID, EDN_NumerPelny as Dokument FROM CDN.EwidDodNag Where EDN_PitKasowy={0} And EDN_EDNID In ({1}) Order By EDN_EDNID", wartoscPITUKasowego.ToString(), string.Join(",", sortedIds.Select(w => w.ToInt().ToString())));
                    break;
            }

            ADODB.Recordset rsR = OptimaContext.Instance.Data.SqlUtils.GetSqlRecordset(strCommand, false);
            if (rsR.RecordCount == 0)
            {
                return null;
            }

            // The result follows the order of sortedIds, not the SQL ORDER BY: each id is looked
            // up by applying an ADO Filter, and it is kept only when exactly one row matches. If
            // both 7 and 3 match, the result is [7, 3]. A duplicated input id yields a duplicated
            // entry.
            IList<DokumentIDINazwa> lList = new List<DokumentIDINazwa>();

            foreach (object wSortedId in sortedIds)
            {
                rsR.Filter = String.Format("ID = {0}", wSortedId.ToInt());
                if (rsR.RecordCount == 1)
                {
                    lList.Add(new DokumentIDINazwa(rsR.Fields["ID"].Value.ToInt(), rsR.Fields["Dokument"].Value.ToString()));
                }
            }
            return lList.ToArray<DokumentIDINazwa>();
        }

        /// <summary>
        /// Metoda księguje wybrane obiekty.
        /// Jeśli czyPytac jest true a licencja admina nie pozwala na pytania to zostaniemy
        /// zapytani ogólnym pytaniem czy chcemy włączyć automatyczne księgowanie. Jeśli
        /// czyPytac jest false to taki pytanie się nie wyświetli.
        /// 
        /// Powód istnienia tego parametru jest taki, jeśli kilkanaście razy wysyłamy zapytanie
        /// czy zmienić ustawienia automatycznego księgowania to najlepiej żeby pobrał je za 
        /// pierwszym razem i pozostałe metody wywoływały mu się z parametrem czyPytac ustawionym
        /// na false.
        /// </summary>
        public int Ksieguj(int[] IDs, int dokTyp, string paramName, DateTime dataOpe, string waluta, bool czyPytac = true)
        {
            // Every early exit returns this -1; it changes only after the COM posting call
            // returns.
            int res = -1;

            //w odział nie może (B81251)
            if (OptimaContext.Instance.ConfigAccess.OOddzialowa)
            {
                //odziały nie mogą księgować
                return res;
            }

            if (!OptimaContext.Instance.LicenseManager.HasLicense(License.Ksiegowosc))
            {
                return res;
            }

            int rodzKsieg = OptimaContext.Instance.Ksiegowosc.RodzajKsi;

            if (rodzKsieg == 3) //brak księgi
                return res;

            // An exception thrown by any permission lookup in this block is logged and ends the
            // call with -1.
            try
            {
                // Bookkeeping kind 2 is checked against the KPR permission table, and every other
                // kind (1 here, since 3 has already returned) against the RKR table. A document
                // type missing from the table's switch is refused.
                if (rodzKsieg == 2) //PK
                {
                    OptimaContext.Instance.LoginData.HasPermission(ProcedureId.AccountancyAccountingAutoStorno);
                    if (!CzyUprawnienia_KsiegowanieKPR((TypDokumentu)dokTyp))
                    {
                        return res;
                    }
                }
                else
                {
                    OptimaContext.Instance.LoginData.HasPermission(ProcedureId.AccountancyAccountancyAutoStorno);
                    if (!CzyUprawnienia_KsiegowanieRKR((TypDokumentu)dokTyp))
                    {
                        return res;
                    }
                }
            }
            catch (Exception e)
            {
                sLog.Error(e.Message, e);
                return res;
            }
            if (string.IsNullOrEmpty(paramName))
            {
                return res;
            }
            // Runs before the flag checks below on purpose: if the admin accepts the prompt,
            // AutomatyczneKsiegowanie and the per-type flags are already set when they are read.
            UstawAutomatczneKsiegowanieNaTak(rodzKsieg, paramName, czyPytac);

            //jest włączone automatyczne księgowanie?
            if (!OptimaContext.Instance.ConfigAccess.GetBoolValue("AutomatyczneKsiegowanie"))
            {
                return res;
            }

            //jest włączona dana opcja księgowania
            if (OptimaContext.Instance.ConfigAccess.GetBoolValue(paramName) == false)
            {
                return res;
            }

            // Blocks only when none of the selected ids has cash-PIT 0 and exactly one has 1. For
            // example, a single VAT document with VaN_PitKasowy=1 shows a message naming it and
            // returns -1. With two flagged documents and no unflagged one, posting goes on.
            if (CzyToTypDokumentowDlaKtorychMaBycBlokada(dokTyp))
            {
                var sortedIDs = IDs.Cast<object>().ToArray();      
                DokumentIDINazwa[] sortedIDsWithoutPitKsiegowy = UstalKtoreDokumentyMajaPITKasowyOWartosci(sortedIDs, 0, dokTyp); 
                DokumentIDINazwa[] sortedIDsWithPitKsiegowy = UstalKtoreDokumentyMajaPITKasowyOWartosci(sortedIDs, 1, dokTyp);

                if (sortedIDsWithoutPitKsiegowy == null && sortedIDsWithPitKsiegowy != null && sortedIDsWithPitKsiegowy.Length == 1)
                {
                    MessageParameterDictionary par = new MessageParameterDictionary();
                    par.Add("1", sortedIDsWithPitKsiegowy[0].nazwa);
                    OptimaMessage osMes = OptimaContext.Instance.MessageManager.GetMessage(OptimaMessageId.KsiegowanieBladHandlowyZPITKasowymKSH, par);
                    osMes.NotShowRegistry = true;
                    osMes.Type = MessageType.Information;
                    OptimaContext.Instance.MessageShower.ShowMessage(osMes);
                    return res;
                }
            }

            // The check comes after the blocking step because IDs[0] is read next; an empty array
            // has already yielded two nulls above, so no message was shown.
            if (IDs.Length == 0)
            {
                return res;
            }

            // Only the first id is tested for the trade-document cash-PIT rule.
            if (PodlegaPitKasowyHandel(IDs[0], dokTyp, rodzKsieg))
            {
                OptimaContext.Instance.MessageShower.ShowMessage(OptimaMessageId.KsiegowanieHandlowyZPITKasowymKSH);
                return res;
            }

            string klasa = rodzKsieg == 2 ? "CDN.SerwisKPR" : "CDN.SerwisRyc";

            dynamic obj = ((IAdoSession)OptimaContext.Instance.LoginData.Login.CreateSession()).CreateObject(klasa, null);
            int dataOpeWConfig = OptimaContext.Instance.ConfigAccess.GetIntValue("DataKsiegowania");
            // DataKsiegowania 1 selects the program's logical today; any other value uses the
            // caller's date, which is DateTime.MinValue from most overloads.
            obj.DataOpe = dataOpeWConfig == 1 ? OptimaContext.Instance.OptimaAccess.GlobalVariables.LogicToday : dataOpe;
            obj.ZaOkres = 1;
            obj.Waluta = waluta;

            try
            {
                // Only fixed-asset history is posted as a batch, sent as a comma-joined list such
                // as "4,7". The returned string is split on commas, and the result is 1 when its
                // first piece is non-empty (say "12,13") and 0 when it is empty. Every other type
                // posts only IDs[0] and returns the object's own result.
                if ((int)TypDokumentu.TrwaleHist == dokTyp)
                {
                    res = !String.IsNullOrEmpty(((string[])obj.KsiegujDokumentySeryjnie(dokTyp, string.Join(",", IDs.Select(w => w.ToString()))).Split(','))[0]) ? 1 : 0;
                }
                else
                {
                    res = obj.KsiegujDokument(dokTyp, IDs[0]);
                }
            }
            catch (COMException e)
            {
                sLog.Error(e.Message, e);
            }
            return res;
        }

        /// <summary>
        /// Returns without prompting when paramName is covered by the matching collective-posting
        /// setting. Otherwise it asks only when czyPytac is true, the user is admin, posting is
        /// licensed and not on a kind 3 setup, and AutomatyczneKsiegowanie is off. A Yes turns on
        /// the master flag and the listed per-type flags.
        /// </summary>
        private void UstawAutomatczneKsiegowanieNaTak(int rodzKsieg, string paramName, bool czyPytac)
        {
            if (paramName.Equals("AutoKEwidDodPrzych") && OptimaContext.Instance.ConfigAccess.GetBoolValue("KsiegowaniaZbiorczeED"))
                return;
            if (paramName.Equals("AutoKRejSprzVAT") && OptimaContext.Instance.ConfigAccess.GetBoolValue("KsiegowaniaZbiorcze"))                           
                return;
            if (paramName.Equals("AutoKRozKurs") || paramName.Equals("AutoKRozKursMW"))
            {
                if (OptimaContext.Instance.ConfigAccess.GetBoolValue("KsiegowaniaZbiorczeRKMW"))
                    return;
            }
            if (czyPytac && OptimaContext.Instance.LoginData.IsAdmin)
            {
                if (MaLiceAut() && !OptimaContext.Instance.ConfigAccess.GetBoolValue("AutomatyczneKsiegowanie"))
                {
                    // Bookkeeping kind 2 gets one prompt text and any other kind the other.
                    OptimaMessageId msgId = rodzKsieg == 2 ? OptimaMessageId.BDAutomaztczneKsieg : OptimaMessageId.BDAutomaztczneKsiegowanieRyc;
                    if (OptimaContext.Instance.MessageShower.ShowMessage(msgId) == ViewResult.Yes)
                    {
                        OptimaContext.Instance.ConfigAccess.SetValue("AutomatyczneKsiegowanie", 1);
                        OptimaContext.Instance.ConfigAccess.SetValue("AutoKAmortyzacje", 1);
                        OptimaContext.Instance.ConfigAccess.SetValue("AutoKDelegacje", 1);
                        OptimaContext.Instance.ConfigAccess.SetValue("AutoKDokWewSprz", 1);
                        OptimaContext.Instance.ConfigAccess.SetValue("AutoKDokWewZak", 1);
                        OptimaContext.Instance.ConfigAccess.SetValue("AutoKEwidDodKoszt", 1);
                        // Flags handled by collective posting are left untouched, matching the
                        // early returns at the top.
                        if (!OptimaContext.Instance.ConfigAccess.GetBoolValue("KsiegowaniaZbiorczeED"))
                            OptimaContext.Instance.ConfigAccess.SetValue("AutoKEwidDodPrzych", 1);
                        OptimaContext.Instance.ConfigAccess.SetValue("AutoKFakSprz", 1);
                        OptimaContext.Instance.ConfigAccess.SetValue("AutoKFakZak", 1);
                        OptimaContext.Instance.ConfigAccess.SetValue("AutoKLikwidacje", 1);
                        OptimaContext.Instance.ConfigAccess.SetValue("AutoKListaPlac", 1);
                        OptimaContext.Instance.ConfigAccess.SetValue("AutoKParagony", 1);
                        if (!OptimaContext.Instance.ConfigAccess.GetBoolValue("KsiegowaniaZbiorcze"))
                            OptimaContext.Instance.ConfigAccess.SetValue("AutoKRejSprzVAT", 1);
                        OptimaContext.Instance.ConfigAccess.SetValue("AutoKRejZakVAT", 1);
                        if (!OptimaContext.Instance.ConfigAccess.GetBoolValue("KsiegowaniaZbiorczeRKMW"))
                        {
                            OptimaContext.Instance.ConfigAccess.SetValue("AutoKRozKurs", 1);
                            OptimaContext.Instance.ConfigAccess.SetValue("AutoKRozKursMW", 1);
                        }
                        OptimaContext.Instance.ConfigAccess.SetValue("AutoKSpisZNat", 1);
                        OptimaContext.Instance.ConfigAccess.SetValue("AutoKTaxFree", 1);
                        OptimaContext.Instance.ConfigAccess.SetValue("AutoKZapisyKB", 1);
                    }
                }
            }
        }

        /// <summary>
        /// Inside Ksieguj this is already true, since Ksieguj returns earlier on kind 3 or a
        /// missing licence.
        /// </summary>
        private bool MaLiceAut()
        {
            return OptimaContext.Instance.Ksiegowosc.RodzajKsi != 3 && OptimaContext.Instance.LicenseManager.HasLicense(License.Ksiegowosc);
        }

        /// <summary>
        /// Per-type read-only permission checks for bookkeeping kind 2. AutoRozlicz and WyplatyNag
        /// pass without a check; types not listed, such as DeklNag, are refused, so Ksieguj returns
        /// -1 for them.
        /// </summary>
        private static bool CzyUprawnienia_KsiegowanieKPR(TypDokumentu dokTyp)
        {
            switch (dokTyp)
            {
                case TypDokumentu.TraNag:
                    return OptimaContext.Instance.LoginData.HasPermission(ProcedureId.AccountancyPCAutoTransact, ActionMode.ReadOnly);
                case TypDokumentu.VatNag:
                    return OptimaContext.Instance.LoginData.HasPermission(ProcedureId.AccountancyPREvid, ActionMode.ReadOnly);
                case TypDokumentu.RemanentNag:
                    return OptimaContext.Instance.LoginData.HasPermission(ProcedureId.AccountancyAutomaticInventory, ActionMode.ReadOnly);
                case TypDokumentu.TrwaleHist:
                    return OptimaContext.Instance.LoginData.HasPermission(ProcedureId.AccountancyAutomaticFixedAssets, ActionMode.ReadOnly);
                case TypDokumentu.BnkRaporty:
                    return OptimaContext.Instance.LoginData.HasPermission(ProcedureId.AccountancyPCBankReports, ActionMode.ReadOnly);
                case TypDokumentu.ListyPlac:
                    return OptimaContext.Instance.LoginData.HasPermission(ProcedureId.AccountancyAutomaticPayrolls, ActionMode.ReadOnly);
                case TypDokumentu.EwidDodatkowa:
                    return OptimaContext.Instance.LoginData.HasPermission(ProcedureId.AccountancyPCAutoTransactAdditionalEvidence, ActionMode.ReadOnly);
                case TypDokumentu.BnkRozKwoty:
                    return OptimaContext.Instance.LoginData.HasPermission(ProcedureId.AccountancyPCBankSettlementAmounts, ActionMode.ReadOnly);
                case TypDokumentu.ZapisyKasowe:
                    return OptimaContext.Instance.LoginData.HasPermission(ProcedureId.AccountancyAutomaticCashRecords, ActionMode.ReadOnly);
                case TypDokumentu.BnkRozKwotyMW:
                    return OptimaContext.Instance.LoginData.HasPermission(ProcedureId.AccountancyPCBankSettlementAmountsCurrencySettle, ActionMode.ReadOnly);
                case TypDokumentu.Delegacje:
                    return OptimaContext.Instance.LoginData.HasPermission(ProcedureId.AccountancyAutomaticDelegation, ActionMode.ReadOnly);
                case TypDokumentu.AutoRozlicz:
                case TypDokumentu.WyplatyNag:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Covers only four types; any other type, including TraNag, is refused under bookkeeping
        /// kind 1.
        /// </summary>
        static private bool CzyUprawnienia_KsiegowanieRKR(TypDokumentu dokTyp)
        {
            switch (dokTyp)
            {
                case TypDokumentu.VatNag:
                    return OptimaContext.Instance.LoginData.HasPermission(ProcedureId.AccountancyAccountancyTransactVatEvid, ActionMode.ReadOnly);
                case TypDokumentu.EwidDodatkowa:
                    return OptimaContext.Instance.LoginData.HasPermission(ProcedureId.AccountancyAccountancyAutoTransactAdditionalEvidence, ActionMode.ReadOnly);
                case TypDokumentu.BnkRozKwoty:
                    return OptimaContext.Instance.LoginData.HasPermission(ProcedureId.AccountancyPCBankSettlementAmounts, ActionMode.ReadOnly);
                case TypDokumentu.BnkRozKwotyMW:
                    return OptimaContext.Instance.LoginData.HasPermission(ProcedureId.AccountancyAccountancyAutoBankSettlementAmountsCurrencySettle, ActionMode.ReadOnly);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Reads RodzajKsiegowosci from config rather than Ksiegowosc.RodzajKsi. Under kind 2 with
        /// KPRID 0, type 301 gives "AutoKFakZak". Under kind 1, type 301 passes In(301, 321) and
        /// gives an empty string. An empty result makes Ksieguj return -1 at its parameter-name
        /// check.
        /// </summary>
        public static string UstalParamNameDlaTraNag(IDokumentHaMag rDokumentHaMag)
        {
            int rodzKsieg = OptimaContext.Instance.ConfigAccess.GetIntValue("RodzajKsiegowosci");

            if (rodzKsieg == 2 && rDokumentHaMag.KPRID > 0)
                return String.Empty;

            if (rodzKsieg == 1)
            {
                if (rDokumentHaMag.RycID > 0)
                    return String.Empty;
                if (rDokumentHaMag.TypDokumentu.In(301, 321))
                    return String.Empty;
            }


            if (rDokumentHaMag.TypDokumentu == 301)
            {
                return "AutoKFakZak";
            }
            return String.Empty;
        }
    }
}
