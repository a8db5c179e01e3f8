/*
 * Contract for a registrable view that adds activation, modality, enabled and visible state,
 * display mode and start position to status-message and help-context support. It raises events for
 * display-mode changes, the start and end of work, closing and disposal.
 */
namespace Optima.Common.View.WinForms
{
    public interface IRegisterable : IStatusMessageElement, IHelpContextView
    {
        void Activate();
        bool Modal { get; }
        bool Enabled { get; set; }
        bool Visible { get; set; }
        DisplayMode DisplayMode { get; set; }
        System.Windows.Forms.FormStartPosition StartPosition { get; set; }

        event System.EventHandler DisplayModeChanged;
        event System.EventHandler BeginWork;
        event System.EventHandler EndWork;
        event System.EventHandler Closed;
        event System.EventHandler Disposed;
    }
}
