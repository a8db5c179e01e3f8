namespace Optima.Common.View.Login
{
    /// <summary>
    /// Adding a new licence key to the key server (key number, client identifier, PIN).
    /// </summary>
    public interface INowyKluczView : IView
    {
    }
}
