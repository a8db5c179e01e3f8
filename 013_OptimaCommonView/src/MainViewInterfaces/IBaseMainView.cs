using System.Xml.Serialization;

namespace Optima.Common.View.MainViewInterfaces
{
    /// <summary>
    /// Inherits the login contract, so every main view also carries StartupParameters and
    /// BuildConfigTree.
    /// </summary>
    public interface IBaseMainView : IView, IViewForLogin
    {
        /// <summary>
        /// Wywołać po zmianie ustawień. 
        /// Wymusza odświeżenie stanu formularza.
        /// </summary>
        void OnSettingsChanged();
    }
}
