namespace Optima.Common.View.SQLWizards
{
    /// <summary>
    /// Zmiana hasła użytkownika SQL.
    /// </summary>
    public interface IZmianaHaslaSQLView : IView
    {
    }
}
