/*
 * Contract for a viewer exposing its field names and raising FieldNamesChanged, whose args type
 * comes through the Priteno alias.
 */
using DataViewerFieldNamesChangedEventArgs = Priteno.Common.View.WinForms.Controls.DataViewerFieldNamesChangedEventArgs;
namespace Optima.Common.View.WinForms.Controls
{
  using System;

  public interface IDataViewer
  {
    event EventHandler<DataViewerFieldNamesChangedEventArgs> FieldNamesChanged;

    string[] FieldNames { get; }
  }
}
