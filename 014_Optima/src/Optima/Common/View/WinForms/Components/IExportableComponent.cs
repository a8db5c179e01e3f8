/*
 * Export contract for components: data to an XLS file, the view in a chosen ViewExportType, or to
 * the clipboard, each optionally restricted to selected items; the extended variant adds before
 * and after export hooks.
 */
namespace Optima.Common.View.WinForms.Components
{
  public interface IExportableComponent
  { 
    bool AllowExportToIBard24 { get; }
    bool SupportsSelectedOnlyExport { get; }

    void ExportDataToXls(string filePath, string sheetName, bool selectedOnly);
    
    void ExportView(string filePath, string sheetName, ViewExportType exportType, bool selectedOnly);
    
    void ExportToClipboard(string title, bool selectedOnly);
  }

  public interface IExtendedExportableComponent : IExportableComponent
  {
    void OnBeforeExport();
    void OnAfterExport();
  }
}
