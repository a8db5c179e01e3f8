/*
 * Downloads e-ZLA absence documents from ZUS and stores them as CDN.ZwolnieniaZUS records tied to
 * employees. GetDocumentsFromZus purges records at least 60 days old, checks the settings and
 * skips a download already done today. It then runs EzlaAutomator from the day after the last
 * check. Process matches each document to employees by PESEL or passport and adds one record per
 * match, with the references set dropping copies. The session is then saved, the newest report
 * date becomes the last check date, and the temporary folder is removed.
 */
using log4net;
using Optima.Common;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.Properties;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CDNBase;
using ezla_automator;
using ezla_automator.Dtos.ResponseDto;
using OP_KALBLib;

namespace Optima.FenvoVex.View.Services
{
    public class ZusAbsenceService
    {
        private readonly IOptimaContext _context;
        /// <summary>
        /// Holds each record added so far, compared field by field through AbsenceZUSComparer; it
        /// is never cleared, so copies are caught across all calls on the same instance.
        /// </summary>
        private HashSet<IZwolnienieZUS> references;

        public ZusAbsenceService(IOptimaContext context)
        {
            references = new HashSet<IZwolnienieZUS>(new AbsenceZUSComparer());
            _context = context;
        }

        public ZusAbsenceService()
        {
            references = new HashSet<IZwolnienieZUS>(new AbsenceZUSComparer());
            _context = Optima.Common.Logic.OptimaContext.Instance;
        }

        public bool GetDocumentsFromZus()
        {
            using (var session = _context.OptimaAccess.LoginInfo.CreateSession() as AdoSessionClass)
            {
                // Runs before the download and removes rows whose ZZUS_TS_Zal is at or before now
                // minus 60 days.
                DeleteZwolnieniaZUS();
                var folder = ConfigurationManager.AppSettings.Get("TestPathForEzlaAutomator");
                var czyFolderTestowy = false;
                // The TestPathForEzlaAutomator folder is used only when it exists and
                // IsCivAccessGranted is false; czyFolderTestowy then also skips the once-a-day
                // check and the cleanup in finally.
                if (OptimaContext.IsCivAccessGranted || !Directory.Exists(folder))
                {
                    folder = FileHelper.GetSafeTempFileName(null);
                }
                else
                {
                    czyFolderTestowy = true;
                }

                var log = LogManager.GetLogger(typeof(ZusAbsenceService));
                var mojaKonfiguracja = new EZusConfigParameters(_context);
                try
                {
                    // The only path that returns false: a missing login, either password or the
                    // company NIP.
                    if (mojaKonfiguracja.IsConfigurationCorrect == false ||
                        string.IsNullOrEmpty(_context.ConfigAccess.GetValue("FirmaNIP")))
                    {
                        Common.Logic.OptimaContext.Instance.MessageShower
                            .ShowMessage(OptimaMessageId
                                .KS_EZUS_RaportNieobecnosciBrakSkonfigurowaneEzlaAutomator);
                        return false;
                    }

                    // sprawdzanie czy plik testowy

                    if (!czyFolderTestowy)
                    {
                        // A stored date of today or later means today's report is already in, so
                        // the call returns true without downloading.
                        if (mojaKonfiguracja.LastCheckDate.Date >= DateTime.Now.Date)
                        {
                            log.Info(Resources.ZUSAbsence_AlreadyDownloadedToday);
                            //raport o nieobecnościach został już pobrany dziś
                            return true;
                        }
                    }

                    // Runs the async download on the thread pool and blocks on it;
                    // GetAwaiter().GetResult() rethrows the original exception, not an
                    // AggregateException, so the EzlaException handler still matches.
                    var maxCzast = Task.Run(async () => await CreateAutomator(mojaKonfiguracja, folder).ProcessEzlaReportAsync()).GetAwaiter().GetResult();

                    var tc = session.CreateObject("CDN.ZwolnieniaZUS", Type.Missing) as IAdoCollection;
                    // Starting from the stored date means lastDate only moves forward; null
                    // reports are skipped here but still handed to Process, which ignores them.
                    var lastDate = mojaKonfiguracja.LastCheckDate;
                    foreach (var nestedList in maxCzast)
                    {
                        if (nestedList != null)
                        {
                            if (nestedList.DaneRaportu.DataWygenerowania > lastDate)
                                lastDate = nestedList.DaneRaportu.DataWygenerowania;
                        }

                        Process(tc, nestedList);
                    }

                    // One save covers all reports; the date is stored without its time, so the
                    // next run asks for documents from the following day on.
                    tc.Session.Save();
                    mojaKonfiguracja.LastCheckDate = lastDate.Date;
                }
                catch (EzlaException ex)
                {
                    // Code 111 becomes an OptimaMessageException that carries the original as its
                    // inner exception.
                    var errorCodeOfConnectionError = 111;
                    if (ex.Code == errorCodeOfConnectionError)
                    {
                        throw new OptimaMessageException(OptimaMessageId.KS_EZUS_RaportNieobecnosciBladPolaczenia, ex);
                    }

                    // Code 116 means there is nothing to fetch: today is recorded as checked and
                    // the call succeeds. Other codes are rethrown.
                    var errorCodeOfNotHaveDocumentToDownloadFromEzus = 116;
                    if (ex.Code == errorCodeOfNotHaveDocumentToDownloadFromEzus)
                    {
                        log.Info(ex.FullDescription());
                        mojaKonfiguracja.LastCheckDate =
                            DateTime.Now
                                .Date;
                        return true;
                    }

                    throw;
                }
                finally
                {
                    // Runs on every exit from try, early returns included, and keeps the test
                    // folder.
                    if (!czyFolderTestowy)
                    {
                        FileHelper.DeleteFolder(folder);
                    }
                }
            }
            return true;
        }

        private void Process(IAdoCollection tc, RaportEzlaDto raportEzlaDto)
        {
            IEnumerable<DokumentyEzlaDto> daneDokumentuDtos = raportEzlaDto?.DokumentyEzla;
            // A null report or document list yields nothing, and documents with an empty
            // identifier are skipped.
            foreach (var ezlaDocument in daneDokumentuDtos ?? Enumerable.Empty<DokumentyEzlaDto>())
            {
                var identifier = ezlaDocument.DaneUbezpieczonego.Identyfikator.Wartosc;
                if (string.IsNullOrEmpty(identifier))
                {
                    continue; //nie udało się powiązać dokumentu z zatrudnionym
                }

                // After upper-casing, only "PASZPORT" searches the passport column; any other type
                // searches PESEL, and each matching employee gets its own record.
                var passportNumbers = GetPracIdsById(identifier, ezlaDocument.DaneUbezpieczonego.Identyfikator.Typ.ToUpper() == "PASZPORT");
                foreach (var t in passportNumbers)
                {
                    AddEzlaDocumentToReference(tc, t, ezlaDocument, raportEzlaDto.DaneRaportu.DataWygenerowania.ToString("yyyy-MM-dd"));
                }
            }
        }

        /// <summary>
        /// departmentId holds a PRE_PraId value. Every field, Raport included, is set before
        /// CheckIfExistRecord because the comparer hashes all of them; a record equal to one
        /// already seen is deleted again, so only the first copy is saved.
        /// </summary>
        private void AddEzlaDocumentToReference(IAdoCollection tc, int departmentId, DokumentyEzlaDto ezlaDocument, string raportDate)
        {
            var sym = (IZwolnienieZUS)tc.AddNew(null);
            sym.PraId = departmentId;

            SetWorkerData(ezlaDocument, sym);
            SetZwolnienieZUSData(ezlaDocument, sym);
            sym.Raport = raportDate;

            if (CheckIfExistRecord(sym))
            {
                tc.Delete(sym);
            }
        }

        private void SetWorkerData(DokumentyEzlaDto ezlaDocument, IZwolnienieZUS zwolnienieZUS)
        {
            zwolnienieZUS.Imie = ezlaDocument.DaneUbezpieczonego.Imie;
            zwolnienieZUS.Nazwisko = ezlaDocument.DaneUbezpieczonego.Nazwisko;
            // PESEL is filled only for PESEL identifiers; passport documents leave it empty.
            zwolnienieZUS.PESEL = ezlaDocument.DaneUbezpieczonego.Identyfikator.Typ.ToUpper() == "PESEL"
                ? ezlaDocument.DaneUbezpieczonego.Identyfikator.Wartosc
                : string.Empty;
        }

        private void SetZwolnienieZUSData(DokumentyEzlaDto ezlaDocument, IZwolnienieZUS zwolnienieZUS)
        {
            // "TAK" in any letter case sets Anulowane to 1 and anything else to 0; a missing
            // DataWystawienia becomes DateTimeExtensions.NullDateTime.
            zwolnienieZUS.Anulowane = ezlaDocument.DaneDokumentu.CzyAnulowane.ToUpper() == "TAK" ? 1 : 0;
            zwolnienieZUS.Status = ezlaDocument.DaneDokumentu.Status;
            zwolnienieZUS.Seria = ezlaDocument.DaneDokumentu.Seria;
            zwolnienieZUS.Numer = ezlaDocument.DaneDokumentu.Numer;
            zwolnienieZUS.DataWystawienia = ezlaDocument.DaneDokumentu.DataWystawienia ??
                                            DateTimeExtensions.NullDateTime;
            zwolnienieZUS.DataZwolnieniaOd = ezlaDocument.DaneDokumentu.OkresZwolnienia.DataOd;
            zwolnienieZUS.DataZwolnieniaDo = ezlaDocument.DaneDokumentu.OkresZwolnienia.DataDo;
            zwolnienieZUS.SzpitalOd = ezlaDocument.DaneDokumentu.OkresWSzpitalu.DataOd;
            zwolnienieZUS.SzpitalDo = ezlaDocument.DaneDokumentu.OkresWSzpitalu.DataDo;
            zwolnienieZUS.KodChoroby = GetDiseaseCode(ezlaDocument.DaneDokumentu);
            zwolnienieZUS.KodPokrewienstwa = ezlaDocument.DaneDokumentu.KodPokrewienstwaString;
        }

        private int[] GetPracIdsById(string value, bool passport)
        {
            var parameters = new[] { new SqlParameter("@identifier", value) };
            // Only the column name is built into the SQL, from two fixed names, while the
            // identifier goes in as a parameter. DISTINCT lists each employee once, and no match
            // gives an empty array, so nothing is added.
            return Optima.Common.Logic.OptimaContext.Instance.Data.SqlUtils
                .GetSqlDataTable($"SELECT DISTINCT PRE_PraId FROM CDN.PracEtaty WHERE {(passport ? "PRE_Paszport" : "PRE_Pesel")} = @identifier", false, parameters)
                .AsEnumerable().Select(row => Convert.ToInt32(row[0])).ToArray();
        }

        private string GetDiseaseCode(DaneDokumentuDto daneDokumentuDto)
        {
            var codes = new List<string>
            {
                daneDokumentuDto.KodChorobyA, daneDokumentuDto.KodChorobyB, daneDokumentuDto.KodChorobyC,
                daneDokumentuDto.KodChorobyD, daneDokumentuDto.KodChorobyE
            };

            // Joins the non-empty codes A to E in order with no separator: "A1", empty, "C3" gives
            // "A1C3".
            return string.Join("", codes.Where(s => !string.IsNullOrEmpty(s)));
        }

        private class AppConfigProvider : IAppConfigProvider
        {
            /// <summary>
            /// Lets the automator read the application's AppSettings.
            /// </summary>
            public string GetAppSetting(string key)
            {
                return ConfigurationManager.AppSettings.Get(key);
            }
        }

        private EzlaAutomator CreateAutomator(EZusConfigParameters mojaKonfiguracja, string msgGenerationDirectory)
        {
            var appConfigProvider = new AppConfigProvider();
            // The download starts one day after LastCheckDate, which the getter has already
            // limited to 31 days back.
            return new EzlaAutomator(mojaKonfiguracja.Login, _context.ConfigAccess.GetValue("FirmaNIP"),
                mojaKonfiguracja.Password,
                mojaKonfiguracja.LastCheckDate.AddDays(1), mojaKonfiguracja.PasswordForZip, msgGenerationDirectory,
                null, appConfigProvider);
        }

        private bool CheckIfExistRecord(IZwolnienieZUS zwolnienieZUS)
        {
            // HashSet.Add returns false when an equal record is present, so true marks a copy; the
            // first copy stays in the set.
            if (!references.Add(zwolnienieZUS))
            {
                return true;
            }

            return false;

        }

        private void DeleteZwolnieniaZUS()
        {
            var sql = "DELETE FROM CDN.ZwolnieniaZUS WHERE ZZUS_TS_Zal <= CONVERT(DATETIME, @Date, 120)";
            var parameter = new SqlParameter("@Date", SqlDbType.DateTime2) { Value = DateTime.Now.AddDays(-60) };
            Optima.Common.Logic.OptimaContext.Instance.Data.SqlUtils.ExecuteSqlQuery(sql, false, parameter);
        }

    }

    public class AbsenceZUSComparer : IEqualityComparer<IZwolnienieZUS>
    {
        /// <summary>
        /// Equal only when all sixteen fields match; null on either side, even both, counts as
        /// unequal.
        /// </summary>
        public bool Equals(IZwolnienieZUS? x, IZwolnienieZUS? y)
        {
            if (x == null || y == null) return false;

            return x.PraId == y.PraId &&
                   x.Imie == y.Imie &&
                   x.Nazwisko == y.Nazwisko &&
                   x.PESEL == y.PESEL &&
                   x.Anulowane == y.Anulowane &&
                   x.Status == y.Status &&
                   x.Seria == y.Seria &&
                   x.Numer == y.Numer &&
                   x.DataWystawienia == y.DataWystawienia &&
                   x.DataZwolnieniaOd == y.DataZwolnieniaOd &&
                   x.DataZwolnieniaDo == y.DataZwolnieniaDo &&
                   x.SzpitalOd == y.SzpitalOd &&
                   x.SzpitalDo == y.SzpitalDo &&
                   x.KodChoroby == y.KodChoroby &&
                   x.KodPokrewienstwa == y.KodPokrewienstwa &&
                   x.Raport == y.Raport;
        }

        public int GetHashCode(IZwolnienieZUS obj)
        {
            if (obj == null) return 0;

            // HashCode.Combine takes at most eight values, so the sixteen fields go in two groups
            // of eight that are combined again, matching the fields Equals compares.
            return HashCode.Combine(
                HashCode.Combine(obj.PraId, obj.Imie, obj.Nazwisko, obj.PESEL, obj.Anulowane, obj.Status, obj.Seria, obj.Numer), HashCode.Combine(obj.DataWystawienia, obj.DataZwolnieniaOd, obj.DataZwolnieniaDo, obj.SzpitalOd
                    , obj.SzpitalDo, obj.KodChoroby, obj.KodPokrewienstwa, obj.Raport
                ));
        }
    }

}
