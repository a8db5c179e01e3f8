/*
 * Edit view whose only addition to IEditView is a read-only WindowAccepted flag.
 */
namespace Optima.Common.View
{
    public interface IDodanieOdwolaniaDoParametruDynamicznegoView : IEditView
    {
        bool WindowAccepted { get; }
    }
}
