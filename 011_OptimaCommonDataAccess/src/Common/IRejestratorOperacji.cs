using Optima.Common.Enums;

namespace Optima.Common.DataAccess.Common
{
    /// <summary>
    /// Writes operations to the operation register.
    /// </summary>
    public interface IRejestratorOperacji
    {
        /// <summary>
        /// Dodanie operacji do rejestru.
        /// </summary>
        /// <param name="configDB">Operacja dodawania dotyczy bazy konfiguracyjnej.</param>
        /// <param name="operacjaTyp">Rodzaj operacji.</param>
        /// <param name="opis">Opis operacji.</param>
        /// <param name="obiektTyp">Typ obiektu.</param>
        /// <param name="obiektID">ID obiektu</param>
        /// <param name="obiektNazwa">Nazwa obiektu</param>
        /// <param name="zawszeZapisuj">Parametr oznaczający, że operacja będzie zapisywana do rejestru
        /// niezależnie od ustawień dla rodzaju operacji.</param>
        void RejestrOperacjiDodaj(bool configDB, OptimaOperationType operacjaTyp, string opis, int obiektTyp = 0, int obiektID = 0, string obiektNazwa = "", bool zawszeZapisuj = false);
    }
}
