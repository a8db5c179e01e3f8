/*
 * Edit view contract extending IEditView with just a read-only WindowAccepted flag.
 */
namespace Optima.Common.View
{
    public interface IDodanieOdwolaniaDoZmiennejDynamicznejView : IEditView
    {
        bool WindowAccepted { get; }
    }
}
