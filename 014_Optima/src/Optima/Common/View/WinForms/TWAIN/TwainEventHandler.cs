/*
 * Handler signature that passes only the sending Twain object.
 */
namespace Optima.Common.View.WinForms.TWAIN
{
    public delegate void TwainEventHandler(Twain sender);
}
