namespace Optima.Common.View.Common
{
    /// <summary>
    /// Context a file picker (014 OpFilePicker.ContextMode) works in; the designers set Default
    /// (RejestrOperacjiExportView) and RestoreDefault (KSeFCerificateView).
    /// </summary>
    public enum ContextMode
    {
        Default,
        RestoreDefault
    }
}
