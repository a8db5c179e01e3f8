/*
 * Edit view exposing a read-only CombinedPrintoutRecord as Record.
 */
namespace Optima.Common.View.Wydruki
{
    public interface IEdycjaPodwydrukuWydrukuZlozonegoView : IEditView
    {
        CombinedPrintoutRecord Record { get; }
    }
}
