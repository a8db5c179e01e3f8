namespace Optima.Common.View.WinForms.Lanralioies
{
    /// <summary>
    /// Supplies the add mode for a list when asked.
    /// </summary>
    public delegate ListAddMode GetAddModeDelegate();
}
