namespace Optima.Common.Logic.Logistyka.Crm.OpeTasks
{
    /// <summary>
    /// Wartosc pola-przelacznika zadania operatora (PokazTermin, Automat, PanelInfo): 0 - wylaczone, 1 - wlaczone.
    /// </summary>
    internal enum CheckBoxState
    {
        Unchecked = 0,
        Checked = 1
    }
}
