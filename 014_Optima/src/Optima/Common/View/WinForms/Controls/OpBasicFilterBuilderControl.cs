/*
 * Exposes the DevExpress filter control under its own type and lists it in the toolbox.
 */
using System.ComponentModel;

namespace Optima.Common.View.WinForms.Controls
{
  [ToolboxItem(true)]
  public class OpBasicFilterBuilderControl : DevExpress.XtraEditors.FilterControl
  {    
  }
}
