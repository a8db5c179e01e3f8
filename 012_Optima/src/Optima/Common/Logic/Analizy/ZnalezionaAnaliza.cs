/*
 * Holds one found analysis as a read-only set of values: procedure, context, ordinal, standard
 * flag, id and name. The procedure and context names are looked up once, in the constructor,
 * through AnalizyWydrukiService. After that, every property just returns the stored field.
 */
using Optima.Common.Logic.Services;

namespace Optima.Common.Logic.Analizy
{
    public class ZnalezionaAnaliza
    {
        private int _procID;
        private string _procNazwa = string.Empty;
        private int _kontID;
        private string _kontNazwa = string.Empty;
        private int _lp;
        private bool _standardowa;
        private int _id;
        private string _nazwa = string.Empty;

        /// <summary>
        /// Builds the service on the shared OptimaContext.Instance, so that context must be ready
        /// before any instance is created. Each new object makes two name lookups. The context name
        /// is looked up by the procID and kontID pair, not by kontID alone. The names are a
        /// snapshot and do not follow later changes.
        /// </summary>
        public ZnalezionaAnaliza(int procID, int kontID, int lp, bool standardowa, int id, string nazwa)
        {
            AnalizyWydrukiService usluga = new AnalizyWydrukiService(OptimaContext.Instance);

            _procID = procID;
            _procNazwa = usluga.PobierzNazweProcedury(procID);
            _kontID = kontID;
            _kontNazwa = usluga.PobierzNazweKontekstu(procID, kontID);
            _lp = lp;
            _standardowa = standardowa;
            _id = id;
            _nazwa = nazwa;
        }

        public int ProcID
        {
            get
            {
                return _procID;
            }
        }

        public string ProcNazwa
        {
            get
            {
                return _procNazwa;
            }
        }

        public int KontID
        {
            get
            {
                return _kontID;
            }
        }

        public string KontNazwa
        {
            get
            {
                return _kontNazwa;
            }
        }

        public int Lp
        {
            get
            {
                return _lp;
            }
        }

        public bool Standardowa
        {
            get
            {
                return _standardowa;
            }
        }

        public int ID
        {
            get
            {
                return _id;
            }
        }

        public string Nazwa
        {
            get
            {
                return _nazwa;
            }
        }
    }
}
