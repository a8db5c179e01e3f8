namespace Optima.Common.View.WinForms.Components
{
}
