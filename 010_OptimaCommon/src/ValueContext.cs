using System;
using System.Collections.Generic;
using System.Linq;
using Optima.Common.Helpers;

namespace Optima.Common
{
    /// <summary>
    /// Umożliwia "przypisanie" zmiennej wartości tymczasowej dla określonych elementów.
    /// Przypisuje wartość tymczasową dla tych elementów, zapamiętuje ich początkowe wartości,
    /// a w razie zniszczenia obiektu - przywraca tym elementom ich oryginalne wartości.
    /// </summary>
    /// <typeparam name="TElement">Typ elementu.</typeparam>
    /// <typeparam name="TValue">Typ wartości.</typeparam>
    public class ValueContext<TElement, TValue> : IDisposable
    {
        #region private fields

        /// <summary>
        /// Enumerated again by SaveValues and RestoreValues, so it should give the same items each
        /// time.
        /// </summary>
        private readonly IEnumerable<TElement> elements;
        private readonly Func<TElement, TValue> GetValue;
        private readonly Action<TElement, TValue> SetValue;
        private readonly TValue tempValue;
        private readonly IDictionary<TElement, TValue> oldValues;

        #endregion


        #region constructors

        public ValueContext(IEnumerable<TElement> elements, Func<TElement, TValue> getValue, Action<TElement, TValue> setValue, TValue tempValue)
            : this(elements, getValue, setValue, tempValue, true)
        {
        }

        /// <summary>
        /// Old values are read before any temp value is set, so Dispose restores the state from
        /// construction time.
        /// </summary>
        public ValueContext(IEnumerable<TElement> elements, Func<TElement, TValue> getValue, Action<TElement, TValue> setValue, TValue tempValue, bool saveValues)
        {
            // przypisuje delegaty do zmiennych prywatnych
            this.elements = elements;
            GetValue = getValue;
            SetValue = setValue;
            this.tempValue = tempValue;

            // ustala słownik wartości
            this.oldValues = elements.ToDictionary(e => e, getValue);

            // w zależności od ustawienia flagi saveValues przypisuje nowe wartości
            if (saveValues)
                SaveValues();
        }

        #endregion

        #region public methods

        /// <summary>
        /// Przypisuje elementom wartość tymczasową.
        /// </summary>
        public void SaveValues()
        {
            // przypisuje każdemu elementowi wartość tymczasową
            elements.ForEach(x => SetValue(x, tempValue));
        }

        /// <summary>
        /// Przywraca oryginalne wartości elementom. Metoda jest wywoływana w Dispose().
        /// </summary>
        public void RestoreValues()
        {
            // przypisuje wszystkim elementom ich stare (oryginalne) wartości
            elements.ForEach(x => SetValue(x, oldValues[x]));
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            // przywraca oryginalne wartości elementom
            RestoreValues();
        }

        #endregion
    }
}
