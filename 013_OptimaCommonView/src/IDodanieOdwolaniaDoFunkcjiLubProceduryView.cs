/*
 * Edit view contract adding only a read-only WindowAccepted flag to IEditView.
 */
namespace Optima.Common.View
{
    public interface IDodanieOdwolaniaDoFunkcjiLubProceduryView : IEditView
    {
        bool WindowAccepted { get; }
    }
}
