using Optima.Common;

namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// The stores behind Wydruk's public properties (TestWykonania, NagrywanieAutoTestu_*, AutoTest*, CalledFrom*,
    /// HasloUstawionePrzezUzytkownika, CanViewExportedFile, NieSprawdzajUprawnien,
    /// NieRejestrujWykonaniaWydrukuKaskasowego), which read and write them and which no part held.
    /// </summary>
    public partial class Wydruk
    {
        private bool IsRecordingAutoTest { get; set; }

        private ProcedureId CallProcedureId { get; set; }

        private WydrukTypOkna WindowType { get; set; }

        private int CopyCount { get; set; }

        private bool IsInitialized { get; set; }

        private int ReportVersion { get; set; }

        private int SaveCounter { get; set; }

        private int FormatIndex { get; set; }

        private ProcedureId ExportProcedureId { get; set; }

        private int ExportCounter { get; set; }

        private bool IsDataLoaded { get; set; }

        private bool IsFinished { get; set; }

        private bool IsPdfMergeEnabled { get; set; }

        private bool IsReadOnly { get; set; }
    }
}
