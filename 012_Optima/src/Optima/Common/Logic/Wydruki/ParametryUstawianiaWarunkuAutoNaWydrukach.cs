namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Co RepozytoriumWydrukow.UstawWarunekAuto ma zrobić z warunkiem automatycznym: akcja,
    /// warunek (dla Ustaw), rodzaje wydruków oraz czy dotyczy wydruków standardowych i/lub
    /// użytkownika.
    /// </summary>
    public class ParametryUstawianiaWarunkuAutoNaWydrukach
    {
        public ParametryUstawianiaWarunkuAutoNaWydrukach()
        {
        }

        public ParametryUstawianiaWarunkuAutoNaWydrukach(AkcjaUstawianiaWarunkuAutoNaWydrukach akcja, string warunek,
            RodzajeWydrukow rodzajeWydrukow, bool standardowe, bool uzytkownika)
        {
            Akcja = akcja;
            Warunek = warunek;
            RodzajeWydrukow = rodzajeWydrukow;
            Standardowe = standardowe;
            Uzytkownika = uzytkownika;
        }

        public AkcjaUstawianiaWarunkuAutoNaWydrukach Akcja { get; set; }
        public string Warunek { get; set; }
        public RodzajeWydrukow RodzajeWydrukow { get; set; }
        public bool Standardowe { get; set; }
        public bool Uzytkownika { get; set; }
    }
}
