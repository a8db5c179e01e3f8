namespace Optima.Common.View.Login
{
    /// <summary>
    /// Okno logowania do menadżera kluczy (serwer kluczy, login i hasło).
    /// </summary>
    public interface IKeyManagerLoginView : IView
    {
    }
}
