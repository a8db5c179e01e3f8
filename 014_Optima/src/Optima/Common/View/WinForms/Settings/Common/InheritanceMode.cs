/*
 * Three-way mode, with Inherit as the zero default. It is stored per control in
 * ICustomizableView.ControlModeTypes.
 */
namespace Optima.Common.View.WinForms.Settings.Common
{
public enum InheritanceMode{

     Inherit,
     Always,
     Never
}
}
