/*
 * Defines ViewExportType, the formats a view export can produce, used by
 * IExportableComponent.ExportView, and ListExportType, the three export routes: View, Data or
 * Clipboard.
 */
using System.Xml.Xsl;
using System.Windows.Forms;

using DevExpress.XtraPrinting;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.Utils.Menu;

using Optima.Common.View.WinForms.Controls;

namespace Optima.Common.View.WinForms.Components
{
  public enum ViewExportType
  {
    Xlsx,
    Xls,
    Pdf,
    Rtf,
    Html,
    Undefined
  }

  public enum ListExportType
  {
    View,
    Data,
    Clipboard
  }
}
