/*
 * Posts documents selected in a list to the tax book (KPIR) or to the flat-rate register
 * (Ryczalt), and works out whether the list's posting button is always disabled. KPIR and Ryczalt
 * follow the same path. They check the user's permission for the document type, then register a
 * progress callback. Inside that callback they read configuration, split the selected IDs into
 * groups by register, by operation date or month, and by plant, and post each group in one batch
 * or each document one at a time. Helper methods build SQL templates keyed on the document type,
 * fill them with comma-joined IDs, and turn the resulting recordsets into dictionaries that map a
 * grouping key to a comma-separated ID list. Every document the service reports as posted is
 * deselected in the view.
 */
using System.ComponentModel;
using ADODB;
using CDNBase;
using CDNKPRR;
using Optima.Common.Licensing;
using License = Optima.Common.Licensing.License;
using Optima.Common.Logic;
using Optima.Common.Logic.Helpers;
using Optima.Common.Logic.Log;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Optima.Common.View.Common
{
    /// <summary>
    /// Obsługuje szereg logiki zależnej od konfiguracji firmy, wyznaczajacej przyciski aktywne i dostępne
    /// do księgowania. Przenosi logikę z prezenterów widoków list do jednego miejsca. Przyciski są umieszczane
    /// na pasku narzędzi w liście.
    /// </summary>
    public class KsiegujButtonPresenter
    {
        /// <summary>
        /// View that owns the posting button. Documents reported as posted are deselected in it,
        /// and its ParentView hosts the progress window.
        /// </summary>
        private readonly IKsiegujButton _view;

        //zmienna do cachowania wartości mówiącej o tym czy chociaż raz wykonała się metoda IsAlwaysDisabled,
        //w przyciskach listy używana w stopce
        private bool? _isAlwaysDisabled;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="view">Widok z obsługiwanym przyciskiem księgowania</param>
        public KsiegujButtonPresenter(IKsiegujButton view)
        {
            _view = view;
        }

        /// <summary>
        /// Przycisk księgowania zawsze jest wyłączony.
        /// </summary>
        /// <remarks>
        /// Na podstawie wniosków użytkowników bezpośrednich ustalony stan licencji jest buforowany raz oraz
        /// nie wykonuje się wielokrotnie. Dzięki temu odpowiedź jest natychmiastowa. Przy każdorazowym
        /// ustalaniu liczba warunków stanowi o opóźnieniu. Dotyczy to głównie szybkiego dostępu do list
        /// zawierających znacznej liczby wierszy (liczonych w tysiącach) oraz w tym samym czasie włączonych
        /// kolumn w gridzie (ok. 10 itp.).
        /// </remarks>
        public bool IsAlwaysDisabled
        {
            get
            {
                if (_isAlwaysDisabled.HasValue)
                    return _isAlwaysDisabled.Value;
                else
                {
                    // The result is true in any of three cases: the user holds only the analysis
                    // license; RodzajKsi is not 3 and the OfflineBasicAccounting license is
                    // missing; or RodzajKsi is 3 and neither export license is held. Because &&
                    // binds tighter than ||, the last clause is one unit. The value is stored in
                    // the nullable field, so license state that changes later is not seen by this
                    // instance.
                    _isAlwaysDisabled = OptimaContext.LicenseManager.OnlyAnalysisLicense || (OptimaContext.Ksiegowosc.RodzajKsi != 3 && !OptimaContext.LicenseManager.HasLicense(License.OfflineBasicAccounting)) || OptimaContext.Ksiegowosc.RodzajKsi == 3 && !OptimaContext.LicenseManager.HasAnyOfLicense(License.ExportSubiektBasicEnova, License.ExportSubiektGTBasicSell);
                    return _isAlwaysDisabled.Value;
                }
            }
        }

        /// <summary>
        /// Re-reads the singleton on each access, so every member works against the current
        /// context. Inside this class, OptimaContext.X goes through this property.
        /// </summary>
        private OptimaContext OptimaContext
        {
            get { return OptimaContext.Instance; }
        }

        /// <summary>
        /// Posts the selected documents of type dokTyp to the tax book. Documents under cash PIT
        /// are only reported as failures and are never posted. rejestrSprzedazy enables the
        /// collective paths for types 2 and 12. Work runs inside the callback given to
        /// progress.Advise. Any COMException other than ERR_ABORT propagates out of it.
        /// </summary>
        public void KPIR(ISerwisKPR serwis, int dokTyp, KsiegujHelper.DokumentIDINazwa[] listaDokumentowBezKasowegoPITu, KsiegujHelper.DokumentIDINazwa[] listaDokumentowZKasowymPITem, bool rejestrSprzedazy)
        {
            //sprawdzenie czy dokument można księgować 
            if (dokTyp == 15)
            {
                // Type 15 skips the permission check and the progress flow entirely. It goes to
                // the tag helper, which receives the view to act on.
                KsiegujMetkiHelper.SprawdzMetkiDlaKPiR(KsiegujHelper.TypDokumentu.Awansowa, serwis, listaDokumentowBezKasowegoPITu, _view);
                return;
            }

            // A failed check shows a message (NoPermissionAction.Message) and posts nothing.
            if (!PermissionCheck(dokTyp))
                return;

            IAdoSession session = serwis.Session;
            IProgressEvents progress = OptimaContext.LogManager.StartProgressEvents();
            progress.Advise(p =>
            {
                // Attaches the service to the progress events. The finally block detaches it
                // again, even when posting throws.
                serwis.AdviseProgress(progress);
                try
                {
                    int dataKsiegowania = OptimaContext.ConfigAccess.GetIntValue("DataKsiegowania");
                    // With DataKsiegowania set to 1, every posting uses the program's logical
                    // today with period 1. The date grouping below is also skipped, because its
                    // condition excludes 1.
                    if (dataKsiegowania == 1)
                    {
                        serwis.DataOpe = OptimaContext.OptimaAccess.GlobalVariables.LogicToday;
                        serwis.ZaOkres = 1;
                    }

                    // Period values above 2 are clamped to 2. PobierzIDDokumentowOperacjeZaporz
                    // treats 2 as "group by month".
                    if (serwis.ZaOkres > 2)
                        serwis.ZaOkres = 2;

                    // Reads the DataOpe values of the selected documents through the type's query.
                    // The result feeds only the type-2 clause below. It is null for an empty list
                    // or for a type with no query.
                    DateTime? minDataKsiegowaniaZbiorczego = UstawMinDateTime(listaDokumentowBezKasowegoPITu, dokTyp);

                    int ksiegowaniaZbiorcze = OptimaContext.Instance.ConfigAccess.GetIntValue("KsiegowaniaZbiorcze");
                    int ksiegowaniaZbiorczeEd = OptimaContext.Instance.ConfigAccess.GetIntValue("KsiegowaniaZbiorczeED");
                    int ksiegowaniaZbiorczeRKMW = OptimaContext.Instance.ConfigAccess.GetIntValue("KsiegowaniaZbiorczeRKMW");

                    // Collective posting applies to type 2 in a sales register with
                    // KsiegowaniaZbiorcze on and a date before 2026, type 12 in a sales register
                    // with the ED flag on, types 13 and 43 with the RKMW flag on, and always to
                    // types 5 and 7. In every case the list must be non-empty. Example: type 2,
                    // flag 1, date 2025-05-10 goes collective, while the same document dated 2026
                    // falls through to the per-document branch.
                    if (((ksiegowaniaZbiorcze > 0 && dokTyp == 2 && rejestrSprzedazy && minDataKsiegowaniaZbiorczego != null && minDataKsiegowaniaZbiorczego.Value.Year < 2026) ||
                        (ksiegowaniaZbiorczeEd > 0 && dokTyp == 12 && rejestrSprzedazy) ||
                        (ksiegowaniaZbiorczeRKMW > 0 && (dokTyp == 13 || dokTyp == 43)) ||
                        dokTyp == 5 || dokTyp == 7) &&
                        listaDokumentowBezKasowegoPITu != null && listaDokumentowBezKasowegoPITu.Length > 0)
                    {
                        Dictionary<string, string> slownikRejestrID;
                        // Types 2 and 12 are split per register, so one batch never mixes
                        // registers. Other types get a single pseudo-register holding all IDs.
                        if (dokTyp == 2 || dokTyp == 12)
                        {
                            slownikRejestrID = PobierzIDDokumentowZGrupowaniemPoRejestrze(listaDokumentowBezKasowegoPITu, dokTyp);
                        }
                        else
                        {
                            slownikRejestrID = new Dictionary<string, string>();
                            slownikRejestrID.Add("REJESTR", string.Join(",", listaDokumentowBezKasowegoPITu.Select(w => w.ID.ToString())));
                        }

                        foreach (KeyValuePair<string, string> rejestrSIds in slownikRejestrID)
                        {
                            Dictionary<DateTime, string> listaIdy;
                            // Splits a register's IDs by operation date, or by month when ZaOkres
                            // is 2, when the date setting is 3 or 5, for RKMW types, or for types
                            // 12 and 5. Type 7 and setting 1 never split and keep the service's
                            // current DataOpe as the only key.
                            if (dataKsiegowania != 1 && dokTyp != 7 &&
                                (dataKsiegowania == 3 ||
                                dataKsiegowania == 5 ||
                                (ksiegowaniaZbiorczeRKMW > 0 && (dokTyp == 13 || dokTyp == 43)) ||
                                dokTyp == 12 || dokTyp == 5))
                            {
                                listaIdy = PobierzIDDokumentowOperacjeZaporz(rejestrSIds.Value.Split(','), serwis.ZaOkres, dokTyp);
                            }
                            else
                            {
                                listaIdy = new Dictionary<DateTime, string>();
                                listaIdy.Add(serwis.DataOpe, rejestrSIds.Value);
                            }

                            foreach (KeyValuePair<DateTime, string> id in listaIdy)
                            {
                                // The service's date must be set before the batch call, because
                                // each date group is posted with its own key as the operation
                                // date.
                                serwis.DataOpe = id.Key;
                                Dictionary<object, string> grupyZak;
                                // In a company with the FirmaWielozakladowa flag set, each date
                                // group is further split by ZakID. Otherwise one group keyed 0
                                // carries all IDs.
                                if (OptimaContext.ConfigAccess.GetBoolValue("FirmaWielozakladowa"))
                                {
                                    grupyZak = PobierzIDDokumentowZGrupowaniemPoZak(dokTyp, id.Value.Split(','));
                                }
                                else
                                {
                                    grupyZak = new Dictionary<object, string> { { 0, id.Value } };
                                }

                                foreach (KeyValuePair<object, string> grupaZak in grupyZak)
                                {
                                    if (dokTyp == 13 || dokTyp == 43)
                                    {
                                        // Types 13 and 43 set the service currency per plant
                                        // group. Mixed currencies yield "*" (see
                                        // WalutaDlaRaportow).
                                        serwis.Waluta = WalutaDlaRaportow(grupaZak.Value, dokTyp == 43);
                                    }
                                    // The batch call returns a comma-separated string. Each item
                                    // that parses as an integer is treated as a posted document ID
                                    // and deselected. Non-numeric items are ignored.
                                    var tym = serwis.KsiegujDokumentySeryjnie(dokTyp, grupaZak.Value).Split(',');
                                    foreach (var x in tym)
                                    {
                                        int iDok;

                                        if (int.TryParse(x, out iDok))
                                            _view.DeselectItem(iDok);
                                    }
                                }
                            }
                        }
                    }
                    else if (dokTyp == 7 || (dokTyp == 5 && listaDokumentowBezKasowegoPITu != null && listaDokumentowBezKasowegoPITu.Length > 1))
                    {
                        if (listaDokumentowBezKasowegoPITu.Length > 0)
                        {
                            var tam = serwis.KsiegujDokumentySeryjnie(dokTyp, String.Join(",", listaDokumentowBezKasowegoPITu.Select(w => w.ID.ToString()))).Split(',');

                            foreach (var x in tam)
                            {
                                int iDok;

                                if (int.TryParse(x, out iDok))
                                    _view.DeselectItem(iDok);
                            }
                        }
                    }
                    else
                    {
                        if ((dokTyp == 13 || dokTyp == 43))
                        {
                            serwis.Waluta = WalutaDlaRaportow(String.Join(",", listaDokumentowBezKasowegoPITu.Select(w => w.ID)), dokTyp == 43);
                        }

                        // Per-document path: a non-zero result from KsiegujDokument counts as
                        // posted and deselects that row. A zero leaves it selected.
                        if (listaDokumentowBezKasowegoPITu != null)
                        {
                            foreach (KsiegujHelper.DokumentIDINazwa dok in listaDokumentowBezKasowegoPITu)
                            {
                                if (serwis.KsiegujDokument(dokTyp, dok.ID) != 0)
                                {
                                    _view.DeselectItem(dok.ID);
                                }
                            }
                        }
                    }

                    // Cash-PIT documents are never posted here. Each one produces a failure
                    // message naming the document and pointing to the cash PIT register.
                    if (listaDokumentowZKasowymPITem != null)
                    {
                        foreach (KsiegujHelper.DokumentIDINazwa doc in listaDokumentowZKasowymPITem)
                        {
                            serwis.ActionFailedPrv(String.Format("Dokument {0} podlega kasowemu PIT. Należy zaksięgować dokument z ewidencji kasowego PIT.", doc.nazwa));
                        }
                    }
                }

                catch (System.Runtime.InteropServices.COMException e)
                {
                    // ERR_ABORT is swallowed so that cancelling the progress window ends posting
                    // quietly. Every other COM error is rethrown after the finally block detaches
                    // progress.
                    if (e.ErrorCode != CommonConst.ERR_ABORT)
                        throw;
                }
                finally
                {
                    serwis.UnAdviseProgress();
                }
            });
            // Called after the callback is registered, with the view's parent as owner of the
            // progress window.
            OptimaContext.LogManager.OpenProgress(progress, _view.ParentView);
        }

        /// <summary>
        /// Maps the document type to the procedure whose Edit right is required. Missing rights
        /// show a message and return false. Any type not listed, such as 5, passes without a check.
        /// </summary>
        private bool PermissionCheck(int dokTyp)
        {
            switch (dokTyp)
            {
                case 1:
                    if (!OptimaContext.LoginData.HasPermission(ProcedureId.KPIR_KsiegowaniePrzesuniec, ActionMode.Edit, NoPermissionAction.Message))
                        return false;
                    break;
                //rejestr sprzedazy
                case 2:
                    if (!OptimaContext.LoginData.HasPermission(ProcedureId.KPIR_KsiegowanieVAT, ActionMode.Edit, NoPermissionAction.Message))
                        return false;
                    break;
                case 7:
                    if (!OptimaContext.LoginData.HasPermission(ProcedureId.KPIR_KsiegowanieAmortyzacji, ActionMode.Edit, NoPermissionAction.Message))
                        return false;
                    break;
                case 9:
                    if (!OptimaContext.LoginData.HasPermission(ProcedureId.KPIR_KsiegowanieSprzedazyRyczaltowej, ActionMode.Edit, NoPermissionAction.Message))
                        return false;
                    break;
                case 10:
                    if (!OptimaContext.LoginData.HasPermission(ProcedureId.KPIR_KsiegowanieDRASkladkowegoPZandRZ, ActionMode.Edit, NoPermissionAction.Message))
                        return false;
                    break;
                case 12:
                    if (!OptimaContext.LoginData.HasPermission(ProcedureId.KPIR_KsiegowanieElektrycznychDokandAwizZW20_046, ActionMode.Edit, NoPermissionAction.Message))
                        return false;
                    break;
                case 13:
                    if (!OptimaContext.LoginData.HasPermission(ProcedureId.KPIR_KsiegowanieRKMW, ActionMode.Edit, NoPermissionAction.Message))
                        return false;
                    break;
                case 43:
                    if (!OptimaContext.LoginData.HasPermission(ProcedureId.KPIR_KsiegowanieRaportowKasowychWielowalutowych, ActionMode.Edit, NoPermissionAction.Message))
                        return false;
                    break;
                case 4:
                    if (!OptimaContext.LoginData.HasPermission(ProcedureId.KPIR_KsiegowanieDefinicjiPodatkuPITEPTE18_051, ActionMode.Edit, NoPermissionAction.Message))
                        return false;
                    break;
                case 108:
                    if (!OptimaContext.LoginData.HasPermission(ProcedureId.DelegacjeZagraniczne_ksiegowanieSCDelegacji, ActionMode.Edit, NoPermissionAction.Message))
                        return false;
                    break;
                case 14:
                    if (!OptimaContext.LoginData.HasPermission(ProcedureId.KPIR_KsiegowaniePowiazaniaPoKsietDokKsi, ActionMode.Edit, NoPermissionAction.Message))
                        return false;
                    break;
            }

            return true;
        }

        /// <summary>
        /// Returns null for a null or empty list, or when the type has no template in
        /// PobierzNazweTabeliDlaTypu (for example type 9). Otherwise it runs the template with the
        /// comma-joined IDs and folds the DataOpe column of all rows into one value.
        /// </summary>
        private DateTime? UstawMinDateTime(KsiegujHelper.DokumentIDINazwa[] dokumenty, int dokTyp)
        {

            if (dokumenty == null || !dokumenty.Any())
                return null;

            var nazwaTable = PobierzNazweTabeliDlaTypu(dokTyp);
            if (string.IsNullOrEmpty(nazwaTable))
            {
                return null;
            }

            // The template's {0} placeholder receives the IDs. For ids 5 and 8 and type 2, the
            // query becomes "... WHERE VaN_VaNID IN (5,8)".
            var sql = string.Format(nazwaTable, string.Join(",", dokumenty.Select(w => w.ID.ToString())));

            var xlRs = OptimaContext.Instance.Data.SqlUtils.GetSqlRecordset(sql);

            DateTime? minDate = null;

            // BOF on a freshly opened recordset means no rows, so the loop is skipped and null is
            // returned.
            if (!xlRs.BOF)
            {
                while (!xlRs.EOF)
                {
                    DateTime dt = Convert.ToDateTime(xlRs.Fields["DataOpe"].Value);
                    if (minDate == null || dt > minDate.Value)
                    {
                        minDate = dt;
                    }

                    xlRs.MoveNext();
                }
            }

            return minDate;
        }

        /// <summary>
        /// Returns a dictionary from operation date to a comma-separated ID list. With period 2,
        /// dates are cut to the first of their month. ids are the string pieces of an earlier comma
        /// join, inserted unchanged into the SQL.
        /// </summary>
        private Dictionary<DateTime, string> PobierzIDDokumentowOperacjeZaporz(string[] ids, int zaOkres, int dokTyp)
        {
            // Type 5 is always grouped by month, whatever period the service holds.
            if (dokTyp == 5)
                zaOkres = 2;

            var returnValue = new Dictionary<DateTime, string>();

            string sql = string.Format(PobierzNazweTabeliDlaTypu(dokTyp), string.Join(",", ids.Select(w => w.ToString())));

            var xlRs = OptimaContext.Instance.Data.SqlUtils.GetSqlRecordset(sql);
            if (!xlRs.BOF)
            {
                while (!xlRs.EOF)
                {
                    DateTime dataOpe = Convert.ToDateTime(xlRs.Fields["DataOpe"].Value);
                    if (zaOkres == 2)
                    {
                        // Example: rows 11 on 2024-03-05 and 12 on 2024-03-20 with period 2 both
                        // map to 2024-03-01 and give the entry "11,12". With period 1 they stay as
                        // two entries.
                        dataOpe = new DateTime(dataOpe.Year, dataOpe.Month, 1);
                    }

                    // Rows with an existing key append ",ID", so the value stays a comma list in
                    // the order the recordset returns the rows.
                    if (returnValue.ContainsKey(dataOpe))
                    {
                        returnValue[dataOpe] = returnValue[dataOpe] + "," + xlRs.Fields["DokID"].Value.ToString();
                    }
                    else
                    {
                        returnValue.Add(dataOpe, xlRs.Fields["DokID"].Value.ToString());
                    }

                    xlRs.MoveNext();
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Groups document IDs by the REJESTR column. A null list yields an empty dictionary, and
        /// the caller's loop then posts nothing. Only types 2 and 12 have a query.
        /// </summary>
        private Dictionary<string, string> PobierzIDDokumentowZGrupowaniemPoRejestrze(KsiegujHelper.DokumentIDINazwa[] dokumenty, int dokTyp)
        {
            var returnValue = new Dictionary<string, string>();

            if (dokumenty == null)
                return returnValue;

            string sql = string.Format(PobierzSQLDokumentowZGrupowaniemPoRejestrze(dokTyp), string.Join(",", dokumenty.Select(w => w.ID.ToString())));

            var xlRs = OptimaContext.Instance.Data.SqlUtils.GetSqlRecordset(sql);
            if (!xlRs.BOF)
            {
                while (!xlRs.EOF)
                {
                    // The register value is used as text. Two documents with the same register
                    // name fall into one group even if they were selected apart.
                    var rejestr = xlRs.Fields["REJESTR"].Value.ToString();

                    if (returnValue.ContainsKey(rejestr))
                    {
                        returnValue[rejestr] = returnValue[rejestr] + "," + xlRs.Fields["DokID"].Value.ToString();
                    }
                    else
                    {
                        returnValue.Add(rejestr, xlRs.Fields["DokID"].Value.ToString());
                    }

                    xlRs.MoveNext();
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Returns an empty template for every type except 2 and 12. The callers only reach it for
        /// those two types.
        /// </summary>
        private string PobierzSQLDokumentowZGrupowaniemPoRejestrze(int dokTyp)
        {
            var returnValue = string.Empty;

            switch (dokTyp)
            {
                case 2:
                    returnValue = "SELECT VaN_VaNID As DokID, VaN_Rejestr As REJESTR FROM CDN.VatNag WHERE VaN_VaNID IN ({0})";
                    break;
                case 12:
                    returnValue = "SELECT EDN_EDNID As DokID, EDN_Rejestr As REJESTR FROM CDN.EwidDodNag WHERE EDN_EDNID IN ({0})";
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Despite the name, returns a full SQL template with DokID and DataOpe columns. {0} takes
        /// the IDs. Which date column serves as DataOpe depends on the type and on the
        /// DataKsiegowania setting. Types without a case get an empty string.
        /// </summary>
        private string PobierzNazweTabeliDlaTypu(int dokTyp)
        {
            var returnValue = string.Empty;

            // Read on every call, so a settings change takes effect on the next posting without
            // restarting.
            var dataKsiegowania = OptimaContext.Instance.ConfigAccess.GetIntValue("DataKsiegowania");
            switch (dokTyp)
            {
                case 2:
                    returnValue = "SELECT VaN_VaNID AS DokID, VaN_DataOpe AS DataOpe FROM CDN.VatNag WHERE VaN_VaNID IN ({0})";
                    break;
                case 5:
                    if (dataKsiegowania == 3 ||
                        dataKsiegowania == 4)
                    {
                        // Settings 3 and 4 take the payout date. Any other setting derives the
                        // date from WyN_RokMies below.
                        returnValue = "SELECT WyN_WyNID AS DokID, WyN_DataWyp AS DataOpe FROM CDN.WyplatyNag WHERE WyN_WyNID IN ({0})";
                    }
                    else
                    {
                        // WyN_RokMies holds year*100+month. Example: 202403 gives DateAdd(year,
                        // 124, 0) = 2024-01-01 (day 0 is 1900-01-01 in SQL Server), then plus 2
                        // months = 2024-03-01.
                        returnValue = "SELECT WyN_WyNID AS DokID,  DateAdd(month, WyN_RokMies % 100-1, DateAdd(year,WyN_RokMies/100-1900,0)) AS DataOpe FROM CDN.WyplatyNag WHERE WyN_WyNID IN ({0})";
                    }
                    break;
                case 7:
                    returnValue = "SELECT SrH_SrHID AS DokID, SrH_DataOpe AS DataOpe FROM CDN.TrwaleHist WHERE SrH_SrHID IN ({0})";
                    break;
                case 12:
                    // Type 12 uses the operation date for settings 3 and 5, the document date for
                    // 4, and the issue date for all others.
                    switch (dataKsiegowania)
                    {
                        case 3:
                        case 5:
                            returnValue = "SELECT EDN_EDNID AS DokID, EDN_DataOpe AS DataOpe FROM CDN.EwidDodNag WHERE EDN_EDNID IN ({0})";
                            break;
                        case 4:
                            returnValue = "SELECT EDN_EDNID AS DokID, EDN_DataDok AS DataOpe FROM CDN.EwidDodNag WHERE EDN_EDNID IN ({0})";
                            break;
                        default:
                            returnValue = "SELECT EDN_EDNID AS DokID, EDN_DataWys AS DataOpe FROM CDN.EwidDodNag WHERE EDN_EDNID IN ({0})";
                            break;
                    }
                    break;
                case 13:
                    returnValue = "SELECT BRK_BRKID AS DokID, BRK_DataDok AS DataOpe FROM CDN.BnkRozKwoty WHERE BRK_BRKID IN ({0})";
                    break;
                case 43:
                    returnValue = "SELECT BRKMW_BRKMWID AS DokID, BRKMW_DataDok AS DataOpe FROM CDN.BnkRozKwotyMW WHERE BRKMW_BRKMWID IN ({0})";
                    break;
            }

            return returnValue;
        }
        /// <summary>
        /// Public query for callers: true when the selected documents span more than one month (or,
        /// for type 5 with settings other than 3 and 4, more than one RokMies value), so posting
        /// would split by date. False for setting 1, a null list, unsupported types, or when the
        /// relevant collective flag is off.
        /// </summary>
        [Localizable(false)]
        public bool UstalCzyGrupowacPoDacieOperacji(int dokTyp, KsiegujHelper.DokumentIDINazwa[] IDs)
        {
            var dataKsiegowania = OptimaContext.Instance.ConfigAccess.GetIntValue("DataKsiegowania");

            //jako data ksiegowania została wybrana data w firmie
            //lub nie przekazano listy dokumentów
            if (dataKsiegowania == 1 || IDs == null)
                return false;

            var sql = string.Empty;
            switch (dokTyp)
            {
                case 2:
                    // Type 2 checks only with settings 3 or 5 and KsiegowaniaZbiorcze on. The
                    // query also keeps only VAN_Typ 2 rows.
                    if (dataKsiegowania == 3 || dataKsiegowania == 5)
                    {
                        if (OptimaContext.Instance.ConfigAccess.GetIntValue("KsiegowaniaZbiorcze") > 0)
                        {
                            sql = string.Format(
                                "SELECT MAX(VaN_DataOpe) DataOpe FROM CDN.VatNag WHERE VaN_VaNID IN ({0}) AND VAN_Typ = 2 GROUP BY YEAR(VaN_DataOpe), MONTH(VaN_DataOpe)",
                                string.Join(",", IDs.Select(w => w.ID.ToString()))
                            );
                        }


                    }
                    break;
                case 5:
                    if (dataKsiegowania == 3 || dataKsiegowania == 4)
                    {
                        // One row per year and month. Example: payouts on 2024-02-28 and
                        // 2024-03-01 give two rows, so the method returns true.
                        sql = string.Format(
                            "SELECT MAX(WyN_DataWyp) DataWyp FROM CDN.WyplatyNag WHERE WyN_WyNID IN ({0}) GROUP BY YEAR(WyN_DataWyp), MONTH(WyN_DataWyp)",
                            string.Join(",", IDs.Select(w => w.ID.ToString()))
                        );
                    }
                    else
                    {
                        sql = string.Format(
                           "SELECT MAX(WyN_RokMies) RokMies FROM CDN.WyplatyNag WHERE WyN_WyNID IN ({0}) GROUP BY WyN_RokMies",
                           string.Join(",", IDs.Select(w => w.ID.ToString()))
                        );
                    }
                    break;
                case 12:
                    // Type 12 mirrors the date-column choice of PobierzNazweTabeliDlaTypu and
                    // filters on EDN_Typ 101.
                    if (OptimaContext.Instance.ConfigAccess.GetIntValue("KsiegowaniaZbiorczeED") > 0)
                    {
                        switch (dataKsiegowania)
                        {
                            case 3:
                            case 5:
                                sql = string.Format(
                                    "SELECT MAX(EDN_DataOpe) DataOpe FROM CDN.EwidDodNag WHERE EDN_EDNID IN ({0}) AND EDN_Typ = 101 GROUP BY YEAR(EDN_DataOpe), MONTH(EDN_DataOpe)",
                                    string.Join(",", IDs.Select(w => w.ID.ToString()))
                                );
                                break;
                            case 4:
                                sql = string.Format(
                                   "SELECT MAX(EDN_DataDok) DataDok FROM CDN.EwidDodNag WHERE EDN_EDNID IN ({0}) AND EDN_Typ = 101 GROUP BY YEAR(EDN_DataDok), MONTH(EDN_DataDok)",
                                   string.Join(",", IDs.Select(w => w.ID.ToString()))
                                );
                                break;
                            default:
                                sql = string.Format(
                                   "SELECT MAX(EDN_DataWys) DataWys FROM CDN.EwidDodNag WHERE EDN_EDNID IN ({0}) AND EDN_Typ = 101 GROUP BY YEAR(EDN_DataWys), MONTH(EDN_DataWys)",
                                   string.Join(",", IDs.Select(w => w.ID.ToString()))
                                );
                                break;
                        }

                    }
                    break;
                case 13:
                    if (OptimaContext.Instance.ConfigAccess.GetIntValue("KsiegowaniaZbiorczeRKMW") > 0)
                    {
                        sql = string.Format(
                                "SELECT MAX(BRK_DataDok) DataOpe FROM CDN.BnkRozKwoty WHERE BRK_BRKID IN ({0}) GROUP BY YEAR(BRK_DataDok), MONTH(BRK_DataDok)",
                                string.Join(",", IDs.Select(w => w.ID.ToString()))
                            );
                    }
                    break;
                case 43:
                    if (OptimaContext.Instance.ConfigAccess.GetIntValue("KsiegowaniaZbiorczeRKMW") > 0)
                    {
                        sql = string.Format(
                                  "SELECT MAX(BRKMW_DataDok) DataOpe FROM CDN.BnkRozKwotyMW WHERE BRKMW_BRKMWID IN ({0}) GROUP BY YEAR(BRKMW_DataDok), MONTH(BRKMW_DataDok)",
                                  string.Join(",", IDs.Select(w => w.ID.ToString()))
                              );
                    }
                    break;
                default:
                    return false;
            }

            // An empty query means no branch above applied, for example type 2 with setting 4, and
            // the answer is false.
            if (string.IsNullOrEmpty(sql))
                return false;

            var xlRs = OptimaContext.Instance.Data.SqlUtils.GetSqlRecordset(sql);
            // More than one grouped row means more than one month. A null recordset or a single
            // row returns false.
            if (xlRs != null && xlRs.RecordCount > 1)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Groups IDs by plant (ZakID), with NULL mapped to 0. The table prefix comes from the
        /// type, and unknown types fall back to the VatNag table.
        /// </summary>
        [Localizable(false)]
        private Dictionary<object, string> PobierzIDDokumentowZGrupowaniemPoZak(int dokTyp, string[] ids)
        {
            var returnValue = new Dictionary<object, string>();
            if (ids == null)
                return returnValue;

            var kolumna = string.Empty;
            var table = string.Empty;

            switch (dokTyp)
            {
                case 2:
                    kolumna = "VaN";
                    table = "VatNag";
                    break;
                case 5:
                    kolumna = "WyN";
                    table = "WyplatyNag";
                    break;
                case 7:
                    kolumna = "SrH";
                    table = "TrwaleHist";
                    break;
                case 12:
                    kolumna = "EDN";
                    table = "EwidDodNag";
                    break;
                case 13:
                    kolumna = "BRK";
                    table = "BnkRozKwoty";
                    break;
                case 43:
                    kolumna = "BRKMW";
                    table = "BnkRozKwotyMW";
                    break;
                default:
                    kolumna = "VaN";
                    table = "VatNag";
                    break;
            }


            // Example for type 13: "SELECT BRK_BRKID AS DokID, ISNULL(BRK_ZakID, 0) ZakID FROM
            // CDN.BnkRozKwoty WHERE BRK_BRKID IN (3,4)". {0} is used twice, once as the column
            // prefix and once inside the ID column name.
            string sql = string.Format("SELECT {0}_{0}ID AS DokID, ISNULL({0}_ZakID, 0) ZakID FROM CDN.{1} WHERE {0}_{0}ID IN ({2})", kolumna, table,
                string.Join(",", ids));

            // Unlike the other helpers, this opens its own session and a client-side keyset
            // recordset instead of going through SqlUtils.
            var xlCmd = OptimaContext.Instance.OptimaAccess.CreateSession();
            var xlCn = xlCmd.Connection;

            var xlRs = new ADODB.Recordset();

            xlRs.ActiveConnection = xlCn;
            xlRs.CursorLocation = CursorLocationEnum.adUseClient;
            xlRs.Open(sql, xlCn, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockBatchOptimistic, (int)CommandTypeEnum.adCmdText);

            if (!xlRs.BOF)
            {
                while (!xlRs.EOF)
                {
                    // The key is the field's boxed value, so lookups rely on Equals of that value.
                    // Plant 7 appearing twice appends to one entry.
                    if (returnValue.ContainsKey(xlRs.Fields["ZakID"].Value))
                    {
                        returnValue[xlRs.Fields["ZakID"].Value] = returnValue[xlRs.Fields["ZakID"].Value] + "," + xlRs.Fields["DokID"].Value.ToString();
                    }
                    else
                    {
                        returnValue.Add(xlRs.Fields["ZakID"].Value, xlRs.Fields["DokID"].Value.ToString());
                    }

                    xlRs.MoveNext();
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Returns the single currency shared by the given report IDs, "*" when more than one
        /// currency occurs, or an empty string when no row matches. The flag selects the
        /// multi-currency table.
        /// </summary>
        [Localizable(false)]
        private string WalutaDlaRaportow(string ids, bool isMultiCurrenyCashSheets = false)
        {
            var returnValue = string.Empty;

            var _sqlWaluta = isMultiCurrenyCashSheets ? "SELECT BRKMW_Waluta AS Waluta FROM CDN.BnkRozKwotyMW WHERE BRKMW_BRKMWID IN ({0}) GROUP BY BRKMW_Waluta" : "SELECT BRK_Waluta AS Waluta FROM CDN.BnkRozKwoty WHERE BRK_BRKID IN ({0}) GROUP BY BRK_Waluta";
            _sqlWaluta = string.Format(_sqlWaluta, ids);

            var xlRsWaluta = OptimaContext.Instance.Data.SqlUtils.GetSqlRecordset(_sqlWaluta);
            if (!xlRsWaluta.BOF)
            {
                xlRsWaluta.MoveFirst();

                // The query groups by currency, so the row count equals the number of distinct
                // currencies.
                returnValue = xlRsWaluta.RecordCount > 1 ? "*" : xlRsWaluta.Fields["Waluta"].Value.ToString();
            }

            return returnValue;
        }
        /// <summary>
        /// Template that returns the IDs of documents whose rate column is not 7. For type 12 the
        /// rate comes from the extra amounts if present, otherwise from the category. Ryczalt posts
        /// these IDs as the first batch.
        /// </summary>
        [Localizable(false)]
        private string PobierzSQLCzyIstniejeKsiegowanieZbiorczeJPK(int dokTyp)
        {
            var returnValue = string.Empty;

            switch (dokTyp)
            {
                case 2:
                    returnValue = "SELECT VaN_VaNID AS ID FROM CDN.VatNag LEFT OUTER JOIN CDN.VatTab ON VaN_VaNID = VaT_VaNID WHERE VaN_VaNID IN ({0}) AND VaT_KolumnaRYC <> 7 GROUP BY VaN_VaNID";
                    break;
                case 12:
                    returnValue = "SELECT EDN_EDNID AS ID FROM CDN.EwidDodNag LEFT OUTER JOIN CDN.KwotyDodatkowe ON Kdd_DokumentID = EDN_EDNID LEFT OUTER JOIN CDN.Kategorie ON Kat_KatID = EDN_KatID WHERE ((Kdd_DokumentTyp = 12 AND Kdd_Wartosc1 <> 7) OR (NOT EXISTS(SELECT Kdd_KddID FROM CDN.KwotyDodatkowe WHERE Kdd_DokumentID = EDN_EDNID AND Kdd_DokumentTyp = 12) AND Kat_KolumnaRycz <> 7)) AND  EDN_EDNID IN ({0}) GROUP BY EDN_EDNID";
                    break;
                case 13:
                    returnValue = "SELECT BRK_BRKID AS ID FROM CDN.BnkRozKwoty WHERE BRK_KolumnaRyc <> 7 AND BRK_BRKID IN ({0})";
                    break;
                case 43:
                    returnValue = "SELECT BRKMW_BRKMWID AS ID FROM CDN.BnkRozKwotyMW WHERE BRKMW_KolumnaRyc <> 7 AND BRKMW_BRKMWID IN ({0})";
                    break;
            }
            return returnValue;
        }
        /// <summary>
        /// Template with two placeholders: {0} takes the IDs and {1} the rate column value. It
        /// returns each matching document's ID and full number for the error message.
        /// </summary>
        [Localizable(false)]
        private string PobierzSQLSprawdzenieStawkiPodatkuNalezyDokumentu(int dokTyp)
        {
            var returnValue = string.Empty;

            switch (dokTyp)
            {
                case 2:
                    returnValue = "SELECT VaN_VaNID AS ID, VaN_Dokument AS Nazwa FROM CDN.VatNag LEFT OUTER JOIN CDN.VatTab ON VaN_VaNID = VaT_VaNID WHERE VaN_VaNID IN ({0}) AND VaT_KolumnaRYC = {1} GROUP BY VaN_VaNID, VaN_Dokument";
                    break;
                case 12:
                    returnValue = "SELECT EDN_EDNID AS ID, EDN_NumerPelny AS Nazwa FROM CDN.EwidDodNag LEFT OUTER JOIN CDN.KwotyDodatkowe ON Kdd_DokumentID = EDN_EDNID LEFT OUTER JOIN CDN.Kategorie ON Kat_KatID = EDN_KatID WHERE ((Kdd_DokumentTyp = 12 AND Kdd_Wartosc1 = {1}) OR (NOT EXISTS(SELECT Kdd_KddID FROM CDN.KwotyDodatkowe WHERE Kdd_DokumentID = EDN_EDNID AND Kdd_DokumentTyp = 12) AND Kat_KolumnaRycz = {1})) AND EDN_EDNID IN ({0}) GROUP BY EDN_EDNID, EDN_NumerPelny";
                    break;
                case 13:
                    returnValue = "SELECT BRK_BRKID AS ID, BRK_NumerPelny AS Nazwa FROM CDN.BnkRozKwoty WHERE BRK_KolumnaRyc = {1} AND BRK_BRKID IN ({0}) GROUP BY BRK_BRKID, BRK_NumerPelny";
                    break;
                case 43:
                    returnValue = "SELECT BRKMW_BRKMWID AS ID, BRKMW_NumerPelny AS Nazwa FROM CDN.BnkRozKwotyMW WHERE BRKMW_KolumnaRyc = {1} AND BRKMW_BRKMWID IN ({0}) GROUP BY BRKMW_BRKMWID, BRKMW_NumerPelny";
                    break;
            }
            return returnValue;
        }
        /// <summary>
        /// Posts the selected documents to the flat-rate register. It follows the same steps as
        /// KPIR, with these differences: collective posting covers only types 2, 12, 13 and 43;
        /// date grouping has no type-5 or type-7 rules; and before each date group is posted, its
        /// documents are checked for rates that are not allowed in that year.
        /// </summary>
        public void Ryczalt(ISerwisRyc serwis, int dokTyp, KsiegujHelper.DokumentIDINazwa[] listaDokumentowBezKasowegoPITu, KsiegujHelper.DokumentIDINazwa[] listaDokumentowZKasowymPITem, bool rejestrSprzedazy)
        {
            if (dokTyp == 15)
            {
                // As in KPIR, type 15 is routed to the tag check for this register and nothing
                // else runs.
                KsiegujMetkiHelper.SprawdzMetkiDlaRyczaltu(KsiegujHelper.TypDokumentu.Awansowa, serwis, listaDokumentowBezKasowegoPITu, _view);
                return;
            }

            if (!PermissionCheckRyczalt(dokTyp))
                return;

            IAdoSession session = serwis.Session;
            IProgressEvents progress = OptimaContext.LogManager.StartProgressEvents();
            progress.Advise(p =>
            {
                serwis.AdviseProgress(progress);
                try
                {
                    int dataKsiegowania = OptimaContext.ConfigAccess.GetIntValue("DataKsiegowania");
                    if (dataKsiegowania == 1)
                    {
                        serwis.DataOpe = OptimaContext.OptimaAccess.GlobalVariables.LogicToday;
                        serwis.ZaOkres = 1;
                    }

                    if (serwis.ZaOkres > 2)
                        serwis.ZaOkres = 2;

                    DateTime? minDataKsiegowaniaZbiorczego = UstawMinDateTime(listaDokumentowBezKasowegoPITu, dokTyp);

                    int ksiegowaniaZbiorcze = OptimaContext.Instance.ConfigAccess.GetIntValue("KsiegowaniaZbiorcze");
                    int ksiegowaniaZbiorczeEd = OptimaContext.Instance.ConfigAccess.GetIntValue("KsiegowaniaZbiorczeED");
                    int ksiegowaniaZbiorczeRKMW = OptimaContext.Instance.ConfigAccess.GetIntValue("KsiegowaniaZbiorczeRKMW");


                    // Without a matching collective flag, including type 2 dated 2026 or later,
                    // the code goes to the per-document else branch.
                    if ((ksiegowaniaZbiorcze > 0 && dokTyp == 2 && rejestrSprzedazy && minDataKsiegowaniaZbiorczego != null && minDataKsiegowaniaZbiorczego.Value.Year < 2026) ||
                        (ksiegowaniaZbiorczeEd > 0 && dokTyp == 12 && rejestrSprzedazy) ||
                        (ksiegowaniaZbiorczeRKMW > 0 && (dokTyp == 13 || dokTyp == 43)))
                    {
                        if (listaDokumentowBezKasowegoPITu != null && listaDokumentowBezKasowegoPITu.Length > 0)
                        {
                            Dictionary<string, string> slownikRejestrID;
                            if (dokTyp == 2 || dokTyp == 12)
                            {
                                slownikRejestrID = PobierzIDDokumentowZGrupowaniemPoRejestrze(listaDokumentowBezKasowegoPITu, dokTyp);
                            }
                            else
                            {
                                slownikRejestrID = new Dictionary<string, string>();
                                slownikRejestrID.Add("REJESTR", string.Join(",", listaDokumentowBezKasowegoPITu.Select(w => w.ID.ToString())));
                            }

                            foreach (KeyValuePair<string, string> rejestrSIds in slownikRejestrID)
                            {
                                Dictionary<DateTime, string> listaIdy;
                                // Type 12 always groups by date here, even with settings other
                                // than 3 and 5. Setting 1 never does.
                                if (dataKsiegowania != 1 &&
                                    (dataKsiegowania == 3 ||
                                     dataKsiegowania == 5 ||
                                     (ksiegowaniaZbiorczeRKMW > 0 && (dokTyp == 13 || dokTyp == 43)) ||
                                     dokTyp == 12))
                                {
                                    listaIdy = PobierzIDDokumentowOperacjeZaporz(rejestrSIds.Value.Split(','), serwis.ZaOkres, dokTyp);
                                }
                                else
                                {
                                    listaIdy = new Dictionary<DateTime, string>();
                                    listaIdy.Add(serwis.DataOpe, rejestrSIds.Value);
                                }
                                
                                foreach (KeyValuePair<DateTime, string> id in listaIdy)
                                {
                                    serwis.DataOpe = id.Key;
                                    // The rate checks depend on the year of the group date. Before
                                    // 2021, the pairs (9,15), (10,12) and (11,14) are checked. In
                                    // 2021, the pairs (4,20), (10,12) and (11,14) are checked.
                                    // From 2022, only (4,20) is checked. Any failing check skips
                                    // the whole group and the service receives a message. Checks
                                    // stop at the first failure.
                                    if (id.Key.Year < 2021 || SprawdzStawkiPodatkuDlaZbiorczegoKsiegowania(dokTyp, id, serwis, 4, 20))
                                    {
                                        if (id.Key.Year >= 2021 || SprawdzStawkiPodatkuDlaZbiorczegoKsiegowania(dokTyp, id, serwis, 9, 15))
                                        {
                                            if (id.Key.Year >= 2022 || SprawdzStawkiPodatkuDlaZbiorczegoKsiegowania(dokTyp, id, serwis, 10, 12))
                                            {
                                                if (id.Key.Year >= 2022 || SprawdzStawkiPodatkuDlaZbiorczegoKsiegowania(dokTyp, id, serwis, 11, 14))
                                                {
                                                    List<int> listaStawekRyczDlaMc = new List<int>();
                                                    // Splits the group: documents returned by this query
                                                    // are posted as one batch, and the remaining IDs of
                                                    // the group as a second batch.
                                                    string sqlDok = string.Format(PobierzSQLCzyIstniejeKsiegowanieZbiorczeJPK(dokTyp), id.Value);
                                                    Recordset xlRsDok = OptimaContext.Instance.Data.SqlUtils.GetSqlRecordset(sqlDok);
                                                    if (!xlRsDok.BOF)
                                                    {
                                                        xlRsDok.MoveFirst();
                                                        while (!xlRsDok.EOF)
                                                        {
                                                            // Despite the list name, this holds document IDs
                                                            // read from the ID column.
                                                            int stawkaRyczaltu = Convert.ToInt32(xlRsDok.Fields["ID"].Value);
                                                            listaStawekRyczDlaMc.Add(stawkaRyczaltu);
                                                            xlRsDok.MoveNext();
                                                        }
                                                    }

                                                    if (listaStawekRyczDlaMc.Count > 0)
                                                    {
                                                        if (dokTyp == 13 || dokTyp == 43)
                                                        {
                                                            serwis.Waluta = WalutaDlaRaportow(string.Join(",", listaStawekRyczDlaMc), dokTyp == 43);
                                                        }

                                                        var tym = serwis.KsiegujDokumentySeryjnie(dokTyp, String.Join(",", listaStawekRyczDlaMc)).Split(',');
                                                        foreach (var x in tym)
                                                        {
                                                            int iDok;

                                                            if (int.TryParse(x, out iDok))
                                                                _view.DeselectItem(iDok);
                                                        }
                                                    }

                                                    // Example: group "3,4,5" with query result [3,5]
                                                    // posts 3,5 first and then 4. When every ID was
                                                    // returned, no second batch is sent.
                                                    if (listaStawekRyczDlaMc.Count < id.Value.Split(',').Length)
                                                    {
                                                        // Each group ID must parse as an integer here,
                                                        // otherwise Convert.ToInt32 throws inside the
                                                        // progress callback.
                                                        var tem = String.Join(",", id.Value.Split(',').Where(w => !listaStawekRyczDlaMc.Contains(Convert.ToInt32(w))).Select(w => w.ToString()));
                                                        if(dokTyp == 13 || dokTyp == 43)
                                                        {
                                                            serwis.Waluta = WalutaDlaRaportow(tem, dokTyp == 43);
                                                        }
                                                        var tam = serwis.KsiegujDokumentySeryjnie(dokTyp, tem).Split(',');

                                                        foreach (var x in tam)
                                                        {
                                                            int iDok;

                                                            if (int.TryParse(x, out iDok))
                                                                _view.DeselectItem(iDok);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Per-document path, as in KPIR. Types 13 and 43 set one currency for the
                        // whole selection before posting.
                        if ((dokTyp == 13 || dokTyp == 43))
                        {
                            serwis.Waluta = WalutaDlaRaportow(String.Join(",", listaDokumentowBezKasowegoPITu.Select(w => w.ID)), dokTyp == 43);
                        }

                        if (listaDokumentowBezKasowegoPITu != null)
                        {
                            foreach (KsiegujHelper.DokumentIDINazwa doc in listaDokumentowBezKasowegoPITu)
                            {
                                if (serwis.KsiegujDokument(dokTyp, doc.ID) != 0)
                                {
                                    _view.DeselectItem(doc.ID);
                                }
                            }
                        }
                    }

                    // Cash-PIT documents are reported the same way as in KPIR and never posted.
                    if (listaDokumentowZKasowymPITem != null)
                    {
                        foreach (KsiegujHelper.DokumentIDINazwa doc in listaDokumentowZKasowymPITem)
                        {
                            serwis.ActionFailedPrv(String.Format("Dokument {0} podlega kasowemu PIT. Należy zaksięgować dokument z ewidencji kasowego PIT.", doc.nazwa));
                        }
                    }
                }

                catch (System.Runtime.InteropServices.COMException e)
                {
                    // Only ERR_ABORT, which comes from cancelling, is swallowed. Other COM errors
                    // leave the callback after progress is detached.
                    if (e.ErrorCode != CommonConst.ERR_ABORT)
                        throw;
                }
                finally
                {
                    serwis.UnAdviseProgress();
                }
            });

            OptimaContext.LogManager.OpenProgress(progress, _view.ParentView);
        }

        /// <summary>
        /// Returns false when any document in the group (id.Value holds comma-separated IDs) has
        /// the given rate column value. It sends a type-3 message showing stawkaRyczaltuJako as the
        /// percentage and listing the offending document numbers joined by ", ". Returns true
        /// otherwise.
        /// </summary>
        private bool SprawdzStawkiPodatkuDlaZbiorczegoKsiegowania(int dokTyp, KeyValuePair<DateTime, string> id, ISerwisRyc serwis, int stawkaRyczaltu, int stawkaRyczaltuJako)
        {

            List<string> listaNazwDokzPodanaNiepoprawnaStawkaPodatku = new List<string>();

            var _sqlStawkaRyczaltu = string.Format(PobierzSQLSprawdzenieStawkiPodatkuNalezyDokumentu(dokTyp), id.Value, stawkaRyczaltu);
            var xlRsStawkaRyczaltu = OptimaContext.Instance.Data.SqlUtils.GetSqlRecordset(_sqlStawkaRyczaltu);
            if (!xlRsStawkaRyczaltu.BOF)
            {
                xlRsStawkaRyczaltu.MoveFirst();

                while (!xlRsStawkaRyczaltu.EOF)
                {
                    var numerDokumentu = xlRsStawkaRyczaltu.Fields["Nazwa"].Value.ToString();
                    listaNazwDokzPodanaNiepoprawnaStawkaPodatku.Add(numerDokumentu);

                    xlRsStawkaRyczaltu.MoveNext();
                }
            }

            if (listaNazwDokzPodanaNiepoprawnaStawkaPodatku.Count > 0)
            {
                var wiadomosc = $"Nie można wykonać księgowania zbiorczego. Wśród zaznaczonych dokumentów są takie, które mają stawkę {stawkaRyczaltuJako}%. " +
                    $"Ustaw poprawną stawkę na dokumentach: {string.Join(", ", listaNazwDokzPodanaNiepoprawnaStawkaPodatku)}";
                serwis.SendMessagePrv(3, wiadomosc);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Required rights for flat-rate posting. Types 2, 12, 13 and 43 are checked, and any other
        /// type passes. Type 43 uses a different procedure than in PermissionCheck.
        /// </summary>
        private bool PermissionCheckRyczalt(int dokTyp)
        {
            switch (dokTyp)
            {
                //rejestr sprzedazy
                case 2:
                    if (!OptimaContext.LoginData.HasPermission(ProcedureId.KPIR_KsiegowanieVATZgrupowaniemPodstZakupu, ActionMode.Edit, NoPermissionAction.Message))
                        return false;
                    break;
                case 12:
                    if (!OptimaContext.LoginData.HasPermission(ProcedureId.KPIR_KsiegowanieElektrycznychDokumentowKosztowych, ActionMode.Edit, NoPermissionAction.Message))
                        return false;
                    break;
                case 13:
                    if (!OptimaContext.LoginData.HasPermission(ProcedureId.KPIR_KsiegowanieRKMW, ActionMode.Edit, NoPermissionAction.Message))
                        return false;
                    break;
                case 43:
                    if (!OptimaContext.LoginData.HasPermission(ProcedureId.KPIR_KsiegowanieRKMWWielowalutowych, ActionMode.Edit, NoPermissionAction.Message))
                        return false;
                    break;
            }

            return true;
        }
    }
}
