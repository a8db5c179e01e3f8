/*
 * Edit view taking a write-only query string and reporting window acceptance.
 */
namespace Optima.Common.View
{
    public interface IEdycjaZapytaniaAnalizyTestView : IEditView
    {
        string Zapytanie { set; }

        bool WindowAccepted { get; }
    }
}
