using System.Collections.Generic;
using JetBrains.Annotations;

namespace Priteno.Common.View.WinForms.Controls
{
  /// <summary>
  /// Parametry zdarzenia <see cref="FiltrDataViewer.DataViewerFieldNamesChanged"/>.
  /// </summary>
  public class DataViewerFieldNamesChangedEventArgs : System.EventArgs
  {
    /// <summary>
    /// The flag decides which meaning the two name collections below carry.
    /// </summary>
    private readonly bool fieldNamesAdded = false;

    public DataViewerFieldNamesChangedEventArgs(bool fieldNamesAdded)
    {
      // ShownFieldNames and HiddenFieldNames stay null unless the raiser sets them, so handlers
      // must check for null.
      this.fieldNamesAdded = fieldNamesAdded;
    }
    
    public bool FieldNamesAdded
    {
      get { return fieldNamesAdded; }
    }

    /// <summary>
    /// Nazwy pól, które były widoczne przed zmianą. Jeżeli <see cref="FieldNamesAdded"/> = <c>false</c> to są to dodawane nazwy pól.
    /// </summary>
    [CanBeNull]
    public ICollection<string> ShownFieldNames { get; set; } = null;

    /// <summary>
    /// Nazwy pól, które były ukryty przed zmianą. Jeżeli <see cref="FieldNamesAdded"/> = <c>true</c> to są to nwy wyświetlane pól.
    /// </summary>
    [CanBeNull]
    public ICollection<string> HiddenFieldNames { get; set; } = null;
  }
}
