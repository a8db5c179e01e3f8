/*
 * Numeric IDs and display names for the SOA service and its jobs. Main services sit on multiples
 * of 1000, and their sub-jobs are numbered upward from that base, so collection is 5000 with jobs
 * 5001 to 5005. The three dictionary properties build a new dictionary on every read: job type to
 * log display name, job type to log ID, and main service ID to display name. Callers each get
 * their own copy, which they can change without affecting others, and every read allocates a new
 * dictionary.
 */
namespace Optima.Common.Logic.ExternalApp
{
    public static class SoaServices
    {
        /// <summary>
        /// Base ID of the automatic operations service itself. The job type None logs under 1001,
        /// one above this base.
        /// </summary>
        public const int SoaId = 1000;
        public const int OptimaDetalId = 2000;
        /// <summary>
        /// Group 3000: the main ID plus two sub-jobs, 3001 for order import and resource export and
        /// 3002 for the offer export.
        /// </summary>
        public const int DalnerixEsklepId = 3000;
        public const int DalnerixEsklep_ImportZasobyId = 3001;
        public const int DalnerixEsklep_SlownikiId = 3002;
        /// <summary>
        /// Group 5000: the main collection ID plus five sub-jobs, from sales block (5001) to SMS
        /// (5005).
        /// </summary>
        public const int WindykacjaId = 5000;
        public const int Windykacja_BlokadaSprzedazyId = 5001;
        public const int Windykacja_CrmId = 5002;
        public const int Windykacja_EmailId = 5003;
        public const int Windykacja_PonaglenieZaplatyId = 5004;
        public const int Windykacja_SmsId = 5005;
        /// <summary>
        /// Groups 6000, 7000 and 9000 have no sub-job constants. LogServiceIds uses the literals
        /// 6001, 7001 and 9001 for them, one above each base.
        /// </summary>
        public const int PrzypomnieniaCrmId = 6000;
        public const int FakturyCykliczneId = 7000;
        /// <summary>
        /// Group 8000: the main ID plus two sub-jobs, 8001 for binary data and 8002 for HR data.
        /// </summary>
        public const int EpracownikId = 8000;
        public const int Epracownik_DaneBinarneId = 8001;
        public const int Epracownik_DaneKadroweId = 8002;
        public const int ZleceniaCykliczneId = 9000;
        /// <summary>
        /// Group 10000: the main ID plus sub-jobs 10001 for sending packages and 10002 for
        /// receiving them. These three names have no Id suffix.
        /// </summary>
        public const int Iwd = 10000;
        public const int IwdEksport = 10001;
        public const int IwdImport = 10002;
        /// <summary>
        /// Group 11000: administrative jobs, with the SOA service control jobs start, account
        /// change, restart and stop numbered 11001 to 11004.
        /// </summary>
        public const int AdminJobsId = 11000;
        public const int SoaStart = 11001;
        public const int SoaChangeAccountCredentials = 11002;
        public const int SoaRestart = 11003;
        public const int SoaStop = 11004;
        /// <summary>
        /// Single-ID groups: 12000, 13000, 14000 and 16000 are used both as main IDs and as log
        /// IDs.
        /// </summary>
        public const int AutomatycznaWysylkaFakturId = 12000;
        public const int Faktura2BazaKlienta = 13000;
        public const int PRJobsId = 14000;
        public const int ServiceStateJobsId = 16000;

        public static System.Collections.Generic.Dictionary<Optima.Common.Enums.OptimaJobType, string> LogServiceNames
        {
            get
            {
                // Shared prefix for the three 3000-group entries; the two sub-jobs append their
                // own suffix to it.
                string str = "Dalnerix e-Sklep/e-Sale";
                // Log display name for each job type. None maps to an empty string, and the
                // collection sub-jobs share a common prefix.
                return new System.Collections.Generic.Dictionary<Optima.Common.Enums.OptimaJobType, string>()
        {
          {
            Optima.Common.Enums.OptimaJobType.None,
            ""
          },
          {
            Optima.Common.Enums.OptimaJobType.Detal,
            "Optima Detal/Mobile Sprzedaż"
          },
          {
            Optima.Common.Enums.OptimaJobType.eSklep,
            str
          },
          {
            Optima.Common.Enums.OptimaJobType.eSklepImportZasoby,
            str + " - import zamówień/eksport zasobów"
          },
          {
            Optima.Common.Enums.OptimaJobType.eSklepSlowniki,
            str + " - eksport oferty"
          },
          {
            Optima.Common.Enums.OptimaJobType.WindykacjaBlokadaSprzedazy,
            "CRM - windykacja - blokada sprzedaży"
          },
          {
            Optima.Common.Enums.OptimaJobType.WindykacjaCrm,
            "CRM - windykacja - zadania CRM"
          },
          {
            Optima.Common.Enums.OptimaJobType.WindykacjaEMail,
            "CRM - windykacja - email"
          },
          {
            Optima.Common.Enums.OptimaJobType.WindykacjaPonaglenieZaplaty,
            "CRM - Windykacja - ponaglenie zapłaty"
          },
          {
            Optima.Common.Enums.OptimaJobType.WindykacjaSms,
            "CRM - windykacja - sms"
          },
          {
            Optima.Common.Enums.OptimaJobType.PrzypomnieniaCrm,
            "CRM - przypomnienia dla klientów i operatorów"
          },
          {
            Optima.Common.Enums.OptimaJobType.FakturyCykliczne,
            "CRM - generowanie faktur cyklicznych"
          },
          {
            Optima.Common.Enums.OptimaJobType.ePracownikDaneBinarne,
            "Dalnerix HRM - dane binarne"
          },
          {
            Optima.Common.Enums.OptimaJobType.ePracownikDaneKadrowe,
            "Dalnerix HRM - dane kadrowe"
          },
          {
            Optima.Common.Enums.OptimaJobType.ZleceniaCykliczne,
            "Serwis - generowanie zleceń cyklicznych"
          },
          {
            Optima.Common.Enums.OptimaJobType.IwdEksport,
            "IWD - automatyczne wysyłanie paczek"
          },
          {
            Optima.Common.Enums.OptimaJobType.IwdImport,
            "IWD - automatyczne odbieranie paczek"
          },
          {
            Optima.Common.Enums.OptimaJobType.AdminJobs,
            "Czynności administracyjne i serwisowe"
          },
          {
            Optima.Common.Enums.OptimaJobType.PRJobs,
            "Czynności serwisowe Pracy Rozproszonej"
          },
          {
            Optima.Common.Enums.OptimaJobType.ServiceStateJobs,
            "Sprawdzanie stanu usługi"
          },
          {
            Optima.Common.Enums.OptimaJobType.SoaStart,
            "Wystartowanie serwisu SOA"
          },
          {
            Optima.Common.Enums.OptimaJobType.SoaChangeAccountCredentials,
            "Zmiana konta dla usługi SOA"
          },
          {
            Optima.Common.Enums.OptimaJobType.SoaRestart,
            "Restart usługi SOA"
          },
          {
            Optima.Common.Enums.OptimaJobType.SoaStop,
            "Zatrzymanie usługi SOA"
          },
          {
            Optima.Common.Enums.OptimaJobType.AutomatycznaWysylkaFaktur,
            "Automatyczna wysyłka faktur"
          },
          {
            Optima.Common.Enums.OptimaJobType.Faktura2BazaKlienta,
            "Przenoszenie faktur do firmy Klienta"
          }
        };
            }
        }

        public static System.Collections.Generic.Dictionary<Optima.Common.Enums.OptimaJobType, int> LogServiceIds
        {
            get
            {
                // Log ID for each job type. Most entries reuse the constants above; None, Detal
                // and the three groups without sub-job constants use literals one above their
                // base, for example Detal maps to 2001.
                return new System.Collections.Generic.Dictionary<Optima.Common.Enums.OptimaJobType, int>()
        {
          {
            Optima.Common.Enums.OptimaJobType.None,
            1001
          },
          {
            Optima.Common.Enums.OptimaJobType.Detal,
            2001
          },
          {
            Optima.Common.Enums.OptimaJobType.eSklep,
            DalnerixEsklepId
          },
          {
            Optima.Common.Enums.OptimaJobType.eSklepImportZasoby,
            DalnerixEsklep_ImportZasobyId
          },
          {
            Optima.Common.Enums.OptimaJobType.eSklepSlowniki,
            DalnerixEsklep_SlownikiId
          },
          {
            Optima.Common.Enums.OptimaJobType.WindykacjaBlokadaSprzedazy,
            Windykacja_BlokadaSprzedazyId
          },
          {
            Optima.Common.Enums.OptimaJobType.WindykacjaCrm,
            Windykacja_CrmId
          },
          {
            Optima.Common.Enums.OptimaJobType.WindykacjaEMail,
            Windykacja_EmailId
          },
          {
            Optima.Common.Enums.OptimaJobType.WindykacjaPonaglenieZaplaty,
            Windykacja_PonaglenieZaplatyId
          },
          {
            Optima.Common.Enums.OptimaJobType.WindykacjaSms,
            Windykacja_SmsId
          },
          {
            Optima.Common.Enums.OptimaJobType.PrzypomnieniaCrm,
            6001
          },
          {
            Optima.Common.Enums.OptimaJobType.FakturyCykliczne,
            7001
          },
          {
            Optima.Common.Enums.OptimaJobType.ePracownikDaneBinarne,
            Epracownik_DaneBinarneId
          },
          {
            Optima.Common.Enums.OptimaJobType.ePracownikDaneKadrowe,
            Epracownik_DaneKadroweId
          },
          {
            Optima.Common.Enums.OptimaJobType.ZleceniaCykliczne,
            9001
          },
          {
            Optima.Common.Enums.OptimaJobType.IwdEksport,
            IwdEksport
          },
          {
            Optima.Common.Enums.OptimaJobType.IwdImport,
            IwdImport
          },
          {
            Optima.Common.Enums.OptimaJobType.AdminJobs,
            AdminJobsId
          },
          {
            Optima.Common.Enums.OptimaJobType.PRJobs,
            PRJobsId
          },
          {
            Optima.Common.Enums.OptimaJobType.ServiceStateJobs,
            ServiceStateJobsId
          },
          {
            Optima.Common.Enums.OptimaJobType.SoaStart,
            SoaStart
          },
          {
            Optima.Common.Enums.OptimaJobType.SoaChangeAccountCredentials,
            SoaChangeAccountCredentials
          },
          {
            Optima.Common.Enums.OptimaJobType.SoaRestart,
            SoaRestart
          },
          {
            Optima.Common.Enums.OptimaJobType.SoaStop,
            SoaStop
          },
          {
            Optima.Common.Enums.OptimaJobType.AutomatycznaWysylkaFaktur,
            AutomatycznaWysylkaFakturId
          },
          {
            Optima.Common.Enums.OptimaJobType.Faktura2BazaKlienta,
            Faktura2BazaKlienta
          }
        };
            }
        }

        public static System.Collections.Generic.Dictionary<int, string> MainServicesNames
        {
            get
            {
                // Only the main service IDs are keys here. A sub-job ID such as 5001 is not
                // present, so reading it with the indexer throws KeyNotFoundException.
                return new System.Collections.Generic.Dictionary<int, string>()
        {
          {
            SoaServices.SoaId,
            "Serwis Operacji Automatycznych"
          },
          {
            SoaServices.OptimaDetalId,
            "Optima Detal/Mobile Sprzedaż"
          },
          {
            SoaServices.DalnerixEsklepId,
            "Dalnerix e-Sklep/e-Sale"
          },
          {
            SoaServices.WindykacjaId,
            "CRM - windykacja"
          },
          {
            SoaServices.PrzypomnieniaCrmId,
            "CRM - przypomnienia dla klientów i operatorów"
          },
          {
            SoaServices.FakturyCykliczneId,
            "CRM - generowanie faktur cyklicznych"
          },
          {
            SoaServices.EpracownikId,
            "Dalnerix HRM"
          },
          {
            SoaServices.ZleceniaCykliczneId,
            "Serwis - generowanie zleceń cyklicznych"
          },
          {
            SoaServices.Iwd,
            "IWD - automatyczne odbieranie i wysyłanie danych"
          },
          {
            SoaServices.AdminJobsId,
            "Czynności administracyjne i serwisowe"
          },
          {
            SoaServices.PRJobsId,
            "Czynności serwisowe Pracy Rozproszonej"
          },
          {
            SoaServices.ServiceStateJobsId,
            "Sprawdzanie stanu usługi"
          },
          {
            SoaServices.AutomatycznaWysylkaFakturId,
            "Automatyczna wysyłka faktur"
          },
          {
            SoaServices.Faktura2BazaKlienta,
            "Przenoszenie faktur do firmy Klienta"
          }
        };
            }
        }
    }
}
