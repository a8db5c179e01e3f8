using System;

namespace Optima.Common.View
{
    /// <summary>
    /// Reprezentuje okno lub kontrolkę, które posiada opisany przez IFilterHandlerView obiekt obsługi filtrowania
    /// </summary>
    public interface IFilterableView
    {
        /// <summary>
        /// Generowane gdy FilterHandler okna zostaje zainicjowany
        /// </summary>
        event EventHandler FilterReady;
    }
}
