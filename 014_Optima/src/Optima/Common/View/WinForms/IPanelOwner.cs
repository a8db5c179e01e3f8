// IPanelOwner: declared nowhere in the first commit; written from its one caller (OpConfigUserControl.ResizeFonts,
// which resizes the non-default fonts of the controls under every IPanelOwner when a custom font factor is set).
namespace Optima.Common.View.WinForms
{
    /// <summary>
    /// Marks a control holding panels whose controls' fonts follow the custom font factor (FontFactory).
    /// </summary>
    public interface IPanelOwner
    {
    }
}
