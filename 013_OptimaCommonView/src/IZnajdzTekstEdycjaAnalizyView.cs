/*
 * Edit view with a settable Tekst and a read-only WindowAccepted flag.
 */
namespace Optima.Common.View
{
    public interface IZnajdzTekstEdycjaAnalizyView : IEditView, IEditByKeyView
    {
        string Tekst { set; get; }
        bool WindowAccepted { get; }
    }
}
