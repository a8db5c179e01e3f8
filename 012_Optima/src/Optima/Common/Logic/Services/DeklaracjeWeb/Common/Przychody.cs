namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
    /// <summary>
    /// A class representing data segment 'Przychody'
    /// </summary>
    public class Przychody
    {
        // description: Kapitałowe kraj
        // type:        decimal
        private decimal kapitaloweKraj;

        // description: Pozostałe kraj
        // type:        decimal
        private decimal pozostaleKraj;

        // description: Kapitałowe poza granicami kraju
        // type:        decimal
        private decimal kapitalowePozaKrajem;

        // description: Pozostałe poza granicami kraju
        // type:        decimal
        private decimal pozostalePozaKrajem;

        /// <summary>
        /// Getter/setter for variable: Kapitałowe kraj
        /// </summary>
        /// <value>Variable: Kapitałowe kraj</value>
        /// <returns>Variable: Kapitałowe kraj</returns>
        public decimal Kapitalowe_kraj { get => kapitaloweKraj; set => kapitaloweKraj = value; }

        /// <summary>
        /// Getter/setter for variable: Pozostałe kraj
        /// </summary>
        /// <value>Variable: Pozostałe kraj</value>
        /// <returns>Variable: Pozostałe kraj</returns>
        public decimal Pozostale_kraj { get => pozostaleKraj; set => pozostaleKraj = value; }

        /// <summary>
        /// Getter/setter for variable: Kapitałowe poza granicami kraju
        /// </summary>
        /// <value>Variable: Kapitałowe poza granicami kraju</value>
        /// <returns>Variable: Kapitałowe poza granicami kraju</returns>
        public decimal Kapitalowe_poza_krajem { get => kapitalowePozaKrajem; set => kapitalowePozaKrajem = value; }

        /// <summary>
        /// Getter/setter for variable: Pozostałe poza granicami kraju
        /// </summary>
        /// <value>Variable: Pozostałe poza granicami kraju</value>
        /// <returns>Variable: Pozostałe poza granicami kraju</returns>
        public decimal Pozostale_poza_krajem { get => pozostalePozaKrajem; set => pozostalePozaKrajem = value; }

        /// <summary>
        /// Class constructor
        /// </summary>
        public Przychody()
        {

        }
    }
}
