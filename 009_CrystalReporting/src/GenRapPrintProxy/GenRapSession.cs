/*
 * Runs one report session against a GenRapMainImpl instance: Initialize writes the incoming
 * definition bytes to a unique temp file, creates the engine, configures connection, security
 * lists and mass-printout GUID, and returns the report's parameters, filter and sort order.
 * Execute then reuses that same engine to print, export to PDF, view or edit, and it depends on a
 * prior successful Initialize. knownParameters, filled in Initialize, limits which parameter
 * values Execute passes on. Both public operations catch every exception and report it through
 * Success and Error rather than throwing. Dispose clears the engine reference and hands the temp
 * file path to the cleaner.
 */
using System;
using System.Collections.Generic;
using System.IO;
using genrap.ccw.server;
using log4net;
using Optima.PrintProxy.Contracts;

namespace GenRapPrintProxy
{
    internal sealed class GenRapSession : IDisposable
    {
        /// <summary>
        /// One logger shared by all sessions, so each message is prefixed with the session id to
        /// tell sessions apart.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(GenRapSession));

        /// <summary>
        /// Used both as the log prefix and inside the temp file name.
        /// </summary>
        private readonly string sessionId;
        /// <summary>
        /// Null until Initialize reaches engine creation and again after Dispose; Execute needs it
        /// set.
        /// </summary>
        private GenRapMainImpl genRap;
        /// <summary>
        /// Set before the engine is created, so Dispose can still clean up the file when a later
        /// Initialize step fails.
        /// </summary>
        private string bodyFilePath;
        /// <summary>
        /// Parameter names read from the report in ReadParameters; matching ignores case, so a
        /// request key "date" matches a report parameter "Date".
        /// </summary>
        private HashSet<string> knownParameters;

        public GenRapSession(string sessionId) : base()
        {
            knownParameters = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            this.sessionId = sessionId;
        }

        /// <summary>
        /// Steps run in a fixed order: the definition file must exist and BodyFilePath must be set
        /// before the security lists are added and before Filter, SortOrder and parameters are read
        /// back. Any failure, including a null request, is caught below and returned with Success
        /// set to false.
        /// </summary>
        public GenRapInitResponse Initialize(GenRapInitRequest req)
        {
            GenRapInitResponse response = new GenRapInitResponse();
            try
            {
                if (req == null)
                {
                    throw new ArgumentNullException("req");
                }
                if (req.Credentials == null)
                {
                    throw new ArgumentException("Credentials missing.", "req");
                }
                // A null definition still produces a temp file, just an empty one.
                byte[] definitionBytes = req.DefinitionBytes ?? Array.Empty<byte>();
                // The GUID in "N" format adds 32 hex digits, so repeated Initialize calls for one
                // session id never reuse a file name.
                bodyFilePath = Path.Combine(Path.GetTempPath(), "OptimaPrintProxy_" + sessionId + "_" + Guid.NewGuid().ToString("N") + ".grs");
                File.WriteAllBytes(bodyFilePath, definitionBytes);
                Log.InfoFormat("[{0}] GRS bytes written to {1} ({2} B)", sessionId, bodyFilePath, definitionBytes.Length);
                genRap = new GenRapMainImpl();
                Log.InfoFormat("[{0}] GenRapMainImpl created", sessionId);
                response.GenRapVersion = genRap.GenRapVersion;
                genRap.ConnectString = BuildConnectString(req.Credentials);
                genRap.BodyFilePath = bodyFilePath;
                if (!string.IsNullOrEmpty(req.StdSchemaFilePath))
                {
                    genRap.StdSchemaFilePath = req.StdSchemaFilePath;
                }
                genRap.DebugMode = req.DebugMode;
                genRap.ReportType = req.ReportType;
                // Missing strings are sent as empty strings rather than null, here and in all the
                // loops below.
                genRap.FilterTables = req.FilterTables ?? string.Empty;
                if (req.ContextAttributes != null)
                {
                    foreach (string attribute in req.ContextAttributes)
                    {
                        genRap.AddContextAttribute(attribute ?? string.Empty);
                    }
                }
                if (req.AccessibleAttributes != null)
                {
                    foreach (string attribute in req.AccessibleAttributes)
                    {
                        genRap.AddSecurityAccessibleAttribute(attribute ?? string.Empty);
                    }
                }
                if (req.ForbiddenObjects != null)
                {
                    foreach (string forbiddenObject in req.ForbiddenObjects)
                    {
                        genRap.AddSecurityForbiddenObject(forbiddenObject ?? string.Empty);
                    }
                }
                if (req.ForbiddenFields != null)
                {
                    foreach (GenRapForbiddenField field in req.ForbiddenFields)
                    {
                        // A null list entry is still sent, as an empty object name and an empty
                        // field name.
                        genRap.AddSecurityForbiddenField(((field != null) ? field.Object : null) ?? string.Empty, ((field != null) ? field.Field : null) ?? string.Empty);
                    }
                }
                if (req.ObligatoryFilters != null)
                {
                    foreach (GenRapObligatoryFilter filter in req.ObligatoryFilters)
                    {
                        genRap.AddSecurityObligatoryFilter(((filter != null) ? filter.Object : null) ?? string.Empty, ((filter != null) ? filter.Filter : null) ?? string.Empty);
                    }
                }
                if (!string.IsNullOrEmpty(req.MassPrintoutGUID))
                {
                    genRap.SetMassPrintoutGUID(req.MassPrintoutGUID);
                }
                // Read only after all settings are applied, so the caller sees the filter and sort
                // order as the engine reports them after configuration.
                response.OriginalFilter = genRap.Filter;
                response.OriginalSortOrder = genRap.SortOrder;
                response.Parameters = ReadParameters();
                response.ServerBodyFilePath = bodyFilePath;
                response.Success = true;
                Log.InfoFormat("[{0}] GenRap Init OK (version {1}, {2} parameters)", sessionId, response.GenRapVersion, response.Parameters?.Length ?? 0);
                return response;
            }
            catch (Exception ex)
            {
                Log.Error("[" + sessionId + "]", ex);
                response.Success = false;
                response.Error = ex.Message;
                return response;
            }
        }

        /// <summary>
        /// Calling this before a successful Initialize leaves genRap null; the resulting exception
        /// is caught and returned as a failed response.
        /// </summary>
        public GenRapExecuteResponse Execute(GenRapExecuteRequest req)
        {
            GenRapExecuteResponse response = new GenRapExecuteResponse();
            try
            {
                // A null SortOrder keeps the engine's current order; an empty string still
                // replaces it.
                if (req.SortOrder != null)
                {
                    genRap.SortOrder = req.SortOrder;
                }
                ApplyParameterValues(req.ParameterValues);
                switch (req.Action)
                {
                    case GenRapActionKind.PrintOut:
                        ApplyPrintSettings(req.Print);
                        genRap.PrintOut();
                        // Each action checks the engine's LastError right after the call, since
                        // the engine reports some failures there instead of throwing.
                        ThrowIfLastError("PrintOut");
                        Log.InfoFormat("[{0}] GenRap PrintOut OK", sessionId);
                        break;
                    case GenRapActionKind.ExportToPdf:
                        if (string.IsNullOrEmpty(req.ExportFilePath))
                        {
                            throw new ArgumentException("ExportFilePath is empty.", "req");
                        }
                        ApplyPrintSettings(req.Print);
                        genRap.PrintToFilePath = req.ExportFilePath;
                        genRap.ExportToPDF(0);
                        ThrowIfLastError("ExportToPDF");
                        // The engine call can return before the PDF is fully written, so the file
                        // itself is polled before success is reported.
                        WaitForExportFile(req.ExportFilePath, req.ExportCompletionTimeoutSeconds);
                        response.OutputFilePath = req.ExportFilePath;
                        Log.InfoFormat("[{0}] GenRap ExportToPDF OK → {1}", sessionId, req.ExportFilePath);
                        break;
                    case GenRapActionKind.View:
                        genRap.View();
                        ThrowIfLastError("View");
                        Log.InfoFormat("[{0}] GenRap View invoked", sessionId);
                        break;
                    case GenRapActionKind.Edit:
                        if (req.Edit == null)
                        {
                            throw new ArgumentException("Edit settings missing.", "req");
                        }
                        genRap.EditMode = req.Edit.EditMode;
                        genRap.Edit();
                        ThrowIfLastError("Edit");
                        // Edit returns while the editor is still open; the return code and saved
                        // flag are read only after the polling below ends.
                        WaitForEditorToClose();
                        response.EditReturnCode = genRap.EditReturnCode;
                        response.ReportSaved = genRap.ReportSaved;
                        Log.InfoFormat("[{0}] GenRap Edit done (EditReturnCode={1}, ReportSaved={2})", sessionId, response.EditReturnCode, response.ReportSaved);
                        // Reading back the edited definition is best effort: a failure is logged,
                        // ModifiedDefinitionBytes stays null and the action still succeeds.
                        try
                        {
                            // Adds a 2 s pause before reading the file, but only when the editor
                            // returned a nonzero code or reported a save.
                            if (response.EditReturnCode != 0 || response.ReportSaved > 0)
                            {
                                System.Threading.Thread.Sleep(2000);
                            }
                            string editedBodyFilePath = genRap.BodyFilePath;
                            if (!string.IsNullOrEmpty(editedBodyFilePath) && File.Exists(editedBodyFilePath))
                            {
                                response.ModifiedDefinitionBytes = File.ReadAllBytes(editedBodyFilePath);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Error("[" + sessionId + "] BodyFilePath read failed", ex);
                        }
                        break;
                    default:
                        throw new InvalidOperationException("Unknown GenRap action: " + req.Action);
                }
                response.Success = true;
                return response;
            }
            catch (Exception ex)
            {
                Log.Error("[" + sessionId + "]", ex);
                response.Success = false;
                response.Error = ex.Message;
                return response;
            }
        }

        /// <summary>
        /// Polls EditInProgress once per second. It stops when the flag has been seen above zero
        /// and then drops, when the flag cannot be read, or when it was never seen above zero
        /// within about 6 s. Once activity has been seen, only the flag dropping or a read failure
        /// ends the loop.
        /// </summary>
        private void WaitForEditorToClose()
        {
            DateTime t0 = DateTime.UtcNow;
            bool seenActive = false;
            while (true)
            {
                System.Threading.Thread.Sleep(1000);
                int inProgress;
                try
                {
                    inProgress = genRap.EditInProgress;
                }
                catch (Exception ex)
                {
                    Log.Warn("[" + sessionId + "] EditInProgress read failed; continuing", ex);
                    break;
                }
                if (inProgress > 0)
                {
                    seenActive = true;
                    continue;
                }
                if (seenActive)
                {
                    break;
                }
                if (DateTime.UtcNow - t0 > TimeSpan.FromSeconds(6.0))
                {
                    Log.WarnFormat("[{0}] editor never reported EditInProgress within 6 s; continuing", sessionId);
                    break;
                }
            }
        }

        /// <summary>
        /// With integrated security no password is unprotected and PWD stays empty. Example: Server
        /// "S", Database "D", User null, integrated → "SERVER=S;DATABASE=D;Persist Security
        /// Info=False;Trusted_Connection=yes;UID=;PWD=;".
        /// </summary>
        private static string BuildConnectString(GenRapCredentials credentials)
        {
            string password = (credentials.IntegratedSecurity ? string.Empty : CredentialProtector.Unprotect(credentials.EncryptedPassword));
            return "SERVER=" + credentials.Server + ";DATABASE=" + credentials.Database + ";Persist Security Info=False;Trusted_Connection=" + (credentials.IntegratedSecurity ? "yes" : "no") + ";UID=" + (credentials.User ?? string.Empty) + ";PWD=" + password + ";";
        }

        /// <summary>
        /// Rebuilds knownParameters from scratch on each call, so only the report most recently
        /// initialized defines which names Execute accepts.
        /// </summary>
        private GenRapParameterDef[] ReadParameters()
        {
            int count = genRap.ParametersCount;
            List<GenRapParameterDef> parameters = new List<GenRapParameterDef>(count);
            knownParameters.Clear();
            for (int index = 0; index < count; index++)
            {
                string name = genRap.GetParameterNameByIndex(index);
                parameters.Add(new GenRapParameterDef
                {
                    Name = name,
                    Type = genRap.GetParameterTypeByIndex(index),
                    DefaultValue = genRap.GetParameterValueByIndex(index)
                });
                // Unnamed parameters are still returned to the caller but can never be set by
                // name.
                if (!string.IsNullOrEmpty(name))
                {
                    knownParameters.Add(name);
                }
            }
            return parameters.ToArray();
        }

        /// <summary>
        /// Values are sent one by one. Empty keys and names the report does not define are skipped,
        /// and a value the engine rejects is logged and skipped, so the remaining values are still
        /// applied.
        /// </summary>
        private void ApplyParameterValues(Dictionary<string, string> values)
        {
            if (values == null || values.Count == 0)
            {
                return;
            }
            foreach (KeyValuePair<string, string> pair in values)
            {
                if (string.IsNullOrEmpty(pair.Key))
                {
                    continue;
                }
                if (!knownParameters.Contains(pair.Key))
                {
                    Log.InfoFormat("[{0}] skipping unknown parameter: {1}", sessionId, pair.Key);
                    continue;
                }
                try
                {
                    genRap.SetParameterValueByName(pair.Key, (pair.Value ?? string.Empty));
                }
                catch (Exception ex)
                {
                    Log.WarnFormat("[{0}] SetParameterValueByName({1}) failed: {2}", sessionId, pair.Key, ex.Message);
                }
            }
        }

        /// <summary>
        /// Only values the caller actually supplied overwrite the engine's settings: an empty
        /// device name, Copies of zero or less, and null page, margin, duplex and paper-source
        /// values leave the engine's current values. SortCopies is the one setting that is always
        /// assigned.
        /// </summary>
        private void ApplyPrintSettings(GenRapPrintSettings settings)
        {
            if (settings == null)
            {
                Log.WarnFormat("[{0}] ApplyPrintSettings: settings are NULL (no DeviceName will be set)", sessionId);
                return;
            }
            Log.DebugFormat("[{0}] ApplyPrintSettings: DeviceName='{1}', Copies={2}, SortCopies={3}, FromPage={4}, ToPage={5}, Duplex={6}, PaperSource={7}", sessionId, settings.DeviceName, settings.Copies, settings.SortCopies, settings.PrintFromPage, settings.PrintToPage, settings.Duplex, settings.PaperSource);
            if (!string.IsNullOrEmpty(settings.DeviceName))
            {
                genRap.DeviceName = settings.DeviceName;
            }
            if (settings.Copies > 0)
            {
                genRap.Copies = settings.Copies;
            }
            genRap.SortCopies = settings.SortCopies;
            if (settings.PrintFromPage.HasValue)
            {
                genRap.PrintFromPage = settings.PrintFromPage.Value;
            }
            if (settings.PrintToPage.HasValue)
            {
                genRap.PrintToPage = settings.PrintToPage.Value;
            }
            if (settings.MarginL.HasValue)
            {
                genRap.MarginL = settings.MarginL.Value;
            }
            if (settings.MarginT.HasValue)
            {
                genRap.MarginT = settings.MarginT.Value;
            }
            if (settings.Duplex.HasValue)
            {
                genRap.Duplex = settings.Duplex.Value;
            }
            if (settings.PaperSource.HasValue)
            {
                genRap.PaperSource = settings.PaperSource.Value;
            }
        }

        /// <summary>
        /// Polls every 250 ms; the file counts as done when it can be opened exclusively and is
        /// non-empty. Example: a timeout of 0 falls back to 120 s, giving 1000*120/250 = 480
        /// attempts, or about 120 s of sleeping.
        /// </summary>
        private void WaitForExportFile(string filePath, int timeoutSeconds)
        {
            int seconds = ((timeoutSeconds > 0) ? timeoutSeconds : 120);
            long attempts = 1000L * seconds / 250;
            for (long attempt = 0L; attempt < attempts; attempt++)
            {
                if (File.Exists(filePath))
                {
                    try
                    {
                        // FileShare.None makes the open fail with IOException while another
                        // process still holds the file, and that attempt is treated as not
                        // finished yet.
                        using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.None))
                        {
                            if (stream.Length > 0)
                            {
                                Log.InfoFormat("[{0}] export file complete after ~{1} ms ({2} B): {3}", sessionId, attempt * 250, stream.Length, filePath);
                                return;
                            }
                        }
                    }
                    catch (IOException)
                    {
                    }
                }
                System.Threading.Thread.Sleep(250);
            }
            throw new TimeoutException(string.Format("GenRap ExportToPDF did not finish writing '{0}' within {1} s.", filePath, seconds));
        }

        /// <summary>
        /// If reading LastError throws, the exception is ignored and the operation counts as
        /// successful.
        /// </summary>
        private void ThrowIfLastError(string operation)
        {
            string lastError = null;
            try
            {
                lastError = genRap.LastError;
            }
            catch
            {
            }
            if (!string.IsNullOrEmpty(lastError))
            {
                throw new InvalidOperationException("GenRap " + operation + " failed: " + lastError);
            }
        }

        /// <summary>
        /// The path is captured before the field is cleared so the temp file can still be passed
        /// on; later Execute calls on this instance return a failed response.
        /// </summary>
        public void Dispose()
        {
            string path = bodyFilePath;
            genRap = null;
            bodyFilePath = null;
            Maintenance.TempFileCleaner.TryDelete(path, sessionId);
        }
    }
}
