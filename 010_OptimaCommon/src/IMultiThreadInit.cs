namespace Optima.Common
{
    /// <summary>
    /// Klasa dziedzicząca implementuje metodę wywoływaną w celu inicjalizowania wątku aplikacji.  
    /// W wyniku działania metody powinna nastąpić inicjalizacja wszystkich obiktów używanych w
    /// danym wątu aplikacji (obiekty Common.* oraz CDNBase, CDNKonfig, CDNHeal, CDNIndsl).
    /// </summary>
    /// <status>Używany</status>
    /// <version>1.1</version>    
    public interface IMultiThreadInit
    {
        /// <summary>
        /// Inicjalizacja wątku. Wywoływana na początku działania wątku.
        /// </summary>
        void InitThread();
    }
}
