/*
 * Suspend and Resume calls bracket work during which VisibleChanged handling is held off.
 */
namespace Optima.Common.View.WinForms.Settings.Validation
{
    public interface IInformAboutFalseVisibility
    {
        void SuspendVisibleChanged();
        void ResumeVisibleChanged();
    }
}
