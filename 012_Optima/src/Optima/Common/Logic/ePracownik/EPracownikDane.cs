/*
 * Holds the settings and state of the ePracownik service as one mutable object. The constructor
 * fills every property through Init, and callers then overwrite what they need; an object
 * initializer also runs after Init. Time-of-day values are stored as DateTime on one fixed base
 * day, and only their hour and minute carry meaning. Domena, MozeZamawiac, MozeKupowac and
 * ZablokujPrzycisk are read-only and are computed on each read from DomenaTyp and StanOkresPlatny.
 * UmowaPowierzeniaPrompt falls back to a resource text whenever it is empty.
 */
using System;
using System.Collections.Generic;

using Optima.Common.Enums;
using Optima.Common.Helpers;
using Optima.Common.Logic.Properties;

namespace Optima.Common.Logic.ePracownik
{
    using Resources = Optima.Common.Logic.Properties.Resources;
    public class EPracownikDane
    {
        /// <summary>
        /// Backing field for UmowaPowierzeniaPrompt. A null or empty value here makes the getter
        /// replace it with the resource text.
        /// </summary>
        private string umowaPowierzeniaPrompt;

        public EPracownikDane()
        {
            // Init runs before any object initializer, so values set by a caller in braces
            // override these defaults.
            Init();
        }

        /// <summary>
        /// Ustawianie wartosci domyslnych
        /// </summary>    
        private void Init()
        {
            KlientId = string.Empty;
            ModelUslugowy = false;
            StanOkresPlatny = 0;
            DomenaTyp = 0;
            DomenaDalnerix = "";
            DomenaWlasna = string.Empty;
            AdresEMail = string.Empty;            
            AkceptacjaRegulaminow = false;            
            AkceptacjaRegulaminowTresc = string.Empty;
            // Assigning empty here still makes the first read return the resource text, because
            // the getter substitutes it.
            UmowaPowierzeniaPrompt = string.Empty;
            StatusUslugi = 0;
            StatusUslugiOpis = string.Empty;
            NumerKluczaWirtualnego = string.Empty;
            DaneKadrowoPlacoweSync = false;
            // Staff and payroll data defaults to an interval value of 15 with a window from 00:00
            // to 23:45 on the base day.
            DaneKadrowoPlacoweCo = 15;
            DaneKadrowoPlacoweOd = ConvertTo00Date(0, 0);
            DaneKadrowoPlacoweDo = ConvertTo00Date(23, 45);
            DaneBinarneSync = false;
            // Binary data defaults to an interval value of 240 with a narrower window, 06:00 to
            // 22:00.
            DaneBinarneCo = 240;
            DaneBinarneOd = ConvertTo00Date(6, 0);
            DaneBinarneDo = ConvertTo00Date(22, 0);

            // Starts as an empty list rather than null, so callers can add keys without a null
            // check.
            KluczeWirtualne = new List<string>();
            ErrorMessage = string.Empty;

            RegulaminId = string.Empty;
            Regulamin = string.Empty;
            BazId = 0;
            Moduly = string.Empty;
        }

        /// <summary>
        /// Sprowadzanie daty do godziny i minuty dnia 1900-01-01
        /// </summary>    
        private DateTime GetCloseTime(DateTime a, bool b)
        {
            bool result = b;
            return result ? new DateTime(1900, 1, 1, a.Hour, a.Minute, 0) : a;
        }

        /// <summary>
        /// Formatowanie daty, to godziny i minuty
        /// </summary>    
        private DateTime ConvertTo00Date(int a, int b)
        {
            // a must be 0–23 and b must be 0–59, or the DateTime constructor throws
            // ArgumentOutOfRangeException. For example, (23, 45) gives 23:45:00 on the base day.
            return new DateTime(1900, 1, 1, a, b, 0);
        }

        public List<string> KluczeWirtualne
        {
            get;
            set;
        }

        public bool ModelUslugowy
        {
            get;
            set;
        }

        public string KlientId
        {
            get;
            set;
        }

        public int DomenaTyp
        {
            get;
            set;
        }
        
        public string DomenaDalnerix
        {
            get;
            set;
        }
        
        public string DomenaWlasna
        {
            get;
            set;
        }

        public string AdresEMail
        {
            get;
            set;
        }
        
        public bool AkceptacjaRegulaminow
        {
            get;
            set;
        }
        
        public string NumerKluczaWirtualnego
        {
            get;
            set;
        }

        public int StatusUslugi
        {
            get;
            set;
        }

        public string StatusUslugiOpis
        {
            get;
            set;
        }

        public bool DaneKadrowoPlacoweSync
        {
            get;
            set;
        }

        public DateTime DaneKadrowoPlacoweOd
        {
            get;
            set;
        }

        public DateTime DaneKadrowoPlacoweDo
        {
            get;
            set;
        }

        public int DaneKadrowoPlacoweCo
        {
            get;
            set;
        }

        public bool DaneBinarneSync
        {
            get;
            set;
        }

        public DateTime DaneBinarneOd
        {
            get;
            set;
        }

        public DateTime DaneBinarneDo
        {
            get;
            set;
        }

        public int DaneBinarneCo
        {
            get;
            set;
        }

        public string ErrorMessage
        {
            get;
            set;
        }

        public string RegulaminId
        {
            get;
            set;
        }

        public string Regulamin
        {
            get;
            set;
        }
        
        public string AkceptacjaRegulaminowTresc
        {
            get;
            set;
        }

        public string UmowaPowierzeniaId
        {
            get;
            set;
        }

        public string UmowaPowierzeniaPrompt
        {
            get
            {
                // The resource text is stored in the field the first time it is used, so later
                // reads skip the check until a caller assigns null or empty again.
                if (StringExtensions.IsNullOrEmpty(umowaPowierzeniaPrompt))
                {
                    umowaPowierzeniaPrompt = Resources.EPracownik_umowa_powierzania;
                }
                return umowaPowierzeniaPrompt;
            }
            set
            {
                umowaPowierzeniaPrompt = value;
            }
        }

        public int BazId
        {
            get;
            set;
        }

        /// <summary>
        /// DomenaTyp 0 selects DomenaDalnerix; any other value selects DomenaWlasna.
        /// </summary>
        public string Domena
        {
            get
            {
                return DomenaTyp == 0 ? DomenaDalnerix : DomenaWlasna;
            }
        }

        public int StanOkresPlatny
        {
            get;
            set;
        }

        /// <summary>
        /// Mozliwosc zamawiania uslugi
        /// </summary>  
        public bool MozeZamawiac
        {
            get
            {
                // True only when StanOkresPlatny equals the None member cast to int. It is
                // recomputed on every read, so changing StanOkresPlatny changes the result at
                // once.
                return StanOkresPlatny == (int)EStanOkresPlatnyType.None;
            }
        }

        /// <summary>
        /// Mozliwosc kupowania uslugi (dla wygaslego 30 dniowego okresu darmowego)
        /// </summary>  
        public bool MozeKupowac
        {
            get
            {
                // Uses the same comparison as MozeZamawiac, but against the _30DniPlatny member.
                return StanOkresPlatny == (int)EStanOkresPlatnyType._30DniPlatny;
            }
        }

        /// <summary>
        /// Blokowanie przycisku
        /// </summary>  
        public bool ZablokujPrzycisk
        {
            get
            {
                // Uses the same comparison again, this time against _30DniDemoWykorzystany.
                return StanOkresPlatny == (int)EStanOkresPlatnyType._30DniDemoWykorzystany;
            }
        }

        public string Moduly
        {
            get;
            set;
        }
    }
}
