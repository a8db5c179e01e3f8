namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
    /// <summary>
    /// A class representing data segment 'Reprezentacja_Podatnika'
    /// </summary>
    public class Reprezentacja_Podatnika
    {
        // description: Imię
        // type:        string
        private string imie;

        // description: Nazwisko
        // type:        string
        private string nazwisko;

        // description: Telefon
        // type:        string
        private string telefon;

        /// <summary>
        /// Getter/setter for variable: Imię
        /// </summary>
        /// <value>Variable: Imię</value>
        /// <returns>Variable: Imię</returns>
        public string Imie { get => imie; set => imie = value; }

        /// <summary>
        /// Getter/setter for variable: Nazwisko
        /// </summary>
        /// <value>Variable: Nazwisko</value>
        /// <returns>Variable: Nazwisko</returns>
        public string Nazwisko { get => nazwisko; set => nazwisko = value; }

        /// <summary>
        /// Getter/setter for variable: Telefon
        /// </summary>
        /// <value>Variable: Telefon</value>
        /// <returns>Variable: Telefon</returns>
        public string Telefon { get => telefon; set => telefon = value; }

        /// <summary>
        /// Class constructor
        /// </summary>
        public Reprezentacja_Podatnika()
        {
            // Every new instance starts with empty name, surname and phone values rather
            // than null, so a field the caller does not fill in is sent empty.
            Imie = string.Empty;
            Nazwisko = string.Empty;
            Telefon = string.Empty;
        }
    }
}
