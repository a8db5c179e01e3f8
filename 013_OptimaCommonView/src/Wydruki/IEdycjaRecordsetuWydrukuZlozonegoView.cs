/*
 * Edit view exposing a read-only CombinedPrintoutRecordSet as Recordset.
 */
namespace Optima.Common.View.Wydruki
{
    public interface IEdycjaRecordsetuWydrukuZlozonegoView : IEditView
    {
        CombinedPrintoutRecordSet Recordset { get; }
    }
}
