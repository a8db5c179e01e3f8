/*
 * Holds one Darowizny record as plain get/set properties over private fields: four decimal amounts
 * in Kapitalowe/Pozostale pairs, plus one string describing Kapitalowe_inne_odliczenia. No
 * property computes, validates or updates another. Every value reads back exactly as it was last
 * written. An unset amount reads 0, and the unset description reads null.
 */
namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
    public class Darowizny
    {
        private decimal kapitaloweArt18Ust1Pkt6;

        private decimal pozostaleArt18Ust1Pkt6;

        private string kapitaloweInneOdliczeniaOpis;

        private decimal kapitaloweInneOdliczenia;

        private decimal pozostaleInneOdliczenia;

        public decimal Kapitalowe_art18_ust_1_pkt_6
        {
            get
            {
                return this.kapitaloweArt18Ust1Pkt6;
            }
            set
            {
                this.kapitaloweArt18Ust1Pkt6 = value;
            }
        }

        public decimal Pozostale_art18_ust_1_pkt_6
        {
            get
            {
                return this.pozostaleArt18Ust1Pkt6;
            }
            set
            {
                this.pozostaleArt18Ust1Pkt6 = value;
            }
        }

        /// <summary>
        /// Only the Kapitalowe side has a description property; Pozostale_inne_odliczenia has no
        /// text counterpart in this class.
        /// </summary>
        public string Kapitalowe_inne_odliczenia_opis
        {
            get
            {
                return this.kapitaloweInneOdliczeniaOpis;
            }
            set
            {
                this.kapitaloweInneOdliczeniaOpis = value;
            }
        }

        public decimal Kapitalowe_inne_odliczenia
        {
            get
            {
                return this.kapitaloweInneOdliczenia;
            }
            set
            {
                this.kapitaloweInneOdliczenia = value;
            }
        }

        public decimal Pozostale_inne_odliczenia
        {
            get
            {
                return this.pozostaleInneOdliczenia;
            }
            set
            {
                this.pozostaleInneOdliczenia = value;
            }
        }
    }
}
