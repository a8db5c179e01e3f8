namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
    /// <summary>
    /// A class representing data segment 'CIT-8_O'
    /// </summary>
    public class CIT_8_O
    {
        /// <summary>
        /// Getter/setter for variable: Darowizny
        /// </summary>
        /// <value>Variable: Darowizny</value>
        /// <returns>Variable: Darowizny</returns>
        public Darowizny Darowizny { get => darowizny; set => darowizny = value; }

        /// <summary>
        /// Getter/setter for variable: Wydatki_inwestycyjne
        /// </summary>
        /// <value>Variable: Wydatki_inwestycyjne</value>
        /// <returns>Variable: Wydatki_inwestycyjne</returns>
        public Wydatki_Inwestycyjne Wydatki_inwestycyjne { get => wydatkiInwestycyjne; set => wydatkiInwestycyjne = value; }

        /// <summary>
        /// Getter/setter for variable: Odliczenia_od_podstawy
        /// </summary>
        /// <value>Variable: Odliczenia_od_podstawy</value>
        /// <returns>Variable: Odliczenia_od_podstawy</returns>
        public Odliczenia_Od_Podstawy Odliczenia_od_podstawy { get => odliczeniaOdPodstawy; set => odliczeniaOdPodstawy = value; }

        /// <summary>
        /// The constructor never assigns these fields, so each group property returns null until a
        /// caller sets it. Reading a member through Darowizny, Wydatki_inwestycyjne or
        /// Odliczenia_od_podstawy on a fresh object throws NullReferenceException. Any code that
        /// serializes or reads this annex must assign the groups first or allow for null.
        /// </summary>
        private Darowizny darowizny;

        private Wydatki_Inwestycyjne wydatkiInwestycyjne;

        private Odliczenia_Od_Podstawy odliczeniaOdPodstawy;

        /// <summary>
        /// Class constructor
        /// </summary>
        public CIT_8_O()
        {

        }
    }
}
