/*
 * Plain data holder for one kind: number, name, default width, and required and editable flags,
 * each copied unchanged from the constructor arguments into public, writable fields.
 */
namespace Optima.Common.Logic.Services
{
    public class BFNRodzaj
    {
        public int Numer;

        public string Nazwa;

        public int DomyslnaSzerokosc;

        public bool Wymagane;

        public bool WartoscEdytowalna;

        public BFNRodzaj(int _numer, string _nazwa, int _domyslnaSzerokosc, bool _wymagane, bool _wartoscEdytowalna)
        {
            Numer = _numer;
            Nazwa = _nazwa;
            DomyslnaSzerokosc = _domyslnaSzerokosc;
            Wymagane = _wymagane;
            WartoscEdytowalna = _wartoscEdytowalna;
        }
    }
}
