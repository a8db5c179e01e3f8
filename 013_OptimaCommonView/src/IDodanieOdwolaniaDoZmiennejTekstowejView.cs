/*
 * IEditView extended by one member, a read-only WindowAccepted flag.
 */
namespace Optima.Common.View
{
    public interface IDodanieOdwolaniaDoZmiennejTekstowejView : IEditView
    {
        bool WindowAccepted { get; }
    }
}
