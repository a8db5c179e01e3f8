/*
 * Deletes accounting entries, stores or previews report printouts, closes the books up to a date,
 * reads lookup lists and downloads ECB exchange rates, all through the shared OptimaContext. The
 * accounting kind read from configuration (1, 2 or 3) decides which id and which tables an entry
 * deletion uses. CzyJestZapisKsiegowy gates UsunZapisKsiegowy, which then checks permissions and
 * runs one SQL batch; for kind 3 it first clears settlements and deletes child documents
 * recursively. Two fields carry state between calls: the settlement-removal flag kept across
 * UsunRozrachunek calls until reset, and the print-done flag that WykonajWydruk sets and
 * ExpPulpitM reads. Declaration recalculation fetches rates first and then runs a stored
 * procedure.
 */
using System;
using System.Collections.Generic;
using Optima.Common.Logic.Log;
using System.Data.SqlClient;
using System.Data;
using System.Linq;
using System.Text;
using Optima.Common.Logic.ViewResources;
using System.Globalization;
using ADODB;
using Optima.Common.Logic.Wydruki;
using Optima.Common.Logic.DynamicParametersLanguage;
using System.Xml;
using System.Runtime.InteropServices;
using Optima.Common.Licensing;
using CDNHeal;
using Optima.Common.Helpers;
using Optima.Common.Logic.Resources;
using CDNBase;
using ValueConversions;

namespace Optima.Common.Logic.Services
{
    /// <summary>
    /// Klasa udostępnia rodzaj kursu w delegacjach księgowych
    /// </summary>
    public class KsiegowoscService : BaseModuleService
    {
        /// <summary>
        /// Starts as Undefined. UsunRozrachunek hands it to each new RozrachunkiUtils and stores
        /// back the value the helper ends with, so it carries over from one deletion to the next
        /// until ResetFlagUsuwanieRozliczen runs.
        /// </summary>
        private RozrachunkiUtils.UsuwanieRozliczenType _flagaUsuwanieRozliczen = RozrachunkiUtils.UsuwanieRozliczenType.Undefined;

        /// <summary>
        /// Pobiera rodzaj biegącej księgowości.
        /// </summary>
        /// <returns></returns>
        public int RodzajKsi
        {
            get
            {
                // Read from configuration on every access and never cached. The values 1, 2 and 3
                // select the branches in CzyJestZapisKsiegowy and UsunZapisKsiegowy.
                return context.ConfigAccess.GetIntValue("RodzajKsiegowosci");
            }
        }

        /// <summary>
        /// Internal, so instances come from within this assembly with the shared context passed to
        /// the base service.
        /// </summary>
        internal KsiegowoscService(OptimaContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Puts the carried-over settlement flag back to Undefined, so the next UsunRozrachunek
        /// starts without a previous choice.
        /// </summary>
        public void ResetFlagUsuwanieRozliczen()
        {
            _flagaUsuwanieRozliczen = RozrachunkiUtils.UsuwanieRozliczenType.Undefined;
        }

        #region CzyJestZapisKsiegowy
        /// <summary>
        /// Sprawdza czy istnieje danego rodzaju zapis księgowy
        /// </summary>
        /// <param name="dekId"></param>
        /// <param name="preDekId"></param>
        /// <param name="kprId"></param>
        /// <param name="rycId"></param>
        public bool CzyJestZapisKsiegowy(int dekId, int preDekId, int kprId, int rycId)
        {
            // Makes no database query. The result depends only on which id is non-zero, the
            // accounting kind and the licenses. preDekId is never read.
            bool Result = false;
            var rbi = RodzajKsi;
            var licenseMngr = context.LicenseManager;

            // Each kind pairs with one id and one license check. Kind 1 needs rycId with
            // BooksKPiR, kind 2 needs kprId with BooksKPiR, and kind 3 needs dekId with either
            // pull license. Example: kind 2 with kprId 0 and rycId 5 gives false.
            if ((rycId != 0 && RodzajKsi == 1 && licenseMngr.HasLicense(License.BooksKPiR)) ||
                (kprId != 0 && RodzajKsi == 2 && licenseMngr.HasLicense(License.BooksKPiR)) ||
                (dekId != 0 && RodzajKsi == 3 && licenseMngr.HasAnyOfLicense(License.BooksPull, License.BooksSuggestedErpPull)))
            {
                Result = true;
            }
            return Result;
        }
        #endregion

        #region UsunZapisKsiegowy
        /// <summary>
        /// Usuwa dokument mający postać zapisu księgowego
        /// </summary>
        /// <param name="dekId"></param>
        /// <param name="preDekId"></param>
        /// <param name="kprId"></param>
        /// <param name="rycId"></param>
        /// <param name="showQuestion"></param>
        public void UsunZapisKsiegowy(int dekId, int preDekId, int kprId, int rycId, bool showQuestion = true, ILog log = null, bool ignoreNotExistError = false)
        {
            // Session options shared by every branch. Each branch appends its own statements, and
            // the whole text runs as one batch further down.
            StringBuilder sqlQuery = new StringBuilder("\r\n                SET ANSI_NULLS ON;\r\n\t\t\t    SET ANSI_PADDING ON;\r\n\t\t\t    SET ANSI_WARNINGS ON;\r\n\t\t\t    SET ARITHABORT ON;\r\n\t\t\t    SET CONCAT_NULL_YIELDS_NULL ON;\r\n\t\t\t    SET QUOTED_IDENTIFIER ON;\r\n\t\t\t    SET NUMERIC_ROUNDABORT OFF;\r\n                SET NOCOUNT ON;", 1000);
            // Stays false when no branch matches, so the method then returns without running the
            // batch.
            bool canDelete = false;
            // Returns silently when the entry does not fit the current kind or license. The
            // recursive child deletions depend on this as well.
            if (!CzyJestZapisKsiegowy(dekId, preDekId, kprId, rycId))
                return;
            // Recursive calls pass showQuestion false, so the user is asked once for the top
            // document only.
            if (showQuestion && context.MessageShower.ShowMessage(Optima.Common.OptimaMessageId.UsunDokumentKsiegowy) == Messages.ViewResult.No)
                return;
            // The branch conditions repeat those in CzyJestZapisKsiegowy, so the id that passed
            // that check is the one used here.
            if (rycId != 0 && RodzajKsi == 1)
            {
                //usuwanie zapisu ksiegowego KPiR
                canDelete = SprawdzUprawnieniaIModuly(ProcedureId.UsunZapisyKsiegowe)
                    && SprawdzDostepIModul(ProcedureId.UsunZapisyKsiegowe);
                // The id is formatted into the SQL as an integer value.
                sqlQuery.AppendFormat("SET NOCOUNT ON;DECLARE @RYCId INT;SET @RYCId={0};", rycId);

                // A buffered row (Bufor=1) is deleted and logged. A posted row (Bufor=0) raises
                // error 20041. If no row is found, the batch raises 34315, the code that
                // ignoreNotExistError later suppresses.
                sqlQuery.Append("IF EXISTS (SELECT * FROM CDN.Ryczalt WHERE RYC_rycId=@RYCId AND RYC_Bufor=1) ");
                sqlQuery.Append("BEGIN ");
                // The document number is read before the DELETE because the row is gone afterwards
                // and the operation log needs it.
                sqlQuery.Append("declare @numer nvarchar(255); select @numer = RYC_Dokument from CDN.Ryczalt where RYC_RYCId = @RYCId;");
                sqlQuery.Append("DELETE FROM CDN.Ryczalt WHERE RYC_rycId = @RYCId ");
                //OPT 25358 zapisanie do historii zmian informacji o usunięciu bufora KPiR.
                sqlQuery.Append("exec CDN.RejestrOperacjiDodaj 1009, 0, @RYCId, @Numer, 3, ''; ");
                sqlQuery.Append("END ");
                sqlQuery.Append("ELSE IF EXISTS (SELECT * FROM CDN.Ryczalt WHERE RYC_rycId=@RYCId AND RYC_Bufor=0) ");
                sqlQuery.Append("exec CDN.RaiseOptimaException 20041 ");
                sqlQuery.Append("ELSE exec CDN.RaiseOptimaException 34315; ");
                sqlQuery.Append("SET NOCOUNT OFF;SELECT A=1");
            }
            else if (kprId != 0 && RodzajKsi == 2)
            {
                //usuwanie zapisu ksiegowego KPR
                canDelete = SprawdzUprawnieniaIModuly(ProcedureId.UsunZapisyKsiegoweKPR)
                    && SprawdzDostepIModul(ProcedureId.UsunZapisyKsiegoweKPR);
                // The KPR branch also handles rows whose KPR_ORGId points at this entry, which are
                // treated as its children.
                sqlQuery.AppendFormat("SET NOCOUNT ON;DECLARE @KPRId INT;SET @KPRId={0};", kprId);

                // Refuses when the entry or any of its children is already posted. This runs
                // before any row is deleted, so a mixed set is left untouched.
                sqlQuery.Append("IF EXISTS (SELECT * FROM CDN.ZapisyKPR WHERE KPR_kprId=@KPRId AND KPR_Bufor=0) ");
                sqlQuery.Append("OR EXISTS (SELECT * FROM CDN.ZapisyKPR WHERE KPR_ORGId=@KPRId AND KPR_Bufor=0) ");
                sqlQuery.Append("exec CDN.RaiseOptimaException 20041 ");
                sqlQuery.Append("ELSE IF EXISTS (SELECT * FROM CDN.ZapisyKPR WHERE KPR_kprId=@KPRId AND KPR_Bufor=1) BEGIN ");
                sqlQuery.Append("declare @numer nvarchar(255); declare @subKPRId INT;");
                // The cursor walks the child rows, deleting and logging each one. The log call
                // passes the parent id @KPRId together with the child's own number.
                sqlQuery.Append("declare db_cursor cursor for select KPR_KPRID, KPR_Dokument FROM CDN.ZapisyKPR WHERE KPR_ORGID = @KPRId;");
                sqlQuery.Append("OPEN db_cursor FETCH NEXT FROM db_cursor INTO @subKPRId, @numer ");
                sqlQuery.Append("WHILE @@FETCH_STATUS = 0 BEGIN ");
                sqlQuery.Append("DELETE FROM CDN.ZapisyKPR WHERE KPR_KPRID = @subKPRId ");
                //OPT 25358 zapisanie do historii zmian informacji o usunięciu bufora RA.
                sqlQuery.Append("exec CDN.RejestrOperacjiDodaj 1008, 0, @KPRId, @Numer, 3, '';");
                sqlQuery.Append("FETCH NEXT FROM db_cursor INTO @subKPRId, @numer ");
                sqlQuery.Append("END ");
                // Closes and releases the cursor before the parent row is handled.
                sqlQuery.Append("close db_cursor deallocate db_cursor ");
                // The parent's number is read into a separate variable and the parent is deleted
                // only after all its children.
                sqlQuery.Append("declare @numer2 nvarchar(255); select @numer2 = KPR_Dokument from CDN.ZapisyKPR where KPR_kprId = @KPRId;");
                sqlQuery.Append("DELETE FROM CDN.ZapisyKPR WHERE KPR_kprId = @KPRId ");
                //OPT 25358 zapisanie do historii zmian informacji o usunięciu bufora RA.
                sqlQuery.Append("exec CDN.RejestrOperacjiDodaj 1008, 0, @KPRId, @Numer2, 3, '';");
                sqlQuery.Append("END ");
                sqlQuery.Append("ELSE exec CDN.RaiseOptimaException 34315; ");
                sqlQuery.Append("SET NOCOUNT OFF;SELECT A=1");
            }
            else if (dekId != 0 && RodzajKsi == 3)
            {
                //usuwanie dokumentu pulpitu
                canDelete = SprawdzUprawnieniaIModuly(ProcedureId.UsunZapisyKsiegoweKH)
                    && SprawdzDostepIModul(ProcedureId.UsunZapisyKsiegoweKH);
                // Kind 3 returns here, before settlement removal and child deletions, because
                // those steps change data before the batch runs.
                if (!canDelete)
                    return;

                //usuwanie rozliczen zwiazanych z dokumentem
                UsunRozrachunek(dekId, log);

                //usuwanie podrzednych dokumentów pulpitu ( pozycje do faktur ) jezeli istnieja
                string childDocumentsQuery = string.Format("select distinct DeN_DeNId from cdn.DekretyNag where DeN_OrgID = {0}", dekId);
                // Child headers are those whose DeN_OrgID equals this id. Each one goes through
                // the same method again, with no question, clearing its settlements and its own
                // children before its own batch runs.
                using (var session = context.OptimaAccess.CreateSession() as AdoSessionClass)
                {
                    object recordsAffected;
                    var recordset = session.Connection.Execute(childDocumentsQuery, out recordsAffected, 0);
                    if (recordset != null && recordset.RecordCount > 0)
                    {
                        while (!recordset.EOF)
                        {
                            // Zero ids are skipped, so the recursion never enters with dekId 0.
                            int subDekId = ObjectExtensions2.ToInt(recordset.Fields["DeN_DeNId"].Value);
                            if (subDekId != 0)
                            {
                                UsunZapisKsiegowy(subDekId, 0, 0, 0, false, log, ignoreNotExistError);
                            }
                            recordset.MoveNext();
                        }
                    }
                }

                // The logged-in operator and the current period (BiezOkresObr) are written into
                // the checks below as literals.
                int loginOpeID = context.OptimaAccess.LoginInfo.OperatorID;
                int obiegID = context.ConfigAccess.GetIntValue("BiezOkresObr");
                sqlQuery.AppendFormat("DECLARE @DekId INT;SET @DekId={0};", dekId);
                // The document number is fetched first so that every error raised below can pass
                // it as the 's1' argument.
                sqlQuery.AppendFormat("DECLARE @document nvarchar(30); select @document = DeN_Dokument from cdn.DekretyNag where DeN_DeNId = {0};", dekId);
                // The checks run as one IF/ELSE chain and the first match wins: posted 34311,
                // other period 34312, settled 34313, journal ban 34314, account ban 26000. A
                // buffered header is then deleted, and anything else raises 34315. Every check
                // except the settlement one also covers child rows through DeN_OrgId.
                sqlQuery.Append("IF EXISTS (SELECT * FROM CDN.DekretyNag WHERE DeN_DeNId=@DekId AND DeN_Bufor=0) ");
                sqlQuery.Append("OR EXISTS (SELECT * FROM CDN.DekretyNag WHERE DeN_OrgId=@DekId AND DeN_Bufor=0) ");
                sqlQuery.Append("exec CDN.RaiseOptimaException 34311, 's1',  @document ");
                // Example: if BiezOkresObr is 7 and the header or a child has DeN_OObId 6, error
                // 34312 is raised.
                sqlQuery.AppendFormat("ELSE IF EXISTS (SELECT * FROM CDN.DekretyNag WHERE DeN_DeNId=@DekId AND DeN_OObId<>{0}) ", obiegID);
                sqlQuery.AppendFormat("OR EXISTS (SELECT * FROM CDN.DekretyNag WHERE DeN_OrgId=@DekId AND DeN_OObId<>{0}) ", obiegID);
                sqlQuery.Append("exec CDN.RaiseOptimaException 34312, 's1',  @document ");

                // Joins header to elements to KSIRozrachunki and refuses if any element still has
                // a settlement id. Because UsunRozrachunek ran earlier, this only fires for
                // settlements left behind.
                sqlQuery.Append("else if exists(select * from ");
                sqlQuery.Append("CDN.DekretyNag ");
                sqlQuery.Append("join CDN.DekretyElem On (DeN_DeNID = DeE_DeNID) ");
                sqlQuery.Append("join CDN.KSIRozrachunki On (DeE_DeEID = KRo_DeEID) ");
                sqlQuery.Append("where DeN_DeNID = @DeKID and KRo_RozliczenieID is not NULL) ");
                sqlQuery.Append("exec CDN.RaiseOptimaException 34313, 's1',  @document ");


                sqlQuery.Append("ELSE IF EXISTS (SELECT * FROM CDN.DekretyNag Join CDN.DziennikZakazy ON DeN_DziId=DzZ_DziId WHERE DeN_DeNId=@DekId AND ");
                // AND binds tighter than OR in SQL. Deletion is refused when the operator is
                // banned from deleting own entries and entered this one, or is banned from deleting
                // others' entries and someone else entered this one.
                sqlQuery.AppendFormat("DzZ_OpeId={0} AND (DzZ_KasowanieWlas=1 AND DeN_OpeZalId={0} OR DzZ_KasowanieInne=1 AND DeN_OpeZalId<>{0})) ", loginOpeID);
                // The same journal-ban rule as the preceding condition, applied to child headers.
                // Example: operator 5, DzZ_KasowanieWlas=1 and DeN_OpeZalId=5 refuses;
                // DeN_OpeZalId=9 with DzZ_KasowanieInne=0 passes.
                sqlQuery.Append("OR EXISTS (SELECT * FROM CDN.DekretyNag Join CDN.DziennikZakazy ON DeN_DziId=DzZ_DziId WHERE DeN_OrgId=@DekId AND ");
                sqlQuery.AppendFormat("DzZ_OpeId={0} AND (DzZ_KasowanieWlas=1 AND DeN_OpeZalId={0} OR DzZ_KasowanieInne=1 AND DeN_OpeZalId<>{0})) ", loginOpeID);
                sqlQuery.Append("exec CDN.RaiseOptimaException 34314, 's1',  @document ");
                // Refuses when any account posted on the document or a child has a KontaZakazy row
                // for this operator.
                sqlQuery.Append("ELSE IF EXISTS (SELECT * FROM CDN.DekretyNag Join CDN.DekretyKonta ON DeN_DeNId=DeK_DeNId join CDN.KontaZakazy on (AcZ_AccId=DeK_AccId) ");
                sqlQuery.AppendFormat("WHERE DeN_DeNId=@DekId  and AcZ_OpeId = {0}) ", loginOpeID);
                sqlQuery.Append("OR EXISTS (SELECT * FROM CDN.DekretyNag Join CDN.DekretyKonta ON DeN_DeNId=DeK_DeNId join CDN.KontaZakazy on (AcZ_AccId=DeK_AccId) ");
                sqlQuery.AppendFormat("WHERE DeN_OrgId=@DekId AND AcZ_OpeId = {0}) ", loginOpeID);
                sqlQuery.Append("exec CDN.RaiseOptimaException 26000 ");

                // Only the header row is deleted here. Its children were already removed by the
                // recursive calls above.
                sqlQuery.Append("ELSE IF EXISTS (SELECT * FROM CDN.DekretyNag WHERE DeN_DeNId=@DekId AND DeN_Bufor=1) BEGIN ");
                sqlQuery.Append("declare @numer nvarchar(255); select @numer = DeN_Dokument from CDN.DekretyNag where DeN_DeNId = @DekId;");
                sqlQuery.Append("DELETE FROM CDN.DEKRETYNAG WHERE DEN_DENID = @DekId ");
                //OPT 25358 zapisanie do historii zmian informacji o usunięciu bufora KR.
                sqlQuery.Append("exec CDN.RejestrOperacjiDodaj 1006, 0, @DekId, @Numer, 3, '';");
                sqlQuery.Append("END ");
                sqlQuery.Append("ELSE exec CDN.RaiseOptimaException 34315 ;");
                sqlQuery.Append("SET NOCOUNT OFF;SELECT A=1");
            }
            // For kinds 1 and 2 the permission result is checked only here, after the SQL text has
            // been built. A call where no branch matched also stops here.
            if (!canDelete)
                return;
            // The batch runs in its own session. Errors raised by RaiseOptimaException are caught
            // below as COMException and compared by their error code.
            try
            {
                // OPT13639
                using (var session = context.OptimaAccess.CreateSession() as AdoSessionClass)
                {
                    object recordsAffected;
                    session.Connection.Execute(sqlQuery.ToString(), out recordsAffected, 0);
                }
            }
            catch (COMException ex)
            {
                // With ignoreNotExistError, a missing record ends the call silently. The recursion
                // passes the flag on to child deletions.
                if (ignoreNotExistError && ex.GetErrorCode() == 34315)
                    return;

                // nie można usunąć dekretu
                if (log == null)
                    context.MessageShower.ShowMessage(ex);
                else
                    log.Append(ex);

            }
            catch (Exception ex)
            {
                // Failures are shown to the user when there is no log and appended to the log
                // otherwise. Nothing is rethrown, so the caller is not told whether the deletion
                // happened.
                if (log == null)
                    context.MessageShower.ShowMessage(Optima.Common.Messages.MessageType.Error, ex.GetErrorMessage());
                else
                    log.Append(ex);
            }
        }

        public void UsunRozrachunek(int DeNId, ILog log = null)
        {
            // The helper starts from the carried-over flag and reports to the same log. Its errors
            // are shown or logged, not thrown.
            RozrachunkiUtils rozrachunekUtils = null;
            try
            {
                rozrachunekUtils = new RozrachunkiUtils(context, _flagaUsuwanieRozliczen, log);
                rozrachunekUtils.UsunRozrachunekFromDeNID(DeNId);
            }
            catch (Exception e)
            {
                if (log == null)
                    context.MessageShower.ShowMessage(Optima.Common.Messages.MessageType.Error, e.GetErrorMessage());
                else
                    log.Append(e);
            }
            // The flag is copied back whenever the helper was constructed, even if
            // UsunRozrachunekFromDeNID then threw. If the constructor itself failed, the old flag
            // stays.
            if (rozrachunekUtils != null)
                _flagaUsuwanieRozliczen = rozrachunekUtils.UsuwanieRozliczen;
        }

        #region CheckPrcedure
        /// <summary>
        /// License check for the procedure with NoLicenseAction.Nothing and true as the third
        /// argument. Used together with the permission check to set canDelete.
        /// </summary>
        private bool SprawdzDostepIModul(ProcedureId ProcId)
        {
            return context.LicenseManager.HasLicense(ProcId, NoLicenseAction.Nothing, true);
        }

        /// <summary>
        /// Permission check in View mode. The mode passed by reference is never read afterwards.
        /// </summary>
        private bool SprawdzUprawnieniaIModuly(ProcedureId ProcId)
        {
            Optima.Common.ActionMode am = Optima.Common.ActionMode.View;
            return context.LoginData.HasPermission(ProcId, ref am);
        }
        #endregion
        #endregion

        #region ExpPulpitM

        /// <summary>
        /// Procedura drukuje raporty do wcześniej przekazanego adresu lub,
        /// dodaje informacje do repozytorium wydruków.
        /// </summary>
        /// <param name="_WydrukID">ID wydruku</param>
        /// <param name="_ZrodloID">Wskaźnik wskazujący z którego źródła idzie wywołanie funkcji ExpPulPitM
        /// 50 - licznik papierosów do kas
        /// 60 - licznik papierosów do komputera
        /// 100 - pulpit menadżera
        /// 110 - deklaracje
        /// 120 - zestawienia
        /// 130 - "help desk"
        /// </param>
        /// <param name="_FormatID">Format danych</param>
        /// <param name="_DokumentTyp">Typ dokumentu</param>
        /// <param name="_Filtr">Nazwa filtra w zapytaniu SQL</param>
        /// <param name="_dokumentID">ID dokumentu, nazwa filtra w zapytaniu SQL</param>
        public void ExpPulpitM(int _WydrukID, int _ZrodloID, int _FormatID, int _DokumentTyp, string _Filtr, int _dokumentID)
        {
            // Delegates with an empty dictionary of dynamic variables.
            ExpPulpitM(_WydrukID, _ZrodloID, _FormatID, _DokumentTyp, _Filtr, _dokumentID, new Dictionary<string, DynamicVariable>());
        }

        /// <param name="zmDyn">Słownik zmiennych dynamicznych niezdefiniowanych w repozytorium wydruków</param>
        public void ExpPulpitM(int _WydrukID, int _ZrodloID, int _FormatID, int _DokumentTyp, string _Filtr, int _dokumentID, IDictionary<string, DynamicVariable> zmDyn)
        {
            // Reset first, so a true value left from an earlier call cannot trigger the success
            // message after a cancel or a failure.
            _wydrukWykonany = false;

            // Stored printouts are keyed by RPO2_RpFID for a standard single-document report and
            // by RPO2_RpWID for any other.
            string wydrukKey = WydrukCzyStandardowy(_WydrukID, _ZrodloID) ? "RPO2_RpFID" : "RPO2_RpWID";
            // Tests whether a printout is already stored for this report, document type and
            // document id. The scalar is 1 or 0.
            string queryText = string.Format("if exists (Select RPO2_RPO2ID from CDN.RPTObrazy2 where {0}={1} and RPO2_DokumentTyp={2} and RPO2_DokumentID={3}) select 1 else select 0",
                wydrukKey, _WydrukID, _DokumentTyp, _dokumentID);
            if (Convert.ToInt32((context.Data.SqlUtils.GetSqlScalar(queryText))) == 1)
            {
                //stary wydruk
                if (context.MessageShower.ShowMessage(Optima.Common.OptimaMessageId.KopiaWydrukuWBazieIstnieje, Properties.Resources.KsiegowoscService_Istnieje_starsza_kopia_wydruku_dokumentu_w_bazie)
                    == Messages.ViewResult.Yes)
                {
                    // The old copy is deleted only after the user answers Yes; No cancels the
                    // whole print. A failed delete is ignored and printing goes on.
                    queryText = string.Format("Delete from CDN.RPTObrazy2 where {0}={1} and RPO2_DokumentTyp={2} and RPO2_DokumentID={3}",
                        wydrukKey, _WydrukID, _DokumentTyp, _dokumentID);
                    try
                    {
                        context.Data.SqlUtils.ExecuteSqlQuery(queryText);
                    }
                    catch (Exception) { }
                }
                else
                    return;
            }

            // Runs the print while a wait indicator is shown. The flag is set only at the end of
            // WykonajWydruk, so the success message appears only when it ran to completion.
            context.LogManager.StartOpenWait(Properties.Resources.KsiegowoscService_Przetwarzanie_dokumentu, () => WykonajWydruk(_WydrukID, _ZrodloID, _FormatID, _DokumentTyp, _Filtr, _dokumentID, zmDyn));

            if (_wydrukWykonany)
                context.MessageShower.ShowMessage(Optima.Common.OptimaMessageId.DocumentPrintedCorrectly);
        }

        private void WykonajWydruk(int _WydrukID, int _ZrodloID, int _FormatID, int _DokumentTyp, string _Filtr, int _dokumentID, System.Collections.Generic.IDictionary<string, Optima.Common.Logic.DynamicParametersLanguage.DynamicVariable> zmDyn)
        {
            // The report is given the data query from PobierzZapytanieDanych. FiltrAplikacji joins
            // the filter text and the id, so a filter "X=" with id 42 becomes "X=42".
            var Wydruk = new Optima.Common.Logic.Wydruki.Wydruk(true, _WydrukID, new Optima.Common.Logic.Wydruki.RepozytoriumWydrukow());

            string sql = PobierzZapytanieDanych(_DokumentTyp, _Filtr, _dokumentID);
            Wydruk.DodajZapytanieAktualizacjiDanychRecordsetu(sql);
            Wydruk.LadujDaneKompletne(false);
            Wydruk.FiltrAplikacji = _Filtr + _dokumentID.ToString();

            // A standard single-document report goes to the ZapisDoBazy device with the document
            // type and id set, matching the columns checked in ExpPulpitM. Any other report goes
            // to the Podglad device.
            if (WydrukCzyStandardowy(_WydrukID, _ZrodloID))
            {
                Wydruk.DokumentTyp = _DokumentTyp;
                Wydruk.DokumentID = _dokumentID;
                Wydruk.Wykonaj(new Optima.Common.Logic.Wydruki.UrzadzenieWydruku(Optima.Common.Logic.Wydruki.UrzadzenieWydrukuTyp.ZapisDoBazy), zmDyn, null, null, null);
            }
            else
            {
                Wydruk.Wykonaj(new Optima.Common.Logic.Wydruki.UrzadzenieWydruku(Optima.Common.Logic.Wydruki.UrzadzenieWydrukuTyp.Podglad), zmDyn, null, null, null);
            }

            _wydrukWykonany = true;
        }

        private bool WydrukCzyStandardowy(int _WydrukID, int _ZrodloID)
        {
            // Source 0 looks up reports with Wdr_Standardowy 1 and any other source looks up 0.
            // Example: source 110 with report 15 reads Wdr_Typ where Wdr_Standardowy = 0 AND
            // Wdr_ID = 15. The result is true only when that type equals rep_JedenDok.
            int standardowy = _ZrodloID == 0 ? 1 : 0;
            bool wynik = false;          

            int typWydruku = context.Data.SqlUtils.GetSqlInt(string.Format("SELECT Wdr_Typ FROM cdn.Wydruki WHERE Wdr_Standardowy = {0} AND Wdr_ID = {1}", standardowy, _WydrukID), true);

            if (typWydruku == (int)CDNHlmn.RPTTypeEnum.rep_JedenDok)
                wynik = true;            

            return wynik;
        }

        /// <summary>
        /// Pobiera wyrażenie dla dodania zapytania do tabeli.
        /// </summary>
        /// <returns></returns>
        private string PobierzZapytanieDanych(int _DokumentTyp, string _Filtr, int _dokumentID)
        {
            string tabela = string.Empty;

            // Type 110 reads IntrastatNag and every other type reads DeklNag.
            switch (_DokumentTyp)
            {
                case 110:
                    tabela = "IntrastatNag";
                    break;
                default:
                    tabela = "DeklNag";
                    break;
            }

            // The filter text is placed directly before the id. Example: type 110, filter "X =",
            // id 7 gives SELECT * FROM CDN.IntrastatNag WHERE X = 7.
            return string.Format("SELECT * FROM CDN.{0} WHERE {1} {2}", tabela, _Filtr, _dokumentID);
        }

        #region Private variables

        /// <summary>
        /// Set only by WykonajWydruk and read by ExpPulpitM after the wait indicator finishes.
        /// </summary>
        private bool _wydrukWykonany;

        #endregion

        #endregion

        #region ZamknijZapisyKsiegowe

        /// <summary>
        /// Zamyka zapisy księgowe do podanej daty
        /// </summary>
        /// <param name="_DataZamkn">Data, do której będą zamknięte zapisy </param>
        /// <returns></returns>
        public bool ZamknijZapisyKsiegowe(DateTime _DataZamkn)
        {
            // Stores the closing date in the CDN.Firma row with Fir_Numer 1300. The row is updated
            // when it exists and inserted otherwise. Returns false when the user declines or the
            // SQL fails.
            string sqlQuery = "";
            
            bool gRetOK = false;
            int lnNrBlokady = 1300; //blokada ksiegowa

            if (context.MessageShower.ShowMessage(Optima.Common.OptimaMessageId.BlockBookInthisDate, _DataZamkn.ToShortDateString()) != Messages.ViewResult.Yes)
                return false;

            try
            {
                sqlQuery = "SELECT COUNT(Fir_FirID) FROM CDN.Firma WHERE Fir_Numer=" + lnNrBlokady.ToString();
                if (Convert.ToInt32(context.Data.SqlUtils.GetSqlScalar(sqlQuery)) > 0)
                {
                    // The date is written as yyyy-MM-dd text, so the stored value does not depend
                    // on the client locale.
                    sqlQuery = string.Format("UPDATE CDN.Firma SET Fir_Wartosc = '{0:yyyy-MM-dd}' WHERE Fir_Numer = {1}", _DataZamkn, lnNrBlokady);
                }
                else
                {
                    // The description from resources has its quotes doubled so it fits inside the
                    // SQL string literal, and null becomes an empty text.
                    sqlQuery = string.Format("INSERT INTO CDN.Firma (Fir_Numer, Fir_Wartosc, Fir_Opis) VALUES({0}, '{1:yyyy-MM-dd}', '{2}')",
                        lnNrBlokady, _DataZamkn, (ConfigServiceResources.KsiegowoscService_ZamknijZapisyKsiegowe_DataZamknieciaZapisowKsiegowych ?? string.Empty).Replace("'", "''"));
                }
                
                context.Data.SqlUtils.ExecuteSqlQuery(sqlQuery);
                gRetOK = true;
            }
            catch (Exception)
            {
                context.MessageShower.ShowMessage(Optima.Common.OptimaMessageId.ErrorClosingAccountingEntries);
            }
            return gRetOK;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Odczyt typu wymiany - on-line lub off-line.
        /// </summary>
        public bool OnLine
        {
            get
            {
                // True only when PrRozpStatusServer is above zero and the current firm's database
                // configuration has an exchange type other than wym_OffLine. The finally block
                // disposes the session on the early return as well.
                if (context.ConfigAccess.GetIntValue("PrRozpStatusServer") > 0)
                {
                    var idSession = context.OptimaAccess.CreateSession();
                    try
                    {
                        var kbazy = idSession.CreateObject("CDN.KonfiguracjaBaz", string.Format("UKn_BazID={0}", idSession.Login.Firm.ID)) as OP_IMPEXPLib.IKonfBazy;
                        if (kbazy.TypWymiany != (int)OP_IMPEXPLib.TypWymianyEnum.wym_OffLine)
                            return true;
                    }
                    finally
                    {
                        idSession.Dispose();
                        idSession = null;
                    }
                }
                return false;
            }
        }

        public Dictionary<int, string> KursyRozliczeniaDelegacji
        {
            get
            {
                // Built from the SQL function's id and name columns, ordered by id. A duplicate id
                // would make ToDictionary throw.
                return context.Data.SqlUtils.GetSqlDataTable("select id, nazwa from cdn.KursyRozliczeniaDelegacji() order by 1 asc").AsEnumerable().ToDictionary(row => row.Field<int>(0), row => row.Field<string>(1));
            }
        }

        public Dictionary<int, string> DatyPoniesieniaKosztowDelegacji
        {
            get
            {
                // Built the same way as the settlement-rate list, from its own SQL function.
                return context.Data.SqlUtils.GetSqlDataTable("select id, nazwa from cdn.DatyPoniesieniaKosztowDelegacji() order by 1 asc").AsEnumerable().ToDictionary(row => row.Field<int>(0), row => row.Field<string>(1));
            }
        }

        public Dictionary<int, string> TypyPojazdow
        {
            get
            {
                // A fixed map of four vehicle types with localised names, created anew on each
                // read.
                return new Dictionary<int, string>
                {
                    {1, SamochodyResources.CarTypeAbove900},
                    {2, SamochodyResources.CarTypeBelow900},
                    {3, SamochodyResources.CarTypeMotocycle},
                    {4, SamochodyResources.CarTypeMotoBike}
                };
            }
        }

        public Dictionary<string, string> GetListaPanstw(bool configDb)
        {
            // Keyed by country code. The row with id 1 is excluded, and configDb is passed through
            // to GetSqlDataTable.
            return context.Data.SqlUtils.GetSqlDataTable("select kod, nazwa from cdn.ListaPanstw() where id <> 1 order by nazwa asc", configDb).AsEnumerable().ToDictionary(row => row.Field<string>(0), row => row.Field<string>(1));
        }

        #endregion

        public bool PobierzKursEBCPoDacieSprzedazy(int rok, int kwartal)
        {
            bool result = false;
            // The expression turns a date into year*100 plus quarter using integer division: month
            // 5 gives (5+2)/3 = 2, and month 12 gives 14/3 = 4. The query selects export type 10
            // in the given OSS year and quarter, with every rate field 1 and a currency other than
            // EUR, newest quarter first.
            string sql = string.Format("SELECT DISTINCT YEAR(VaN_DataOpe) * 100 + (MONTH(VaN_DataOpe) + 2) / 3 AS RokKwartal FROM CDN.VaTNag WHERE VaN_Export = 10 AND VaN_RokOSS = {0} AND VaN_KwartalOSS = {1} AND VaN_KursNumerOSS = 1 AND VaN_KursLOSS = 1 AND VaN_KursMOSS = 1 AND VaN_Waluta<> 'EUR' ORDER BY YEAR(VaN_DataOpe) * 100 + (MONTH(VaN_DataOpe) + 2) / 3 DESC", rok, kwartal);
            using (var session = context.OptimaAccess.CreateSession() as AdoSessionClass)
            {
                object recordsAffected;
                var recordset = session.Connection.Execute(sql, out recordsAffected, 0);
                if (recordset != null && recordset.RecordCount > 0)
                {
                    while (!recordset.EOF)
                    {
                        // Year and quarter are recovered with /100 and %100. The first quarter
                        // whose rates fail to download ends the method with false.
                        int rokKwartal = ObjectExtensions2.ToInt(recordset.Fields["RokKwartal"].Value);
                        if (!PobierzKursEBCNaDzien(rokKwartal / 100, rokKwartal % 100))
                            return false;
                        result = true; //co najmniej raz zaimportowano
                        recordset.MoveNext();
                    }
                }
                else
                    if (PobierzKursEBCNaDzien(rok, kwartal))
                        return true;
            }
            return result;
        }

        public bool PobierzKursEBCNaDzien(int rok, int kwartal)
        {
            string xmlResult;
            XmlDocument xml = new XmlDocument();
            using (var session = OptimaContext.Instance.OptimaAccess.CreateSession() as AdoSessionClass)
            {
                // The rate day is the last day of the quarter's last month: quarter 2 gives month
                // 6, day 30. That date is then adjusted with GetWorkingDay before the download.
                var dataKursu = new DateTime(rok, kwartal * 3, DateTime.DaysInMonth(rok, kwartal * 3));
                var dataNBP = ((CDNBase.IApplication)OptimaContext.Instance.LoginData.Login.Application).GetWorkingDay(dataKursu, 1, 0);
                var NBP = session.CreateObject("{E389C0FF-9285-4195-8F07-7B3CBA082282}") as OP_DBIMPLib.IKursyWalutNBP;
                NBP.Login = OptimaContext.Instance.LoginData.Login;
                xmlResult = NBP.PobierzKursyEBCStr(dataNBP, 3);
                xml.LoadXml(xmlResult);
                // The service's answer is parsed as XML. A gwarancja_brak element shows a notice
                // and returns false before any rate is written.
                if (xml.GetElementsByTagName("gwarancja_brak").Count > 0)
                {
                    OptimaContext.Instance.MessageShower.ShowMessage(Optima.Common.Messages.MessageType.Information, "Usługa dostępna tylko dla programów na gwarancji");
                    return false;
                }
                var cubes = xml.GetElementsByTagName("Cube");
                // A single Cube element with no children counts as an empty answer and returns
                // false.
                if (cubes.Count == 1 && cubes[0].ChildNodes.Count == 0)
                    return false;
                var kursPub = (session.CreateObject("CDN.TypyKursowWalut", "WKu_Symbol='EBC-E'")) as TypKursuWaluty;
                var waluty = (session.CreateObject("{13AF7C7D-9807-46af-88F6-2EC6EBC7B3B7}") as CDNBase.ICollection).OfType<IWaluta>().ToArray();
                // Each currency defined in the program gets a rate for the date taken from the
                // XML. Currencies absent from the XML get the text "1" from SymbolWalutyZKursu.
                foreach (Waluta w in waluty)
                {
                    var przelicznik = 1;
                    string symbol = SymbolWalutyZKursu(xml, w.Symbol);
                    // Parsed with the invariant culture, so a dot decimal point reads the same on
                    // any locale.
                    double kursL = Convert.ToDouble(symbol, CultureInfo.InvariantCulture);
                    //Notowania nie mogą być liczbami większymi niż 7 miejsc przed i 4 miejsca po przecinku
                    double kursLRounded = Math.Round(kursL, 4);
                    // A rate with more than four decimals is stored times ten with converter 10.
                    // Example: 0.123456 rounds to 0.1235, the difference 0.000044 exceeds 0.00001,
                    // so 1.23456 is stored with KursM 10.
                    if (Math.Abs(kursL - kursLRounded) > 0.00001)
                    {
                        przelicznik = 10;
                        kursL *= przelicznik;
                    }

                    // Read again for each currency from the XML's time attribute, giving
                    // DateTime.MinValue when it is absent.
                    DateTime dataKursu2 = DataKursuEBCZXMLa(xml);

                    INotowanie notowanie = null;
                    try
                    {
                        // An existing quote is changed only when its rate differs by more than
                        // 0.0001 or its converter differs. When PobierzNotowanieEx throws, a new
                        // automatic quote is created instead.
                        notowanie = w.PobierzNotowanieEx(dataKursu2, kursPub, 1);
                        if (Math.Abs(notowanie.KursL - kursL) > 0.0001)
                        {
                            notowanie.KursL = kursL;
                        }
                        if (notowanie.KursM != przelicznik)
                            notowanie.KursM = przelicznik;
                    }
                    catch (Exception)
                    {
                        notowanie = w.Notowania.AddNew() as INotowanie;
                        notowanie.Init(w, kursPub, dataKursu2, kursL, przelicznik);
                        notowanie.Automatycznie = 1;
                        notowanie.Publikacja = dataKursu2;
                    }
                }
                // All quote changes are saved together in one session save after the loop.
                session.Save();
            }
            return true;
        }

        private string SymbolWalutyZKursu(XmlDocument xml, string symbolWaluty)
        {
            // Searches the children of the first inner Cube for a currency attribute equal to the
            // upper-cased symbol, so "usd" matches "USD". Returns that node's rate text, or "1"
            // when the XML has at most one Cube or no match.
            if (xml.GetElementsByTagName("Cube").Count > 1)
            {
                var cubeNodes = xml.GetElementsByTagName("Cube")[0].ChildNodes;
                if (cubeNodes.Count > 0)
                {
                    System.Xml.XmlNode rozmow = xml.GetElementsByTagName("Cube")[0].ChildNodes[0].ChildNodes.Find(delegate(System.Xml.XmlNode item) { return item.Attributes["currency"].InnerText.Equals(symbolWaluty.ToUpper()); });
                    if (rozmow != null)
                        return rozmow.Attributes["rate"].InnerText;
                }
            }
            return "1";
        }

        private DateTime DataKursuEBCZXMLa(XmlDocument xml)
        {
            // Reads the year, month and day at offsets 0, 5 and 8 of the first inner Cube's time
            // attribute, which fits a yyyy-MM-dd value. A missing attribute or shorter text leaves
            // DateTime.MinValue.
            var dataZDokumentu = DateTime.MinValue;
            if (xml.GetElementsByTagName("Cube") != null
                    && xml.GetElementsByTagName("Cube").Count > 0
                    && xml.GetElementsByTagName("Cube")[0].Name == "Cube"
                    && xml.GetElementsByTagName("Cube")[0].ChildNodes.Count > 0
                    && xml.GetElementsByTagName("Cube")[0].ChildNodes[0].Name == "Cube"
                    && xml.GetElementsByTagName("Cube")[0].ChildNodes[0].Attributes["time"] != null)
            {
                string data = Convert.ToString(xml.GetElementsByTagName("Cube")[0].ChildNodes[0].Attributes["time"].Value);
                if (data.Length >= 10)
                {
                    dataZDokumentu = new DateTime(Convert.ToInt32(data.Sub(0, 4)), Convert.ToInt32(data.Sub(5, 2)), Convert.ToInt32(data.Sub(8, 2)));
                }
            }
            return dataZDokumentu;
        }

        public void PrzeliczDokumentyPoEBCDlaDeklaracji(int rok, int kwartal)
        {
            // The download result is ignored, so the recalculation runs even when fetching the
            // rates failed.
            PobierzKursEBCPoDacieSprzedazy(rok, kwartal);
            PrzeliczDokumentyPoEBC(rok, kwartal);
        }

        public void PrzeliczDokumentyPoEBC(int rok, int kwartal)
        {
            // Recalculation is done entirely by the cdn.PrzeliczPoEBC procedure, with the year and
            // quarter passed as SQL parameters.
            OptimaContext.Instance.Data.SqlUtils.ExecuteSqlProcedure("cdn.PrzeliczPoEBC", new SqlParameter("@Rok", rok), new SqlParameter("@Kwartal", kwartal));
        }
    }
}
