/*
 * Runs one Wydruk through the external sPrint report engine. The constructor locates the sPrint
 * installation and builds the local and global object ids, then refreshDefinicja reads the SQL
 * query from the definition bytes and records the definition's own filter and sort. UstawFiltr and
 * UstawSortowanie re-parse sqlSPrint2 on every call and splice new WHERE and ORDER BY text into it
 * at the offsets the parser returns. Preview, print and export each build a fresh sPrint helper
 * from the same installation and ids, and pass it the definition bytes plus getValuators, which
 * bundles the current SQL, the dynamic parameters and the connection data. Failed results go to
 * HandleOperationError.
 */
using Dalnerix.BI.sPrint.Integration;
using Dalnerix.BI.sPrint.Integration.Models;
using Logging;
using Optima.Common.DataAccess.DataBase;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Properties;
using Optima.Common.Logic.Services;
using Optima.Common.Logic.Wydruki;
using Optima.Common.Logic.Wydruki.LegacySPrint;
using Optima.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Optima.Common.Logic.Wydruki.LegacySPrint
{
    public class WykonywaczWydrukuDedykowany_sPrint2 : WykonywaczWydrukuDedykowanyBase2, IWykonywaczWydrukuDedykowany2
    {
        /// <summary>
        /// Assigned in the constructor; refreshDefinicja does nothing while it is still null.
        /// </summary>
        SPrintInstallation SPrintInstallationObj;
        /// <summary>
        /// Operator id, shared by every definition this operator opens.
        /// </summary>
        string sPrintObjIdGlobal = String.Empty;
        /// <summary>
        /// Built from the report kind and id, so each definition gets its own sPrint object.
        /// </summary>
        string sPrintObjIdLocal = String.Empty;
        /// <summary>
        /// Raw definition bytes passed to every sPrint call. An empty DefinicjaWydruku leaves the
        /// previous bytes in place.
        /// </summary>
        byte[] definicja = null;
        /// <summary>
        /// Current query text, including any filter and ORDER BY spliced in later; getValuators
        /// sends this text to sPrint.
        /// </summary>
        string sqlSPrint2 = string.Empty;
        string sqlSPrint2WhereTrimmed = string.Empty;
        /// <summary>
        /// Created only when refreshDefinicja finds a definition, and reused by UstawSortowanie.
        /// </summary>
        WykonywaczWydrukuDedykowany_sPrint2_Parser parser = null;
        /// <summary>
        /// Reads and sets report parameters. Created in refreshDefinicja, or lazily in
        /// WczytajParametryDynamiczne.
        /// </summary>
        WykonywaczWydrukuDedykowany_sPrint2_Params paramObjectGlobal = null;
        /// <summary>
        /// Sort clause of the definition as loaded. Only refreshDefinicja changes it, so
        /// SortowanieDefinicji_Silnik keeps reporting the original sort.
        /// </summary>
        string sortSPrint2 = null;
        /// <summary>
        /// Sort clause currently in sqlSPrint2, returned by SortowanieBiezace_Silnik.
        /// </summary>
        string sortSPrintWhereTrimmed = null;
        /// <summary>
        /// Copy number passed to the parameter setup; stays -1 until UstawNrKopii is called.
        /// </summary>
        int NrKopii = -1;
        bool CzyDefinicjaWPliku;
        string DefinicjaWyd;

        static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(WykonywaczWydrukuDedykowany_sPrint2));
        /// <summary>
        /// Wraps the class's log4net logger in the ILogger form the sPrint document printer takes.
        /// </summary>
        static readonly ILogger sPrintLogger = new Log4NetSPrintLogger(log);

        public WykonywaczWydrukuDedykowany_sPrint2(Wydruk wydruk, WykonywaczWydruku wykonywacz)
            : base(wydruk, wykonywacz)
        {
            sPrintObjIdLocal = "";
            sPrintObjIdGlobal = "";
            sqlSPrint2 = String.Empty;
            sqlSPrint2WhereTrimmed = String.Empty;

            // Throws OptimaMessageException when no valid installation is found. The ids must be
            // set before refreshDefinicja, because it passes them to the printer and parameter
            // objects. Example: a user report with ID 42 gets the local id "U42".
            SPrintInstallationObj = getSPrintInstallation();
            // obiekt sprint to użytkownik + nazwa definicji + operator (osobna definicja dla każdego operatora)
            sPrintObjIdLocal = (Wydruk.Standardowy ? "S" : "U") + Wydruk.ID.ToString();
            sPrintObjIdGlobal = OptimaContext.Instance.LoginData.OperatorId.ToString();
            refreshDefinicja();
        }

        private static string getSPrintInstallationPath()
        {
            // The handler passed to the provider discards any exception it reports, so a bad
            // location only surfaces when SPrintInstallation is constructed.
            string result = new SPrintInstallationPathProvider(ex => { }).GetPath();
            return result;
        }

        private static SPrintInstallation getSPrintInstallation()
        {
            string sPrintInstallationPath = getSPrintInstallationPath();
            try
            {
                return new SPrintInstallation(sPrintInstallationPath);
            }
            catch (Exception e)
            {
                // Wraps any construction failure in a user-facing message about the sPrint
                // location and keeps the cause as the inner exception.
                throw new OptimaMessageException(OptimaMessageId.NiewlasciwaLokalizacjaNarzedziaSprint2ZainstalujSprint2PonowLubNaprawNarzedziaSprint2, e);
            }
        }

        /// <summary>
        /// Probes the installation the same way as the constructor, but turns any exception into
        /// false instead of throwing.
        /// </summary>
        public static bool CheckInstalation()
        {
            string sPrintInstallationPath = getSPrintInstallationPath();
            try
            {
                SPrintInstallation sPrintInstallation = new SPrintInstallation(sPrintInstallationPath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public override string NazwaSilnika
        {
            get
            {
                return "sPrint";
            }
        }

        /// <summary>
        /// Metoda pobiera definicję wydruku - jeżeli silnik przechowuję definicję w pliku,  nie trzeba przechowywać jej w instancji obiektu, wystarczy 
        /// jeżeli będzie obiektem pomocniczym, aby odczytać potrzebne informacje.
        /// </summary>
        private void refreshDefinicja()
        {
            // Guards any call made before the constructor assigns the installation object.
            if (SPrintInstallationObj == null) return;

            // obsługa szablonów z plikami
            if (DefinicjaWydruku.Length != 0)//not empty
            {
                definicja = new byte[DefinicjaWydruku.Length];
                // Converts the stored definition string into the byte form that sPrint reads.
                definicja = new StrUtils().str2buf(DefinicjaWydruku, false);
            }

            ClientInfo clientInfo = WykonywaczWydrukuDedykowany_sPrint2_ActionBase.GetClientInfo();
            LicenseInfo licInfo = WykonywaczWydrukuDedykowany_sPrint2_ActionBase.GetLicenseInfo();
            if ((definicja != null) && (definicja.Length > 0))
            {
                // A temporary printer is used only to pull the SQL query out of the definition.
                SPrintDocumentPrinter _printer =
                    new SPrintDocumentPrinter(SPrintInstallationObj, clientInfo, licInfo,
                        sPrintObjIdLocal, sPrintObjIdGlobal, definicja, sPrintLogger);
                sqlSPrint2 = sqlSPrint2WhereTrimmed = _printer.GetSqlQuery();
                parser = new WykonywaczWydrukuDedykowany_sPrint2_Parser();

                int filterFullStart;
                int filterReplaceStart;
                int filterTrimmedWhereStartOffset;
                // Only the filter text is kept here; the offsets are recomputed from the current
                // SQL on each UstawFiltr call.
                FiltrBiezacy_Silnik = parser.GetFilter(sqlSPrint2, out filterFullStart,
                    out filterReplaceStart, out filterTrimmedWhereStartOffset);
                // Keeps the definition's own filter so that UstawFiltr can AND it with a caller's
                // filter.
                FiltrDefinicji_Silnik = FiltrBiezacy_Silnik;

                int sortFullStart;
                int sortReplaceStart;
                int sortTrimmedWhereStartOffset;
                sortSPrint2 = sortSPrintWhereTrimmed = parser.GetSortOrder(sqlSPrint2, out sortFullStart,
                    out sortReplaceStart, out sortTrimmedWhereStartOffset);

                paramObjectGlobal = new WykonywaczWydrukuDedykowany_sPrint2_Params(SPrintInstallationObj, clientInfo, licInfo, sPrintObjIdLocal, sPrintObjIdGlobal);
            }
            else
            {
                // Without definition bytes the query, filters and sorts become null;
                // paramObjectGlobal and parser keep their earlier values.
                sqlSPrint2 = sqlSPrint2WhereTrimmed = null;
                FiltrBiezacy_Silnik = FiltrDefinicji_Silnik = null;
                sortSPrintWhereTrimmed = sortSPrint2 = null;
            }
        }

        public override bool CzyDefinicjaWydrukuWPliku
        {
            get { return CzyDefinicjaWPliku; }
            set { CzyDefinicjaWPliku = value; }
        }

        /// <summary>    
        /// Pobiera i ustawia zawartość definicji wydruku, która jest analizowana
        /// </summary>
        public override string DefinicjaWydruku
        {
            get
            {
                return DefinicjaWyd;
            }
            set
            {
                DefinicjaWyd = value;
                // Setting a new definition immediately re-parses it, discarding any filter or sort
                // spliced into the previous SQL.
                refreshDefinicja();
            }
        }

        /// <summary>
        /// Metoda ustawia filtrowanie wydruku wg. filtru sqlFilter
        /// </summary>
        public override void UstawFiltr(String sqlFilter, bool append)
        {
            int filterFullStart;
            int filterReplaceStart;
            int filterTrimmedWhereStartOffset;
            // Re-parses the SQL as it is now, which may already hold an earlier filter, so the
            // offsets match the current text.
            FiltrBiezacy_Silnik = new WykonywaczWydrukuDedykowany_sPrint2_Parser().GetFilter(sqlSPrint2, out filterFullStart,
                    out filterReplaceStart, out filterTrimmedWhereStartOffset);

            if (!string.IsNullOrEmpty(sqlFilter))
            {
                if (!string.IsNullOrEmpty(FiltrBiezacy_Silnik))
                {
                    // Example: if the definition filter is "A=1" and sqlFilter is "B=2", append
                    // gives "(A=1) AND (B=2)" and no append gives "B=2". Append always builds on
                    // the definition filter, not the current one, so repeated calls do not pile
                    // up.
                    FiltrBiezacy_Silnik = append && !string.IsNullOrEmpty(FiltrDefinicji_Silnik) ? "(" + FiltrDefinicji_Silnik + ") AND (" + sqlFilter + ")" : sqlFilter;
                    // Replaces the text from filterReplaceStart through the character at
                    // filterTrimmedWhereStartOffset with the new filter, padded with a space on
                    // each side.
                    sqlSPrint2 = sqlSPrint2.Substring(0, filterReplaceStart) + " " + FiltrBiezacy_Silnik + " " + sqlSPrint2.Substring(filterTrimmedWhereStartOffset + 1);
                }
                else
                {
                    // The query has no filter yet, so a WHERE clause is inserted at the offset the
                    // parser reported.
                    FiltrBiezacy_Silnik = sqlFilter;
                    //dodanie filtru dla aktualnej definicji
                    if (filterReplaceStart == sqlSPrint2.Length)
                        sqlSPrint2 += " WHERE (" + FiltrBiezacy_Silnik + ")";
                    else if (filterReplaceStart < (sqlSPrint2.Length - 1))
                    {
                        // Keeps the character at filterReplaceStart, then inserts the WHERE clause
                        // and the rest of the query after it.
                        sqlSPrint2 = sqlSPrint2.Substring(0, filterReplaceStart + 1) + " WHERE (" + FiltrBiezacy_Silnik + ")" + sqlSPrint2.Substring(filterReplaceStart + 1);
                    }
                    else
                        sqlSPrint2 = sqlSPrint2.Substring(0, filterReplaceStart + 1) + " WHERE (" + FiltrBiezacy_Silnik + ")";
                }
            }
            else
            {
                // An empty filter with append set leaves the query unchanged; without append the
                // whole filter part is cut from filterFullStart up to, but not including, the
                // character at filterTrimmedWhereStartOffset.
                if (!string.IsNullOrEmpty(FiltrBiezacy_Silnik) && !append)
                {
                    //wyczyszczenie filtru dla aktualnej definicji
                    FiltrBiezacy_Silnik = "";
                    sqlSPrint2 = sqlSPrint2.Substring(0, filterFullStart) + sqlSPrint2.Substring(filterTrimmedWhereStartOffset);
                }
            }
        }

        [Localizable(false)]
        private string preprocessSimpleSeparator(string sql_filter)
        {
            string result = sql_filter;
            int current = -1;
            bool is_inside_apostrophe = false;
            while (++current < result.Length)
            {
                string current_char = result.Substring(current, 1);
                // A doubled apostrophe inside a literal toggles the flag twice, so the state after
                // it is unchanged. The double quotes inserted below never toggle it.
                if (current_char == "'")
                    is_inside_apostrophe = !is_inside_apostrophe;
                else if (!is_inside_apostrophe)
                {
                    if (current_char == "_")
                    {
                        int simple_separator_start = current;
                        int first_char_before_simple_separator = current;
                        // Walks back over letters and digits to find where the prefix starts.
                        do
                            first_char_before_simple_separator--;
                        while ((first_char_before_simple_separator >= 0) &&
                            char.IsLetterOrDigit(result.Substring(first_char_before_simple_separator, 1), 0));

                        // An identifier already preceded by a dot is treated as qualified and
                        // skipped.
                        if ((first_char_before_simple_separator >= 0) && (result.Substring(first_char_before_simple_separator, 1) == "."))
                            continue;

                        int table_name_start = first_char_before_simple_separator + 1;
                        int table_name_end = simple_separator_start;
                        // Walks forward over letters, digits and underscores to find the last
                        // character of the identifier.
                        do
                            table_name_end++;
                        while ((table_name_end < result.Length) && ((char.IsLetterOrDigit(result.Substring(table_name_end, 1), 0)) || (result.Substring(table_name_end, 1) == "_")));
                        table_name_end--;

                        // Only the part before the first underscore is used for the lookup, in
                        // upper case.
                        string table_name = result.Substring(table_name_start, simple_separator_start - table_name_start).ToUpper();

                        // sprawdzanie czy nazwa tabeli znajduje się w liście tabelOptimy
                        if (OptimaContext.Instance.Data.DatabasesInfo[DatabaseType.Company].GetEntityByPrefix(table_name) != null)
                        {
                            string tableSchemaName = ((DatabaseElementInfo)OptimaContext.Instance.Data.DatabasesInfo[DatabaseType.Company].GetEntityByPrefix(table_name)).Name;
                            if (!string.IsNullOrEmpty(tableSchemaName))
                            {
                                result = result.Substring(0, table_name_start) + "\"" + tableSchemaName + "\"" + "." + "\"" + result.Substring(table_name_start, table_name_end - table_name_start + 1) + "\"" + result.Substring(table_name_end + 1);
                                // Moves the cursor onto the identifier's last character in the
                                // rewritten string, shifted by the length of the inserted prefix;
                                // the loop's increment then lands on the closing quote.
                                current = table_name_end + ("\"" + tableSchemaName + "\"" + "." + "\"").Length;
                            }
                            else
                                current = table_name_end;
                        }
                        else
                            current = table_name_end;
                    }
                }
            }// while (++current < result.Length)
            return result;
        }

        public override object SortowanieDefinicji_Silnik { get { return sortSPrint2; } }

        public override object SortowanieBiezace_Silnik { get { return sortSPrintWhereTrimmed; } }

        public override void UstawSortowanie(object _sortowanie)
        {
            // Only string sort clauses are accepted; any other type throws an ArgumentException
            // that names the engine.
            if (!(_sortowanie is string))
                throw new ArgumentException(String.Format(Wydruki_Resources.Ten_silnik_wydruku_nie_obsługuje_sortowania_podanego_typu, NazwaSilnika), "_sortowanie");
            string sortowanie = Convert.ToString(_sortowanie);

            int sortFullStart;
            int sortReplaceStart;
            int sortTrimmedWhereStartOffset;
            // Uses the parser from refreshDefinicja, so a non-empty definition must be loaded
            // before sorting can be set.
            sortSPrintWhereTrimmed = parser.GetSortOrder(sqlSPrint2, out sortFullStart,
                out sortReplaceStart, out sortTrimmedWhereStartOffset);

            if (!string.IsNullOrEmpty(sortowanie))
            {
                // The property reads the value just re-parsed, so this checks whether the query
                // already has an ORDER BY.
                if (!string.IsNullOrEmpty((string)SortowanieBiezace_Silnik))
                {
                    if (sortReplaceStart >= 0 && sortTrimmedWhereStartOffset >= 0)
                    {
                        sortSPrintWhereTrimmed = sortowanie;
                        // Swaps the old sort text for the new one between the two parser offsets
                        // and keeps the ORDER BY keyword.
                        sqlSPrint2 = sqlSPrint2.Substring(0, sortReplaceStart) + SortowanieBiezace_Silnik + sqlSPrint2.Substring(sortTrimmedWhereStartOffset);
                    }
                }
                else if (sortReplaceStart >= 0 && sortTrimmedWhereStartOffset >= 0)
                {
                    sortSPrintWhereTrimmed = sortowanie;
                    // No sort exists yet, so " ORDER BY " plus the new clause is inserted at
                    // sortReplaceStart and all later text is kept.
                    sqlSPrint2 = sqlSPrint2.Substring(0, sortReplaceStart) + " ORDER BY " + SortowanieBiezace_Silnik + sqlSPrint2.Substring(sortReplaceStart);
                }
            }
            else
            {
                // An empty clause removes the existing sort text. If either offset is negative the
                // query is left as it is.
                if (!string.IsNullOrEmpty((string)SortowanieBiezace_Silnik))
                {
                    if (sortReplaceStart >= 0 && sortTrimmedWhereStartOffset >= 0)
                    {
                        sortSPrintWhereTrimmed = string.Empty;
                        sqlSPrint2 = sqlSPrint2.Substring(0, sortReplaceStart) + sqlSPrint2.Substring(sortTrimmedWhereStartOffset);
                    }
                }
            }
        }

        [Localizable(false)]
        public override IDictionary<string, DynamicParameter> WczytajParametryDynamiczne()
        {
            // Builds the parameter helper lazily when a definition exists but the helper does not.
            if (paramObjectGlobal == null && (definicja != null) && (definicja.Length > 0))
            {
                ClientInfo clientInfo = WykonywaczWydrukuDedykowany_sPrint2_ActionBase.GetClientInfo();
                LicenseInfo licInfo = WykonywaczWydrukuDedykowany_sPrint2_ActionBase.GetLicenseInfo();
                paramObjectGlobal = new WykonywaczWydrukuDedykowany_sPrint2_Params(SPrintInstallationObj, clientInfo, licInfo, sPrintObjIdLocal, sPrintObjIdGlobal);
            }

            // Returns null when there is no definition to read parameters from.
            if (paramObjectGlobal == null)
                return null;

            return paramObjectGlobal.ReadOptimaDynamicParametersFromReportDefinition(definicja);
        }

        private ICollection<DocumentParameter> setDynamicParams()
        {
            // Fills the report's parameters from the Wydruk's dynamic values and the stored copy
            // number, then returns them for the sPrint call.
            return paramObjectGlobal.SetAndGetDynamicParameters(definicja, Wydruk.ParametryDynamiczne, NrKopii);
        }

        public override IList<UrzadzenieWydrukuFormatEksportu> ObslugiwaneFormatyEksportuPliku
        {
            get
            {
                // A new list is built on each read, so callers may change it freely.
                List<UrzadzenieWydrukuFormatEksportu> res = new List<UrzadzenieWydrukuFormatEksportu>();
                res.Add(UrzadzenieWydrukuFormatEksportu.PortableDocFormat);
                res.Add(UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword);
                res.Add(UrzadzenieWydrukuFormatEksportu.ExcelXlsx);
                res.Add(UrzadzenieWydrukuFormatEksportu.WordForWindowsDocx);
                return res;
            }
        }

        public override bool CzyOdczytLandscapeWymagaUruchomieniaSilnika { get { return true; } }


        public override bool CzyObslugaNumeruKopiiWDefinicji()
        {
            var res = false;
            // Both names are upper-cased, so the match ignores letter case.
            var nrKopiiParameterTmpName = Wydruk.WYDRUKI_NAZWA_ZMIENNEJ_NR_KOPII.ToUpper();
            // Needs paramObjectGlobal, which exists only once a definition has been loaded or
            // WczytajParametryDynamiczne has created it.
            var allParameters = paramObjectGlobal.GetReportParameters(definicja);
            foreach (var parameter in allParameters)
            {
                if (parameter.Name.ToUpper() == nrKopiiParameterTmpName)
                {
                    res = true;
                    break;
                }
            }

            return res;
        }

        public override void UstawNrKopii(int _nrKopii)
        {
            NrKopii = _nrKopii;
        }

        public override object EdytujDefinicje(IPrintView printView, IDictionary<string, object> parametryDodatkowe)
        {
            byte[] new_definicja = null;
            WykonywaczWydrukuDedykowany_sPrint2_Editor editor = new WykonywaczWydrukuDedykowany_sPrint2_Editor(SPrintInstallationObj, sPrintObjIdLocal, sPrintObjIdGlobal);
            // Opens an empty editor when there is no definition yet, otherwise edits the current
            // bytes; both receive the same connection data used for printing.
            OperationResult operationResult = (definicja == null || definicja.Length == 0) ? editor.EditNew(getDatabaseConnectionInfo(), out new_definicja) : editor.Edit(definicja, getDatabaseConnectionInfo(), out new_definicja);
            // HandleOperationError throws for every error when called without the async flag, so
            // the result is returned only after success.
            if (!operationResult.Result)
                HandleOperationError(operationResult);
            else if (new_definicja != null)
            {
                definicja = new_definicja;
                // The edited bytes are stored on the Wydruk as well, and then re-parsed, so the
                // SQL, filter and sort reflect the new definition.
                Wydruk.ImportujDefinicjeZTablicyBajtow(new_definicja);
                refreshDefinicja();
            }
            return operationResult;
        }

        public override object Podgladaj(IPrintView printView)
        {
            // The preview PDF goes next to the temporary definition file, with its extension
            // changed to .pdf.
            string fileName = Path.ChangeExtension(ObliczTymczasowyPlikDefinicji(), ".pdf");
            // A failed export throws inside EksportujDoPliku, so the file name is returned only
            // after a successful export.
            if (((OperationResult)EksportujDoPliku(UrzadzenieWydrukuFormatEksportu.PortableDocFormat, fileName)).Result)
                if (!Wydruk.PodgladNadwydrukuKaskadowegoZLaczeniemPDF)
                    WykonywaczWydruku.PodgladPlikuWynikowego(fileName);
            return fileName;
        }

        [Localizable(false)]
        public override async Task PodgladajAsync(IPrintView printView)
        {
            string tempFileName = Path.ChangeExtension(ObliczTymczasowyPlikDefinicji(), ".pdf");
            Dispatcher callerDispatcher = Dispatcher.CurrentDispatcher;
            WykonywaczWydrukuDedykowany_sPrint2_Exporter exporter = new WykonywaczWydrukuDedykowany_sPrint2_Exporter(SPrintInstallationObj, sPrintObjIdLocal, sPrintObjIdGlobal);
            // The continuation is not awaited, so this method returns before the export finishes;
            // the result is handled when the export task completes.
            exporter.ExportToFileAsync(definicja, getValuators(), tempFileName, default(FileFormat)).ContinueWith(task =>
            {
                if (task.Result.Result)
                {
                    if (!Wydruk.PodgladNadwydrukuKaskadowegoZLaczeniemPDF)
                        WykonywaczWydruku.PodgladPlikuWynikowego(tempFileName);
                }
                else
                {
                    try
                    {
                        HandleOperationError(task.Result);
                    }
                    catch (Exception ex)
                    {
                        // Rethrows the error through the dispatcher of the thread that started the
                        // preview, because an exception thrown inside the continuation would
                        // otherwise stay unobserved in the task.
                        callerDispatcher.BeginInvoke(new Action(() => { throw ex; }));
                    }
                }
            });
        }

        public override object Drukuj(int iloscKopii)
        {
            int leftMarginTenthOfMillimeters = -1;
            int topMarginTenthOfMillimeters = -1;
            // Margins come back in tenths of a millimetre; the right and bottom margins are passed
            // to the printer as 0.
            PobierzMarginesy(Urzadzenie.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings, out leftMarginTenthOfMillimeters, out topMarginTenthOfMillimeters);

            WykonywaczWydrukuDedykowany_sPrint2_Printer printer = new WykonywaczWydrukuDedykowany_sPrint2_Printer(SPrintInstallationObj, sPrintObjIdLocal, sPrintObjIdGlobal);
            OperationResult operationResult = printer.Print(definicja, getValuators(), iloscKopii,
                Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaInna,
                Urzadzenie.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings,
                leftMarginTenthOfMillimeters, 0, topMarginTenthOfMillimeters, 0);
            // Any failure throws from HandleOperationError, so the returned result always reports
            // success.
            if (!operationResult.Result)
                HandleOperationError(operationResult);
            return operationResult;
        }

        [Localizable(false)]
        public override async Task DrukujAsync(int iloscKopii)
        {
            int leftMarginTenthOfMillimeters = -1;
            int topMarginTenthOfMillimeters = -1;
            PobierzMarginesy(Urzadzenie.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings, out leftMarginTenthOfMillimeters, out topMarginTenthOfMillimeters);

            WykonywaczWydrukuDedykowany_sPrint2_Printer printer = new WykonywaczWydrukuDedykowany_sPrint2_Printer(SPrintInstallationObj, sPrintObjIdLocal, sPrintObjIdGlobal);
            OperationResult operationResult = await printer.PrintAsync(definicja, getValuators(), iloscKopii,
                Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaInna,
                Urzadzenie.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings,
                leftMarginTenthOfMillimeters, 0, topMarginTenthOfMillimeters, 0);
            if (!operationResult.Result)
                HandleOperationError(operationResult, true);
        }

        public override object EksportujDoPliku(UrzadzenieWydrukuFormatEksportu format, string plikWynikowy)
        {
            WykonywaczWydrukuDedykowany_sPrint2_Exporter exporter = new WykonywaczWydrukuDedykowany_sPrint2_Exporter(SPrintInstallationObj, sPrintObjIdLocal, sPrintObjIdGlobal);
            OperationResult operationResult = exporter.ExportToFile(definicja, getValuators(), plikWynikowy, format);
            if (!operationResult.Result)
                HandleOperationError(operationResult);
            return operationResult;
        }

        public Task<OperationResult> EksportujDoPlikuAsync(UrzadzenieWydrukuFormatEksportu format, string plikWynikowy)
        {
            // Converts the format into sPrint's FileFormat here, whereas the synchronous export
            // passes the format through unchanged.
            FileFormat fileFormat = WykonywaczWydrukuDedykowany_sPrint2_Exporter.ConvertUrzadzenieWydrukuFormatEksportuTosPrintFileFormat(format);
            WykonywaczWydrukuDedykowany_sPrint2_Exporter exporter = new WykonywaczWydrukuDedykowany_sPrint2_Exporter(SPrintInstallationObj, sPrintObjIdLocal, sPrintObjIdGlobal);
            // The failed result is returned as it is and is not passed to HandleOperationError;
            // the caller must check it.
            return exporter.ExportToFileAsync(definicja, getValuators(), plikWynikowy, fileFormat);
        }

        private PackageModification getValuators()
        {
            // Reads the current sqlSPrint2, so any filter or sort must be set before printing or
            // exporting to take effect.
            var parameters = setDynamicParams();
            DatabaseConnectionInfo databaseConnectionInfo = getDatabaseConnectionInfo();
            return new PackageModification(sqlSPrint2, parameters.AsEnumerable(), databaseConnectionInfo);
        }

        private DatabaseConnectionInfo getDatabaseConnectionInfo()
        {
            int? port = null;
            // Both the connection and the command timeout are set to this value.
            int connectionTimeout = 60000;
            int commandTimeout = connectionTimeout;
            string adapter = null;
            // With m_NT the connection uses Windows authentication and no credentials; otherwise
            // it uses SQL login with m_uid and the decrypted password.
            DatabaseConnectionType connectionType = m_NT ? DatabaseConnectionType.MsSqlWindows : DatabaseConnectionType.MsSql;
            DatabaseCredentials credentials = m_NT ? null : new DatabaseCredentials(m_uid, m_pass.ToInsecureString());
            return new DatabaseConnectionInfo(m_svr, port, connectionTimeout, commandTimeout, adapter, connectionType, credentials, m_db);
        }

        /// <summary>
        /// Obsługuje wyjątek o charakterze sPrint
        /// </summary>
        public void HandleOperationError(OperationResult operationResult, bool _fromAsync = false)
        {
            string msg = "";
            // A null DetailedError is treated as Unknown and falls into the default branch.
            var detailedError = DetailedError.Unknown;
            if (operationResult.DetailedError != null)
                detailedError = operationResult.DetailedError.Value;
            switch (detailedError)
            {
                case DetailedError.InvalidSql:
                    // The message shows the current query, with each line feed replaced by the
                    // platform newline so that it displays line by line.
                    msg = String.Format(Wydruki_Resources.sPrint_Error_BadSql, sqlSPrint2.Replace("\n", Environment.NewLine));
                    log.Error(msg);
                    throw new Exception(msg);
                case DetailedError.MissingParameters:
                    string paramName = "";
                    // Joins the names with ", "; for example, missing A and B gives "A, B".
                    foreach (string s in operationResult.MissingParameters)
                    {
                        if (paramName != "")
                            paramName += ", ";
                        paramName += s;
                    }
                    msg = String.Format(Wydruki_Resources.sPrint_Error_MissingParameters, paramName);
                    log.Error(msg);
                    throw new Exception(msg);
                default:
                    msg = String.Format(Wydruki_Resources.sPrint_Error_Unknown, operationResult.ErrorDetails);
                    log.Error(msg);
                    // Only this branch returns instead of throwing, and only when called from the
                    // async path.
                    if (_fromAsync)
                        OptimaContext.Instance.MessageShower.ShowMessage(new Exception(msg));
                    else
                        throw new Exception(msg);
                    break;
            }
        }
    }

}
