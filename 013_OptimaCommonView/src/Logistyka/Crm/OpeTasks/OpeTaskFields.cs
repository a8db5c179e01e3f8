/*
 * Carries the fields of one operator task record, and the constructor sets its defaults. A new
 * task starts with zero ids, is not done, and is due at the end of the current month.
 */
using Optima.Common.Helpers;
using System;
using System.Data.SqlClient;

namespace Optima.Common.View.Logistyka.Crm.OpeTasks {
    public class OpeTaskFields {
        public int Id {
            get;
            set;
        }

		public int Lp {
			get;
			set;
		}

        public int ParentId {
            get;
            set;
        }

        public int Podzadanie {
            get;
            set;
        }

        public int Grupowanie {
            get;
            set;
        }

        public int BazId {
            get;
            set;
        }

        public int OpeId {
            get;
            set;
        }

        public DateTime Termin {
            get;
            set;
        }

        public bool Wykonane {
            get;
            set;
        }

		public bool PokazTermin {
			get;
			set;
		}

        public string Opis {
            get;
            set;
        }

        public string OpeKod {
            get;
            set;
        }

        public int ZlecajcyId {
            get;
            set;
        }

        public bool PanelInfo {
            get;
            set;
        }

        /// <summary>
        /// Chains to the opeId overload with 0, so it gives the same defaults with no operator set.
        /// </summary>
        public OpeTaskFields()
            : this(0) {
        }

        public OpeTaskFields(int opeId) {
			Id = 0;
			Lp = 0;
			ParentId = 0;
			Podzadanie = 0;
			Grupowanie = 0;
			OpeId = opeId;
			ZlecajcyId = 0;
			BazId = 0;
			// The default due date is the last day of the month that contains today, taken from
			// the EndOfMonth helper.
			Termin = DateTimeExtensions.EndOfMonth(DateTime.Today);
			Wykonane = false;
			// This is the only flag that defaults to true; Wykonane and PanelInfo start false.
			PokazTermin = true;
			Opis = String.Empty;
			OpeKod = String.Empty;
			PanelInfo = false;
		}
    }
}
