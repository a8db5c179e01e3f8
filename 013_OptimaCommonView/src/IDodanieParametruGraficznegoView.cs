/*
 * Edit view contract that adds a single read-only WindowAccepted flag.
 */
namespace Optima.Common.View
{
    public interface IDodanieParametruGraficznegoView : IEditView
    {
        bool WindowAccepted { get; }
    }
}
