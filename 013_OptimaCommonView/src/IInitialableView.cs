using Optima.Common.View.Presenters;

namespace Optima.Common.View
{
    /// <summary>
    /// Umożliwia zgromadzenie zależności i ustawienie wartości obiektów widoków na podstawie informacji na temat ich zależności.
    /// </summary>
    public interface IInitialableView
    {
        /// <summary>
        /// Inicjuje zawartości obiektów na podstawie wartości przechowywanych przez wskazany inicjalizator
        /// </summary>
        void Init(IInitializer initializer);
    }
}
