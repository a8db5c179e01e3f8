/*
 * Named value contract exposing an edit value, text, visibility and change event.
 */
namespace Optima.Common.View
{
    public interface IEditValueView : INamedValue
    {
        object EditValue { get; set; }

        string Text { get; set; }

        event System.EventHandler EditValueChanged;

        bool Visible { get; }
    }
}
