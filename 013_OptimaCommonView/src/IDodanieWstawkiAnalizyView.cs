/*
 * Edit view adding nothing to IEditView but a read-only WindowAccepted flag.
 */
namespace Optima.Common.View
{
    public interface IDodanieWstawkiAnalizyView : IEditView
    {
        bool WindowAccepted { get; }
    }
}
