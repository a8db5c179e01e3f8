// The Apfino wizards' view (014 Apfino*WizardView): each wizard drives itself; the presenters call nothing on it.
namespace Optima.Common.View
{
    public interface IApfinoWizardView : IView
    {
    }
}
