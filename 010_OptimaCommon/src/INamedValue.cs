namespace Optima.Common
{
    /// <summary>
    /// Obiekt wartości nazwanej.
    /// </summary>
    /// <status>Aktywny</status>
    /// <version>1.3</version>
    public interface INamedValue
    {
        /// <summary>
        /// Nazwa obiektu.
        /// </summary>
        string Name { get;}
    }
}
