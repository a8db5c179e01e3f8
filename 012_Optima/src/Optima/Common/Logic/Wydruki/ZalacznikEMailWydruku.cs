using System;

namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Plik dołączany do wiadomości e-mail wydruku (ParametryEMaila.Zalaczniki); Tymczasowy mówi,
    /// czy plik powstał na potrzeby wiadomości i ma zostać usunięty po jej wysłaniu.
    /// </summary>
    [Serializable]
    public class ZalacznikEMailWydruku : ICloneable
    {
        public ZalacznikEMailWydruku(string plik, bool tymczasowy)
        {
            Plik = plik;
            Tymczasowy = tymczasowy;
        }

        public string Plik { get; set; }

        public bool Tymczasowy { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
