using System;
using System.Collections.Generic;
using System.IO;
using log4net;
using Optima.PrintProxy.Contracts;
using GenRapCleanup;
using genrap.ccw.server; // GenRapMainImpl

namespace GenRapPrintProxy
{
    /// <summary>
    /// One GenRap report session, wrapping a freshly created GenRapMainImpl.
    ///
    /// Lifecycle:
    ///   1. Init   — create the impl, stage .grs to a temp file, set connection/context,
    ///               read GenRapVersion + Filter/SortOrder + parameters.
    ///   2. Execute — Edit / PrintOut / ExportToPDF / View.
    ///   3. Dispose — drop the impl and hand the staged .grs over for shutdown cleanup.
    /// </summary>
    internal sealed class GenRapSession : IDisposable
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(GenRapSession));
        private readonly string _sessionTag; // log prefix only

        private GenRapMainImpl _impl;
        private string _grsPath;

        // Case-insensitive set of the parameter names the .grs actually declares, captured at
        // Init. Only these names are pushed down with SetParameterValueByName.
        private HashSet<string> _declaredParams;

        public GenRapSession(string sessionTag)
        {
            _sessionTag = sessionTag;
            _declaredParams = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Build the GenRapMainImpl, stage the definition, configure connection, context and
        /// security, and introspect the filter, sort order and declared parameters.
        /// </summary>
        public GenRapInitResponse Init(GenRapInitRequest req)
        {
            GenRapInitResponse response = new GenRapInitResponse();
            try
            {
                if (req == null)
                {
                    throw new ArgumentNullException("req");
                }
                if (req.DefinitionBytes == null || req.DefinitionBytes.Length == 0)
                {
                    throw new ArgumentException("DefinitionBytes is empty.", "req");
                }
                if (req.Credentials == null)
                {
                    throw new ArgumentException("Credentials missing.", "req");
                }

                // 1. Stage the .grs to a temp file.
                _grsPath = System.IO.Path.Combine(
                    Path.GetTempPath(),
                    "OptimaPrintProxy_" + _sessionTag + "_" + System.Guid.NewGuid().ToString("N") + ".grs");
                // The file name joins the session tag with a fresh GUID, so two sessions that
                // share a tag still get separate files.
                File.WriteAllBytes(_grsPath, req.DefinitionBytes);
                Log.InfoFormat("[{0}] GRS bytes written to {1} ({2} B)", _sessionTag, _grsPath, req.DefinitionBytes.Length);

                // 2. The impl itself.
                _impl = new GenRapMainImpl();
                Log.InfoFormat("[{0}] GenRapMainImpl created", _sessionTag);

                // The version is read straight after creation, before any connection or definition
                // is set.
                response.GenRapVersion = _impl.GenRapVersion;

                // 3. Wiring.
                _impl.ConnectString = BuildConnectionString(req.Credentials); // Trusted_Connection= yes/no, never omitted

                _impl.BodyFilePath = _grsPath;
                if (!string.IsNullOrEmpty(req.StdSchemaFilePath))
                {
                    _impl.StdSchemaFilePath = req.StdSchemaFilePath;
                }
                _impl.DebugMode = req.DebugMode;
                _impl.ReportType = req.ReportType;
                // A null FilterTables is sent as an empty string, so the property is always
                // assigned.
                _impl.FilterTables = req.FilterTables ?? string.Empty;

                if (req.ContextAttributes != null)
                {
                    foreach (string attr in req.ContextAttributes)
                    {
                        // Null entries are sent as empty strings rather than skipped, so the
                        // number of calls always equals the number of list entries.
                        _impl.AddContextAttribute(attr ?? string.Empty);
                    }
                }

                // Table-access rules, as supplied by the caller.
                if (req.AccessibleAttributes != null)
                {
                    foreach (string attr in req.AccessibleAttributes)
                    {
                        _impl.AddSecurityAccessibleAttribute(attr ?? string.Empty);
                    }
                }
                if (req.ForbiddenObjects != null)
                {
                    foreach (string object_ in req.ForbiddenObjects)
                    {
                        _impl.AddSecurityForbiddenObject(object_ ?? string.Empty);
                    }
                }
                if (req.ForbiddenFields != null)
                {
                    foreach (GenRapForbiddenField forbidden in req.ForbiddenFields)
                    {
                        // A null entry, or a null member, becomes an empty string. Every entry
                        // still produces exactly one call.
                        _impl.AddSecurityForbiddenField(
                            forbidden == null || forbidden.Object == null ? string.Empty : forbidden.Object,
                            forbidden == null || forbidden.Field == null ? string.Empty : forbidden.Field);
                    }
                }
                if (req.ObligatoryFilters != null)
                {
                    foreach (GenRapObligatoryFilter obligatory in req.ObligatoryFilters)
                    {
                        _impl.AddSecurityObligatoryFilter(
                            obligatory == null || obligatory.Object == null ? string.Empty : obligatory.Object,
                            obligatory == null || obligatory.Filter == null ? string.Empty : obligatory.Filter);
                    }
                }

                // The mass printout GUID is set only when one was supplied.
                if (!string.IsNullOrEmpty(req.MassPrintoutGUID))
                {
                    _impl.SetMassPrintoutGUID(req.MassPrintoutGUID);
                }

                // 4. Introspect: the Filter, the ORDER clause, the declared parameters.
                response.OriginalFilter = _impl.Filter;
                response.OriginalSortOrder = _impl.SortOrder;
                response.Parameters = ReadParameters();

                // The caller needs the staged path to find the (possibly Edit-modified) definition.
                response.ServerBodyFilePath = _grsPath;
                response.Success = true;
                Log.InfoFormat("[{0}] GenRap Init OK (version {1}, {2} parameters)",
                    _sessionTag, response.GenRapVersion, response.Parameters == null ? 0 : response.Parameters.Length);
                return response;
            }
            catch (Exception e)
            {
                Log.Error("[" + _sessionTag + "]", e);
                response.Success = false;
                // Only the exception message reaches the caller. The full exception goes to the
                // log.
                response.Error = e.Message;
                return response;
            }
        }

        /// <summary>
        /// Run one GenRap action on the configured .grs session. Before every action the
        /// optional sort order is applied and the caller-supplied parameter map is pushed down
        /// via SetParameterValueByName. PrintOut applies the supplied print settings FIRST.
        /// ExportToPDF sets PrintToFilePath, runs ExportToPDF(0), then polls until the file is
        /// complete (size > 0, not share-locked) or a configurable timeout expires. Edit sets
        /// EditMode, runs Edit, waits out EditInProgress, and reports EditReturnCode +
        /// ReportSaved plus the definition read back. View runs the preview window.
        /// </summary>
        public GenRapExecuteResponse Execute(GenRapExecuteRequest req)
        {
            GenRapExecuteResponse response = new GenRapExecuteResponse();
            try
            {
                // A null sort order keeps whatever the session already has. An empty string is
                // still assigned.
                if (req.SortOrder != null)
                {
                    // If Init has not succeeded, _impl is null here. The outer catch then reports
                    // Success=false instead of throwing.
                    _impl.SortOrder = req.SortOrder;
                }

                // Parameters are pushed before every action, including Edit and View.
                ApplyParams(req.ParameterValues);

                switch (req.Action)
                {
                    case GenRapActionKind.Print:
                        ApplyPrintSettings(req.Print);
                        _impl.PrintOut();
                        // LastError is checked after each call. Its text becomes the exception
                        // message and is returned in response.Error.
                        ThrowIfFailed("PrintOut");
                        Log.InfoFormat("[{0}] GenRap PrintOut OK", _sessionTag);
                        break;

                    case GenRapActionKind.ExportPdf:
                        if (string.IsNullOrEmpty(req.ExportFilePath))
                        {
                            throw new ArgumentException("ExportFilePath is empty.", "req");
                        }
                        // View never applies print settings. Only PrintOut and ExportToPdf do.
                        ApplyPrintSettings(req.Print); // page range / margins apply to PDF output too
                        _impl.PrintToFilePath = req.ExportFilePath;
                        _impl.ExportToPDF(0);
                        ThrowIfFailed("ExportToPDF");
                        // Do NOT return until the PDF is complete (size>0, not share-locked).
                        WaitForExportFile(req.ExportFilePath, req.ExportCompletionTimeoutSeconds);
                        response.OutputFilePath = req.ExportFilePath;
                        Log.InfoFormat("[{0}] GenRap ExportToPDF OK → {1}", _sessionTag, req.ExportFilePath);
                        break;

                    case GenRapActionKind.View:
                        _impl.View();
                        ThrowIfFailed("View");
                        Log.InfoFormat("[{0}] GenRap View invoked", _sessionTag);
                        break;

                    case GenRapActionKind.Edit:
                        if (req.Edit == null)
                        {
                            throw new ArgumentException("Edit settings missing.", "req");
                        }
                        _impl.EditMode = req.Edit.EditMode;
                        _impl.Edit();
                        ThrowIfFailed("Edit");
                        // Wait out the editor for as long as it reports EditInProgress.
                        WaitForEditorWindow();
                        response.EditReturnCode = _impl.EditReturnCode;
                        response.ReportSaved = _impl.ReportSaved;
                        Log.InfoFormat("[{0}] GenRap Edit done (EditReturnCode={1}, ReportSaved={2})",
                            _sessionTag, response.EditReturnCode, response.ReportSaved);

                        // Read back whatever is at BodyFilePath after the editor is done.
                        try
                        {
                            // The extra 2 s pause happens only when the editor returned a nonzero
                            // code or reported a save. A plain cancel reads back immediately.
                            if (response.EditReturnCode != 0 || response.ReportSaved > 0)
                            {
                                System.Threading.Thread.Sleep(2000); // give the save time to finish writing
                            }
                            // The path is read back from the impl rather than from _grsPath, so
                            // whatever BodyFilePath holds after editing is what gets returned.
                            string bodyPath = _impl.BodyFilePath;
                            if (!string.IsNullOrEmpty(bodyPath) && File.Exists(bodyPath))
                            {
                                response.ModifiedDefinitionBytes = File.ReadAllBytes(bodyPath);
                            }
                        }
                        catch (Exception exReadBack)
                        {
                            // A read-back failure is only logged. The Edit itself still reports
                            // Success=true, with ModifiedDefinitionBytes left unset.
                            Log.Error("[" + _sessionTag + "] BodyFilePath read failed", exReadBack);
                        }
                        break;

                    default:
                        throw new InvalidOperationException("Unknown GenRap action: " + req.Action.ToString());
                }

                response.Success = true;
                return response;
            }
            catch (Exception e)
            {
                Log.Error("[" + _sessionTag + "]", e);
                response.Success = false;
                response.Error = e.Message;
                return response;
            }
        }

        /// <summary>
        /// Poll EditInProgress once a second. Once the editor has registered (EditInProgress&gt;0)
        /// the wait lasts until it reports 0 again, with no time limit. If the editor never
        /// registers within about 6 seconds, or the property cannot be read, stop waiting.
        /// </summary>
        private void WaitForEditorWindow()
        {
            DateTime start = DateTime.UtcNow;
            bool everSeen = false;
            // There is no upper limit once the editor has registered. The loop exits only when
            // EditInProgress returns to 0 or can no longer be read.
            while (true)
            {
                System.Threading.Thread.Sleep(1000);
                int inProgress;
                try
                {
                    inProgress = _impl.EditInProgress;
                }
                catch (Exception e)
                {
                    Log.Warn("[" + _sessionTag + "] EditInProgress read failed; continuing", e);
                    // A failed read ends the wait at once, whether or not the editor was seen.
                    break;
                }
                if (inProgress > 0)
                {
                    everSeen = true;
                    continue;
                }
                if (everSeen)
                {
                    break; // editor ran and is done
                }
                // The 6 s limit applies only while the editor has never been seen. The first read
                // comes after a 1 s sleep, so about five or six reads happen before giving up.
                if (DateTime.UtcNow - start > TimeSpan.FromSeconds(6))
                {
                    Log.WarnFormat("[{0}] editor never reported EditInProgress within 6 s; continuing", _sessionTag);
                    break;
                }
            }
        }

        public void Dispose()
        {
            // The path is captured before the fields are cleared. The file is not deleted here but
            // kept until shutdown. A second Dispose passes null, which the cleanup ignores.
            string unresolvedPath = _grsPath;
            _impl = null;
            _grsPath = null;
            RetainedFileCleanup.RetainForCleanup(unresolvedPath, _sessionTag);
        }

        // --- helpers -------------------------------------------------------------

        /// <summary>
        /// Build the SQL connection string:
        /// "SERVER=&lt;x&gt;;DATABASE=&lt;y&gt;;Persist Security Info=False;Trusted_Connection=&lt;yes|no&gt;;UID=&lt;u&gt;;PWD=&lt;p&gt;;".
        /// The Trusted_Connection flag is ALWAYS emitted (yes/no). The password arrives
        /// encrypted and is unprotected here; with integrated security it stays empty.
        /// </summary>
        private static string BuildConnectionString(GenRapCredentials credentials)
        {
            // Integrated security never unprotects the password, so EncryptedPassword is not
            // touched in that case.
            string password = credentials.IntegratedSecurity
                ? string.Empty
                : CredentialProtector.Unprotect(credentials.EncryptedPassword);
            // Example with Server "s", Database "d" and integrated security:
            // "SERVER=s;DATABASE=d;Persist Security Info=False;Trusted_Connection=yes;UID=;PWD=;".
            // Values are inserted as they are, with no quoting.
            return "SERVER=" + credentials.Server
                + ";DATABASE=" + credentials.Database
                + ";Persist Security Info=False;"
                + "Trusted_Connection=" + (credentials.IntegratedSecurity ? "yes" : "no") + ";"
                + "UID=" + (credentials.User ?? string.Empty)
                + ";PWD=" + password
                + ";";
        }

        private GenRapParameterDef[] ReadParameters()
        {
            int count = _impl.ParametersCount;
            List<GenRapParameterDef> result = new List<GenRapParameterDef>(count);
            // Clearing first means the set matches only the most recent definition that was read.
            _declaredParams.Clear(); // a repeat Init must not accumulate stale names
            for (int i = 0; i < count; i++)
            {
                // Per-index reads, values included.
                string name = _impl.GetParameterNameByIndex(i);
                // Name, type and default are read by index. A parameter with an empty name is
                // still returned to the caller but can never be set by name.
                result.Add(new GenRapParameterDef
                {
                    Name = name,
                    Type = _impl.GetParameterTypeByIndex(i),
                    DefaultValue = _impl.GetParameterValueByIndex(i)
                });
                if (!string.IsNullOrEmpty(name))
                {
                    _declaredParams.Add(name);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Push caller parameter values down to the session — but ONLY names the definition
        /// itself declared (filtered against the declared set captured at Init). Unknown names
        /// are skipped with a log, never thrown. Per-value best-effort with exception logging.
        /// </summary>
        private void ApplyParams(Dictionary<string, string> values)
        {
            // Null or empty maps leave every parameter at its current value in the session.
            if (values == null || values.Count == 0)
            {
                return;
            }
            foreach (KeyValuePair<string, string> kvp in values)
            {
                if (string.IsNullOrEmpty(kvp.Key))
                {
                    continue;
                }
                // The lookup ignores case because of the comparer set in the constructor. Names
                // that were empty at Init were never added, so they can never match here.
                if (!_declaredParams.Contains(kvp.Key))
                {
                    Log.InfoFormat("[{0}] skipping unknown parameter: {1}", _sessionTag, kvp.Key);
                    continue;
                }
                try
                {
                    // A null value is sent as an empty string. A failure on one parameter does not
                    // stop the others.
                    _impl.SetParameterValueByName(kvp.Key, kvp.Value ?? string.Empty);
                }
                catch (Exception e)
                {
                    Log.WarnFormat("[{0}] SetParameterValueByName({1}) failed: {2}", _sessionTag, kvp.Key, e.Message);
                }
            }
        }

        /// <summary>
        /// Assign the supplied printer settings BEFORE PrintOut / ExportToPDF. Copies is only
        /// set when positive; the optional fields are only touched when the source sent a value.
        /// </summary>
        private void ApplyPrintSettings(GenRapPrintSettings settings)
        {
            if (settings == null)
            {
                // Returning here leaves every print property as the session already had it.
                Log.WarnFormat("[{0}] ApplyPrintSettings: settings are NULL (no DeviceName will be set)", _sessionTag);
                return;
            }
            Log.DebugFormat("[{0}] ApplyPrintSettings: DeviceName='{1}', Copies={2}, SortCopies={3}, FromPage={4}, ToPage={5}, Duplex={6}, PaperSource={7}",
                _sessionTag, settings.DeviceName, settings.Copies, settings.SortCopies,
                settings.PrintFromPage, settings.PrintToPage, settings.Duplex, settings.PaperSource);
            // An empty DeviceName keeps the session's current printer.
            if (!string.IsNullOrEmpty(settings.DeviceName))
            {
                _impl.DeviceName = settings.DeviceName;
            }
            // A zero or negative Copies leaves the count already in the session.
            if (settings.Copies > 0)
            {
                _impl.Copies = settings.Copies;
            }
            // SortCopies is always assigned, unlike the optional fields around it.
            _impl.SortCopies = settings.SortCopies;
            if (settings.PrintFromPage.HasValue)
            {
                _impl.PrintFromPage = settings.PrintFromPage.Value;
            }
            if (settings.PrintToPage.HasValue)
            {
                _impl.PrintToPage = settings.PrintToPage.Value;
            }
            if (settings.MarginL.HasValue)
            {
                _impl.MarginL = settings.MarginL.Value;
            }
            if (settings.MarginT.HasValue)
            {
                _impl.MarginT = settings.MarginT.Value;
            }
            if (settings.Duplex.HasValue)
            {
                _impl.Duplex = settings.Duplex.Value;
            }
            if (settings.PaperSource.HasValue)
            {
                _impl.PaperSource = settings.PaperSource.Value;
            }
        }

        /// <summary>
        /// Poll until the ExportToPDF output file is complete: it EXISTS, has Length &gt; 0, and
        /// is not share-locked. Foreground-blocking — the caller waits for the finished PDF and
        /// gets an error on timeout (default 120 s).
        /// </summary>
        private void WaitForExportFile(string filePath, int timeoutSeconds)
        {
            // A zero or negative timeout from the caller means the 120 s default.
            int seconds = timeoutSeconds > 0 ? timeoutSeconds : 120;
            const int pollMs = 250;
            // Worked example: 120 s gives 120 * 1000 / 250 = 480 polls. Only the sleeps are
            // counted, so time spent probing the file adds to the real wait. The cast to long
            // keeps a large timeout from overflowing int before the division.
            long iterations = (long)seconds * 1000 / pollMs;
            for (long i = 0; i < iterations; i++)
            {
                if (File.Exists(filePath))
                {
                    try
                    {
                        // Opening with FileShare.None throws IOException for as long as the writer
                        // still holds a handle. A file that opens but is still empty falls through
                        // and is polled again.
                        using (FileStream probe = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.None))
                        {
                            if (probe.Length > 0)
                            {
                                Log.InfoFormat("[{0}] export file complete after ~{1} ms ({2} B): {3}",
                                    _sessionTag, i * pollMs, probe.Length, filePath);
                                return; // exists, non-empty, not share-locked
                            }
                        }
                    }
                    catch (IOException)
                    {
                        // Still locked by the writer.
                    }
                }
                System.Threading.Thread.Sleep(pollMs);
            }
            // The outer catch in Execute turns this into Success=false. The file that was partly
            // written is left in place.
            throw new TimeoutException(string.Format(
                "GenRap ExportToPDF did not finish writing '{0}' within {1} s.", filePath, seconds));
        }

        /// <summary>
        /// Pick up the impl's LastError after a call and surface it as the call's error.
        /// </summary>
        private void ThrowIfFailed(string call)
        {
            // Only a non-empty LastError counts as a failure. If reading the property fails, that
            // counts as no error.
            string lastError = null;
            try
            {
                lastError = _impl.LastError;
            }
            catch
            {
                // LastError may itself throw — treat as no error.
            }
            if (!string.IsNullOrEmpty(lastError))
            {
                throw new InvalidOperationException("GenRap " + call + " failed: " + lastError);
            }
        }
    }
}
