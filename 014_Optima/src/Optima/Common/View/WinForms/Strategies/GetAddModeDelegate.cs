/*
 * Callback that supplies the ListAddMode for adding to a list.
 */
namespace Optima.Common.View.WinForms.Strategies
{
    public delegate ListAddMode GetAddModeDelegate();
}
