/*
 * Lets a list control have its server mode switched on or off.
 */
namespace Optima.Common.View.WinForms.Settings.Additional
{
    public interface IServerModeListControl
    {
        bool UseServerMode { get; set; }
    }
}
