using System.Collections.Generic;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.View
{
    /// <summary>
    /// Presenter of the parameter controls; it keeps their layout and reports changed values.
    /// </summary>
    public interface IKontrolkiParametrowPresenter
    {
        /// <summary>
        /// Definicja layoutu kontrolki parametrów
        /// </summary>
        string Layout { get; set; }
        /// <summary>
        /// Zapisuje aktualną definicję layoutu rysowania kontrolki
        /// </summary>
        void ZapiszLayout();
        /// <summary>
        /// Zwraca listę dynamicznych parametrów, które uległy zmianie
        /// </summary>
        /// <returns>Lista parametrów, które uległy zmianie</returns>
        List<DynamicParameter> ZmianaWartosciKontrolki();
    }
}
