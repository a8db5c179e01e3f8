namespace Optima.Common.View.Settings
{
    /// <summary>
    /// Ustawienia kolumn użytkownika na liście.
    /// </summary>
    public interface IUserColumnsSettingsView : IEditView
    {
    }
}
