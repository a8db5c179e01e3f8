namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
    /// <summary>
    /// A class representing data segment 'Informacje_Dodatkowe'
    /// </summary>
    public class Informacje_Dodatkowe
    {
        // description: Okres_obrachunkowy_inny
        // type:        bool
        private bool okresObrachunkowyInny;

        /// <summary>
        /// Getter/setter for variable: Okres_obrachunkowy_inny
        /// </summary>
        /// <value>Variable: Okres_obrachunkowy_inny</value>
        /// <returns>Variable: Okres_obrachunkowy_inny</returns>
        public bool Okres_obrachunkowy_inny { get => okresObrachunkowyInny; set => okresObrachunkowyInny = value; }

        /// <summary>
        /// Class constructor
        /// </summary>
        public Informacje_Dodatkowe()
        {

        }
    }
}
