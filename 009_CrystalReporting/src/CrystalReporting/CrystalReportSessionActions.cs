/*
 * Runs one Crystal Reports session over COM. InitializeReport writes the report bytes to a temp
 * file, opens it, and logs the main report and every subreport on to SQL Server, repointing their
 * tables to one ADO connection. SetSql, Introspect and Execute then work on that opened report, so
 * InitializeReport must succeed first. Introspect and Execute first push the caller's parameter
 * and formula values, matched by upper-cased name. Each public call catches its exceptions, logs
 * them with the session id and returns Success=false with the message instead of throwing. Dispose
 * releases the COM objects, then deletes the temp file.
 */
using System;
using System.IO;
using CRAXDRT;
using Optima.PrintProxy.Contracts;

namespace CrystalReporting
{
    internal sealed partial class CrystalReportSession : IDisposable
    {
        /// <summary>
        /// Set by InitializeReport. Dispose deletes the file and nulls this field, so a second
        /// Dispose skips the delete.
        /// </summary>
        private string _tempRptPath;
        /// <summary>
        /// Built once in ApplyLogonServer from the stored credentials, then passed to every table
        /// of the main report and of each subreport.
        /// </summary>
        private string _serverConnectionString;

        /// <summary>
        /// Zapisuje RPT do pliku tymczasowego, otwiera go w Crystal SDK
        /// i loguje serwer w raporcie oraz podraportach.
        /// </summary>
        public CrystalInitResponse InitializeReport(CrystalInitRequest req)
        {
            // The checks below throw inside the try, so a bad request comes back as Success=false
            // with the exception message rather than an exception.
            try
            {
                if (req == null) throw new ArgumentNullException(nameof(req));
                if (req.RptBytes == null || req.RptBytes.Length == 0)
                    throw new ArgumentException("RptBytes is empty.", nameof(req));
                if (req.Credentials == null)
                    throw new ArgumentException("Credentials missing.", nameof(req));

                // Stored before any step that can fail, because ApplyLogonServer and
                // SetTableLocation read the credentials from this field, not from the request.
                _credentials = req.Credentials;

                // The session id plus a fresh GUID in "N" form (32 hex digits) keeps the name
                // unique across sessions and repeated calls, e.g. OptimaPrintProxy_abc_ followed
                // by 32 hex digits and .rpt, in the user's temp folder.
                _tempRptPath = Path.Combine(Path.GetTempPath(),
                    "OptimaPrintProxy_" + _ownerSessionId + "_" + Guid.NewGuid().ToString("N") + ".rpt");
                File.WriteAllBytes(_tempRptPath, req.RptBytes);
                Log.InfoFormat("[{0}] RPT bytes written to {1} ({2} B)",
                    _ownerSessionId, _tempRptPath, req.RptBytes.Length);

                // The application and the report are both kept in fields until Dispose releases
                // them, report first.
                _app = new ApplicationClass();
                _report = _app.OpenReport(_tempRptPath, null);
                Log.InfoFormat("[{0}] OpenReport OK", _ownerSessionId);

                // If logon throws, the catch returns failure, but _app, _report and the temp file
                // stay assigned until Dispose cleans them up.
                ApplyLogonServer();

                return new CrystalInitResponse { Success = true };
            }
            catch (Exception ex)
            {
                Log.Error("[" + _ownerSessionId + "]", ex);
                return new CrystalInitResponse { Success = false, Error = ex.Message };
            }
        }

        private void ApplyLogonServer()
        {
            CrystalCredentials c = _credentials;
            // With integrated security the password stays empty and EncryptedPassword is not read.
            // Otherwise it is decrypted once and reused for every logon below.
            string pwd = c.IntegratedSecurity
                ? string.Empty
                : CredentialProtector.Unprotect(c.EncryptedPassword);

            // Logon is applied both at application level and on the main report's database, with
            // the same driver name and credentials.
            _app.LogOnServer("p2ssql.dll", c.Server, c.Database, c.User, pwd);
            _report.Database.LogOnServer("p2ssql.dll", c.Server, c.Database, c.User, pwd);

            // Example: server srv, database db with integrated security gives
            // "provider=sqloledb;Data Source=srv;Initial Catalog=db;Integrated Security=SSPI".
            // Otherwise User Id and the decrypted Password are appended instead of SSPI.
            _serverConnectionString = c.IntegratedSecurity
                ? "provider=sqloledb;Data Source=" + c.Server + ";Initial Catalog=" + c.Database +
                  ";Integrated Security=SSPI"
                : "provider=sqloledb;Data Source=" + c.Server + ";Initial Catalog=" + c.Database +
                  ";User Id=" + c.User + ";Password=" + pwd + ";Persistent Security Info=False;";

            SetAllTableLocation(_report.Database.Tables, _serverConnectionString);
            // Subreports are found by scanning every object in every section. The SDK collections
            // are 1-based, so k runs from 1 to Count inclusive.
            foreach (CRAXDRT.Section section in _report.Sections)
            {
                for (int k = 1; k <= section.ReportObjects.Count; k++)
                {
                    CRAXDRT.SubreportObject sub = section.ReportObjects[k] as CRAXDRT.SubreportObject;
                    if (sub == null) continue;
                    CRAXDRT.Report subReport = sub.OpenSubreport();
                    subReport.Database.LogOnServer("p2ssql.dll", c.Server, c.Database, c.User, pwd);
                    SetAllTableLocation(subReport.Database.Tables, _serverConnectionString);
                    // Drops the data saved inside the file, so the subreport is read again from
                    // the newly set locations.
                    subReport.DiscardSavedData();
                }
            }

            _app.SetMatchLogOnInfo(true);
            // Done last, after all table locations are set, so the main report also reads fresh
            // data from the new connection.
            _report.DiscardSavedData();
            Log.InfoFormat("[{0}] LogOnServer OK", _ownerSessionId);
        }

        private void SetAllTableLocation(DatabaseTables headDbTablesObj, string newConnection)
        {
            // 1-based like the other SDK collections. An empty table collection skips the loop.
            for (int i = 1; i <= headDbTablesObj.Count; i++)
            {
                DatabaseTable tbl = headDbTablesObj[i];
                SetTableLocation(tbl, newConnection);
            }
        }

        private void SetTableLocation(DatabaseTable tbl, string newConnection)
        {
            // A table already on crdb_ado.dll keeps its connect buffer and driver. Every table,
            // though, gets newConnection through SetTableLocation below.
            if (tbl.DllName != "crdb_ado.dll")
            {
                tbl.ConnectBufferString = newConnection;
                tbl.DllName = "crdb_ado.dll";
            }

            // Without qualifiers the schema defaults to "cdn". Otherwise the last qualifier is
            // used, found at index Count because indexing is 1-based.
            string sQualifier = "cdn";
            if (tbl.Qualifiers.Count > 0)
                sQualifier = tbl.Qualifiers[tbl.Qualifiers.Count];

            // Example: database db, qualifier cdn, location Orders gives "db.cdn.Orders", passed
            // as both location and sub-location.
            string newLocation = _credentials.Database + "." + sQualifier + "." + tbl.Location;
            tbl.SetTableLocation(newLocation, newLocation, newConnection);
        }

        /// <summary>
        /// Lists every parameter, including subreport ones with a ReportName, unlike
        /// ApplyParameters, which skips those. DefaultValue is read only when a default is set,
        /// otherwise it stays null.
        /// </summary>
        private ParameterDef[] IntrospectParameters()
        {
            var collection = _report.ParameterFields;
            var result = new System.Collections.Generic.List<ParameterDef>();
            foreach (ParameterFieldDefinition p in collection)
            {
                result.Add(new ParameterDef
                {
                    Name = p.ParameterFieldName,
                    ReportName = p.ReportName,
                    Prompt = p.Prompt,
                    ValueType = (CrystalFieldValueType)p.ValueType,
                    IsDefaultValueSet = p.IsDefaultValueSet,
                    DefaultValue = p.IsDefaultValueSet ? p.DefaultValue : null,
                });
            }
            return result.ToArray();
        }

        private FormulaFieldDef[] IntrospectFormulaFields()
        {
            var result = new System.Collections.Generic.List<FormulaFieldDef>();
            foreach (FormulaFieldDefinition ff in _report.FormulaFields)
            {
                result.Add(new FormulaFieldDef
                {
                    Name = ff.FormulaFieldName,
                    ValueType = (CrystalFieldValueType)ff.ValueType,
                });
            }
            return result.ToArray();
        }

        private string GetSqlQueryString()
        {
            // Any failure while reading the query yields an empty string, so Introspect still
            // succeeds.
            try { return _report.SQLQueryString; }
            catch { return string.Empty; }
        }

        /// <summary>
        /// Covers main-report tables only. Names are upper-cased invariantly, null becomes empty,
        /// and duplicates across tables are kept in table order.
        /// </summary>
        private string[] IntrospectDatabaseFields()
        {
            var result = new System.Collections.Generic.List<string>();
            foreach (DatabaseTable tbl in _report.Database.Tables)
                foreach (DatabaseFieldDefinition f in tbl.Fields)
                    result.Add((f.DatabaseFieldName ?? string.Empty).ToUpperInvariant());
            return result.ToArray();
        }

        public CrystalSetSqlResponse SetSql(CrystalSetSqlRequest req)
        {
            try
            {
                // A null query clears the SQL to an empty string. A null request or an
                // uninitialized session throws inside the try and returns failure.
                _report.SQLQueryString = req.SqlQueryString ?? string.Empty;
                return new CrystalSetSqlResponse { Success = true };
            }
            catch (Exception ex)
            {
                Log.Error("[" + _ownerSessionId + "]", ex);
                return new CrystalSetSqlResponse { Success = false, Error = ex.Message };
            }
        }

        /// <summary>
        /// Ustawia wartosci parametrow, formul i drukarki, po czym wykonuje
        /// wydruk, eksport albo zapis raportu.
        /// </summary>
        public CrystalExecuteResponse Execute(CrystalExecuteRequest req)
        {
            // Created before the try so the catch can fill in the same object and return it.
            var resp = new CrystalExecuteResponse();
            try
            {
                // Values and printer settings are applied before the action, so print, export and
                // save all see them. Settings stay on the report for later calls in this session.
                ApplyParameters(req.ParameterValues);
                ApplyFormulaFields(req.FormulaValues);
                ApplyDeviceSettings(req.Device);

                switch (req.Action)
                {
                    case CrystalActionKind.Print:
                        DoPrint(req.Print);
                        break;
                    case CrystalActionKind.Export:
                        DoExport(req.Export);
                        // The requested file name is echoed only after DoExport returns without
                        // throwing.
                        resp.OutputFilePath = req.Export?.DiskFileName;
                        break;
                    case CrystalActionKind.SaveAs:
                        DoSaveAs(req.SaveAs);
                        resp.OutputFilePath = req.SaveAs?.DiskFileName;
                        break;
                    default:
                        // An unknown action turns into a failure response through the catch.
                        throw new InvalidOperationException("Unknown action: " + req.Action);
                }

                resp.Success = true;
                return resp;
            }
            catch (Exception ex)
            {
                Log.Error("[" + _ownerSessionId + "]", ex);
                resp.Success = false;
                resp.Error = ex.Message;
                return resp;
            }
        }

        /// <summary>
        /// Wola tylko te czesci introspekcji, ktorych wymaga
        /// <paramref name="req"/>.Kind.
        /// </summary>
        public CrystalIntrospectResponse Introspect(CrystalIntrospectRequest req)
        {
            var resp = new CrystalIntrospectResponse();
            try
            {
                // Introspect also writes caller values into the report, so it changes the state
                // seen by later Execute calls on this session.
                ApplyParameters(req.ParameterValues);
                ApplyFormulaFields(req.FormulaValues);

                // Kind is a bit set, and each flag is checked on its own. For example,
                // ParameterDefinitions | SqlQueryString fills only Parameters and SqlQueryString,
                // and the other fields keep their defaults.
                if ((req.Kind & CrystalIntrospectKind.ParameterDefinitions) != 0)
                    resp.Parameters = IntrospectParameters();
                if ((req.Kind & CrystalIntrospectKind.FormulaFieldNames) != 0)
                    resp.FormulaFields = IntrospectFormulaFields();
                if ((req.Kind & CrystalIntrospectKind.PaperOrientation) != 0)
                    resp.PaperOrientationIsLandscape =
                        (_report.PaperOrientation == CRPaperOrientation.crLandscape);
                if ((req.Kind & CrystalIntrospectKind.SqlQueryString) != 0)
                    resp.SqlQueryString = GetSqlQueryString();
                if ((req.Kind & CrystalIntrospectKind.DatabaseFieldNames) != 0)
                    resp.DatabaseFieldNames = IntrospectDatabaseFields();

                resp.Success = true;
                return resp;
            }
            catch (Exception ex)
            {
                Log.Error("[" + _ownerSessionId + "]", ex);
                resp.Success = false;
                resp.Error = ex.Message;
                return resp;
            }
        }

        /// <summary>
        /// Only main-report parameters present in the dictionary are set, looked up by the upper-cased
        /// name as the caller keys them; subreport parameters (with a ReportName) are left alone.
        /// </summary>
        private void ApplyParameters(System.Collections.Generic.Dictionary<string, ParameterValue> values)
        {
            // A null or empty dictionary changes nothing. Parameters missing from the dictionary
            // keep their current values.
            if (values == null || values.Count == 0) return;
            foreach (ParameterFieldDefinition p in _report.ParameterFields)
            {
                ParameterValue v;
                // The lookup key is the upper-cased name, so caller keys must be upper-case unless
                // the dictionary's comparer ignores case. A null entry is skipped like a missing
                // one.
                if (!string.IsNullOrEmpty(p.ReportName)
                    || !values.TryGetValue((p.ParameterFieldName ?? string.Empty).ToUpperInvariant(), out v) || v == null)
                    continue;
                // Clearing first leaves exactly one current value. A Kind not handled below leaves
                // the parameter cleared with no value.
                p.ClearCurrentValueAndRange();
                switch (v.Kind)
                {
                    case ParameterValue.ValueKind.String:   p.AddCurrentValue(v.StringValue ?? string.Empty); break;
                    case ParameterValue.ValueKind.Boolean:  p.AddCurrentValue(v.BooleanValue); break;
                    case ParameterValue.ValueKind.Number:   p.AddCurrentValue(v.NumberValue); break;
                    case ParameterValue.ValueKind.DateTime: p.AddCurrentValue(v.DateTimeValue); break;
                }
            }
        }

        private void ApplyFormulaFields(System.Collections.Generic.Dictionary<string, FormulaValue> values)
        {
            if (values == null || values.Count == 0) return;
            foreach (FormulaFieldDefinition f in _report.FormulaFields)
            {
                // Keyed the same upper-cased way as parameters. Formulas not in the dictionary
                // keep their text, and a null Text empties the formula.
                string key = (f.FormulaFieldName ?? string.Empty).ToUpperInvariant();
                FormulaValue v;
                if (values.TryGetValue(key, out v) && v != null)
                    f.Text = v.Text ?? string.Empty;
            }
        }

        private void ApplyDeviceSettings(CrystalDeviceSettings d)
        {
            if (d == null) return;

            // SelectPrinter nadpisuje orientacje, marginesy, duplex i podajnik
            // ustawieniami drivera - zachowujemy je i przywracamy.
            if (!string.IsNullOrEmpty(d.PrinterName))
            {
                CRPaperOrientation savedOrient = _report.PaperOrientation;
                int savedLeft = _report.LeftMargin;
                int savedRight = _report.RightMargin;
                int savedTop = _report.TopMargin;
                int savedBottom = _report.BottomMargin;
                CRPrinterDuplexType savedDuplex = _report.PrinterDuplex;
                CRPaperSource savedPaper = _report.PaperSource;

                // A null driver or port is passed as an empty string. The name alone is required
                // to switch printers.
                _report.SelectPrinter(d.PrinterDriver ?? string.Empty, d.PrinterName, d.PrinterPort ?? string.Empty);

                _report.PaperOrientation = savedOrient;
                _report.LeftMargin = savedLeft;
                _report.RightMargin = savedRight;
                _report.TopMargin = savedTop;
                _report.BottomMargin = savedBottom;
                _report.PrinterDuplex = savedDuplex;
                _report.PaperSource = savedPaper;
            }

            // The request's own values are applied after the restore, so they override what the
            // report had. false maps to crDefaultPaperOrientation, not to an explicit portrait.
            if (d.Landscape.HasValue)
                _report.PaperOrientation = d.Landscape.Value
                    ? CRPaperOrientation.crLandscape
                    : CRPaperOrientation.crDefaultPaperOrientation;
            // Margins are passed through in twips unchanged.
            if (d.LeftMarginTwips.HasValue)   _report.LeftMargin = d.LeftMarginTwips.Value;
            if (d.TopMarginTwips.HasValue)    _report.TopMargin = d.TopMarginTwips.Value;
            if (d.RightMarginTwips.HasValue)  _report.RightMargin = d.RightMarginTwips.Value;
            if (d.BottomMarginTwips.HasValue) _report.BottomMargin = d.BottomMarginTwips.Value;
            // Duplex and paper source are cast numerically, so the contract values must match the
            // SDK enum numbers.
            if (d.Duplex.HasValue)            _report.PrinterDuplex = (CRPrinterDuplexType)d.Duplex.Value;
            if (d.PaperSource.HasValue)       _report.PaperSource = (CRPaperSource)d.PaperSource.Value;
        }

        private void DoPrint(CrystalPrintSettings p)
        {
            // With null settings, or Copies of zero or less, one copy is printed. Collate is false
            // unless requested.
            int copies = p != null && p.Copies > 0 ? p.Copies : 1;
            bool collate = p != null && p.Collate;
            // Page bounds are boxed so that an unset bound goes to PrintOut as null.
            object from = (p != null && p.FromPage.HasValue) ? (object)p.FromPage.Value : null;
            object to = (p != null && p.ToPage.HasValue) ? (object)p.ToPage.Value : null;
            _report.PrintOut(false, copies, collate, from, to);
            Log.InfoFormat("[{0}] PrintOut OK (copies={1})", _ownerSessionId, copies);
        }

        private void DoExport(CrystalExportSettings export)
        {
            // Throws into Execute's catch, so a missing target becomes a failure response before
            // any export options are touched.
            if (export == null) throw new ArgumentNullException(nameof(export));
            if (string.IsNullOrEmpty(export.DiskFileName))
                throw new ArgumentException("DiskFileName is empty.", nameof(export));

            // Format, disk destination and file name are all set before Export. Settings from a
            // previous export in this session are overwritten.
            _report.ExportOptions.FormatType = MapExportFormat(export.Format);
            _report.ExportOptions.DestinationType = CRExportDestinationType.crEDTDiskFile;
            _report.ExportOptions.DiskFileName = export.DiskFileName;
            // false = bez okna dialogowego Crystal.
            _report.Export(false);
            Log.InfoFormat("[{0}] Export OK ({1} → {2})", _ownerSessionId, export.Format, export.DiskFileName);
        }

        private void DoSaveAs(CrystalSaveAsSettings settings)
        {
            if (settings == null) throw new ArgumentNullException(nameof(settings));
            // An empty target name fails before SaveAs is called.
            if (string.IsNullOrEmpty(settings.DiskFileName))
                throw new ArgumentException("DiskFileName is empty.", nameof(settings));

            _report.SaveAs(settings.DiskFileName, (CRReportFileFormat)0);
            Log.InfoFormat("[{0}] SaveAs OK → {1}", _ownerSessionId, settings.DiskFileName);
        }

        /// <summary>
        /// Pdf and PdfDefaultValues share the PDF type, and any value not listed falls back to PDF,
        /// so the method never throws.
        /// </summary>
        private static CRExportFormatType MapExportFormat(CrystalExportFormat f)
        {
            switch (f)
            {
                case CrystalExportFormat.Pdf:
                case CrystalExportFormat.PdfDefaultValues:
                    return CRExportFormatType.crEFTPortableDocFormat;
                case CrystalExportFormat.RichText:
                    return (CRExportFormatType)4;
                case CrystalExportFormat.EditableRichText:
                    return (CRExportFormatType)39;
                case CrystalExportFormat.WordForWindows:
                    return (CRExportFormatType)14;
                case CrystalExportFormat.CrystalReport:
                    return (CRExportFormatType)1;
                case CrystalExportFormat.Excel:
                    return CRExportFormatType.crEFTExcel97;
                case CrystalExportFormat.ExcelDataOnly:
                    return (CRExportFormatType)38;
                case CrystalExportFormat.Html:
                    return (CRExportFormatType)32;
                case CrystalExportFormat.Txt:
                    return (CRExportFormatType)8;
                case CrystalExportFormat.Xml:
                    return (CRExportFormatType)37;
                case CrystalExportFormat.PdfArchive:
                    return (CRExportFormatType)39;
                default:
                    return CRExportFormatType.crEFTPortableDocFormat;
            }
        }

        /// <summary>
        /// Report before application, then a forced collection so remaining COM wrappers are
        /// finalized, and only then the temp file is deleted, since the SDK opened it. Release and
        /// delete errors are swallowed, so Dispose does not throw.
        /// </summary>
        public void Dispose()
        {
            try { if (_report != null) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_report); }
            catch { }
            _report = null;
            try { if (_app != null) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_app); }
            catch { }
            _app = null;

            // WaitForPendingFinalizers lets wrappers still queued for finalization release their
            // COM references before the file delete.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            if (_tempRptPath != null)
            {
                try { File.Delete(_tempRptPath); } catch { }
                _tempRptPath = null;
            }
            Log.InfoFormat("[{0}] session disposed", _ownerSessionId);
        }
    }
}
