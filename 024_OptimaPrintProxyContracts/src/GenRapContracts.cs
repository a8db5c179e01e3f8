/*
 * Serializable messages for a GenRap report job sent over the pipe: an init request carries the
 * definition bytes, connection credentials and access restrictions, and its response returns the
 * report's filter, sort order and parameter list. An execute request then names one action with
 * filter, sort order, parameter texts and print, edit or export settings. Responses report the
 * outcome through Success and Error.
 */
using System;
using System.Collections.Generic;

namespace Optima.PrintProxy.Contracts
{
    // ─── GR — Init ─────────────────────────────────────────────────────────
    [Serializable]
    public sealed class GenRapCredentials
    {
        public string Server;
        public string Database;
        public bool IntegratedSecurity;
        public string User;
        /// <summary>
        /// Sealed with CredentialProtector like the Crystal credentials, so it uses the same
        /// entropy and current-user scope.
        /// </summary>
        public byte[] EncryptedPassword;
    }

    /// <summary>Entry in the forbidden-fields list.</summary>
    [Serializable]
    public sealed class GenRapForbiddenField
    {
        public string Object;
        public string Field;
    }

    /// <summary>Entry in the obligatory-filters list.</summary>
    [Serializable]
    public sealed class GenRapObligatoryFilter
    {
        public string Object;
        public string Filter;
    }

    [Serializable]
    public sealed class GenRapInitRequest
    {
        /// <summary>
        /// Preset so a new request already says GenRap; CrystalInitRequest has no initializer and
        /// its Engine defaults to Crystal (0).
        /// </summary>
        public PrintEngine Engine = PrintEngine.GenRap;
        /// <summary>Entire report definition file content.</summary>
        public byte[] DefinitionBytes;
        public GenRapCredentials Credentials;
        public string StdSchemaFilePath;
        public int DebugMode;
        public int ReportType;
        public string FilterTables;
        public string MassPrintoutGUID;
        public string[] ContextAttributes;
        public string[] AccessibleAttributes;
        public string[] ForbiddenObjects;
        public GenRapForbiddenField[] ForbiddenFields;
        public GenRapObligatoryFilter[] ObligatoryFilters;
    }

    [Serializable]
    public sealed class GenRapParameterDef
    {
        public string Name;
        public string Type;
        public string DefaultValue;
    }

    [Serializable]
    public sealed class GenRapInitResponse
    {
        public bool Success;
        public string Error;
        public string GenRapVersion;
        public string OriginalFilter;
        public string OriginalSortOrder;
        public GenRapParameterDef[] Parameters;
        public string ServerBodyFilePath;
    }

    // ─── GR — Execute (Device + Action) ────────────────────────────────────

    [Serializable]
    public sealed class GenRapPrintSettings
    {
        public string DeviceName;
        public int Copies;
        public int SortCopies;
        public int? PrintFromPage;
        public int? PrintToPage;
        public int? MarginL;
        public int? MarginT;
        /// <summary>
        /// Duplex and PaperSource are plain ints here, not the Crystal enums.
        /// </summary>
        public int? Duplex;
        public int? PaperSource;
    }

    [Serializable]
    public sealed class GenRapEditSettings
    {
        public int EditMode;
    }

    [Serializable]
    public sealed class GenRapExecuteRequest
    {
        public GenRapActionKind Action;
        public string Filter;
        public string SortOrder;
        /// <summary>Optional text values for parameters the caller already knows.</summary>
        public Dictionary<string, string> ParameterValues;   // optional
        public GenRapPrintSettings Print;
        public GenRapEditSettings Edit;
        /// <summary>User's explicitly chosen output filename for Action=ExportPdf.</summary>
        public string ExportFilePath;
        public int ExportCompletionTimeoutSeconds;
    }

    [Serializable]
    public sealed class GenRapExecuteResponse
    {
        public bool Success;
        public string Error;
        public string OutputFilePath;
        public int EditReturnCode;
        public int ReportSaved;
        /// <summary>Serialized report definition after the request; null when none was produced.</summary>
        public byte[] ModifiedDefinitionBytes;
    }

    /// <summary>
    /// Edit is 0, so an execute request with no Action set asks for Edit.
    /// </summary>
    public enum GenRapActionKind { Edit, View, Print, ExportPdf }
}
