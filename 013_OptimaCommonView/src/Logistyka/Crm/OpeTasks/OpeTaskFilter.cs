/*
 * Holds the criteria for listing operator tasks: the operator, the month, the base GUID and
 * whether finished tasks are shown.
 */
using Optima.Common.Helpers;
using System;

namespace Optima.Common.View.Logistyka.Crm.OpeTasks {
    public class OpeTaskFilter {
        public int OpeId {
            get;
            set;
        }

        public int Year {
            get;
            set;
        }

        public int Month {
            get;
            set;
        }

        public bool ShowDoneItems {
            get;
            set;
        }

        /// <summary>
        /// Worked out on each read: Month 2 gives the last day of February of Year. Year and Month
        /// must be valid first, because their zero defaults make the DateTime constructor throw.
        /// </summary>
        public DateTime Termin {
            get {
                return new DateTime(Year, Month, 1).EndOfMonth();
            }
        }

        public string BazaGUID {
            get;
            set;
        }

        public OpeTaskFilter() {
        }
    }
}
