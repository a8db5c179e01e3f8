using System.Collections.Generic;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.Logic.Analizy
{
    /// <summary>
    /// Parametr prezentacji wyniku analizy (nagłówek, szerokości kolumn, ustawienia wykresu...) o nazwie i wartości.
    /// Wartość tekstowa z parametrami dynamicznymi (@PAR) jest wyliczana z parametrów analizy przy tworzeniu.
    /// </summary>
    public class ParametrPrezentacji
    {
        public ParametrPrezentacji(string nazwa, object wartosc, IDictionary<string, DynamicParameter> parametryDynamiczne)
        {
            Nazwa = nazwa;
            var tekst = wartosc as string;
            if (tekst != null && parametryDynamiczne != null && parametryDynamiczne.Count > 0 && tekst.Contains("@PAR"))
                wartosc = new DynamicExpressionManager().Compute(tekst, parametryDynamiczne, null);
            Wartosc = wartosc;
        }

        public string Nazwa { get; private set; }

        public object Wartosc { get; set; }
    }
}
