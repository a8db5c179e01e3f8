/*
 * Maps rows of the cdn.OpeListaZadanSzablony task-template table: Query builds the SELECT text,
 * and the two FromDataReader methods turn each reader row into an object. The subtask count column
 * exists only when Query was called with countPodzadania true. Only FromDataReaderWithSubTasks
 * reads that column, so callers must pair the two.
 */
using Optima.Common.DataAccess.Logistyka.Crm.OpeTasks;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.Helpers;
using System;
using System.Data;

namespace Optima.Common.View.Logistyka.Crm.OpeTasks {
    public class OpeTaskTemplate {
        #region Deklaracje zmiennych

        public int Id {
            get;
            set;
        }

        public string Opis {
            get;
            set;
        }

        public int KH {
            get;
            set;
        }

        public int KP {
            get;
            set;
        }

        public int Ryczalt {
            get;
            set;
        }

        public int Podzadania {
            get;
            set;
        }

        #endregion

        public OpeTaskTemplate() {
            this.Id = 0;
            this.Opis = String.Empty;
            this.KH = 0;
            this.KP = 0;
            this.Ryczalt = 0;
            this.Podzadania = 0;
        }

        /// <summary>
        /// The base filter always excludes inactive templates, so WHERE is always appended.
        /// Query("OpZS_Cykl=1", true) yields SELECT ..., (count query) As Podzadania FROM
        /// cdn.OpeListaZadanSzablony WHERE OpZS_Nieaktywny = 0 AND (OpZS_Cykl=1) ORDER BY
        /// OpZS_Opis. addFilter must be an SQL condition; it is wrapped in parentheses so that any
        /// OR stays inside it.
        /// </summary>
        public static String Query(String addFilter = "", Boolean countPodzadania = false) {
            String filter = "OpZS_Nieaktywny = 0";
            String podzadaniaQuery = "";

            if(countPodzadania)
                podzadaniaQuery = ListaZadan_Szablony_Consts.PodzadaniaCountQuery;

            String sql = @"SELECT OpZS_OpZSId, 
                        OpZS_Opis,
                        OpZS_DlaEwid, OpZS_DlaKH, OpZS_DlaKP";

            if(countPodzadania)
                sql += ", (" + podzadaniaQuery + ") As Podzadania";

            sql += " FROM cdn.OpeListaZadanSzablony";

            if(!addFilter.IsNullOrBlank())
                filter += " AND (" + addFilter + ")";

            if(!filter.IsNullOrEmpty())
				sql += " WHERE " + filter;

            sql += " ORDER BY OpZS_Opis";

            return sql;
        }

        /// <summary>
        /// Returns null for a null reader. The OpZS_DlaEwid flag goes into Ryczalt, and Podzadania
        /// keeps its default of 0.
        /// </summary>
        public static OpeTaskTemplate FromDataReader(IDataReader reader) {
            if(reader == null) return null;

            return new OpeTaskTemplate() {
                Id = reader.GetSafeInt32("OpZS_OpZSId"),
                Ryczalt = reader.GetSafeInt32("OpZS_DlaEwid"),
                KH = reader.GetSafeInt32("OpZS_DlaKH"),
                KP = reader.GetSafeInt32("OpZS_DlaKP"),
                Opis = reader.GetSafeString("OpZS_Opis")
            };
        }

        /// <summary>
        /// Same mapping, plus the Podzadania column that Query adds only when countPodzadania is
        /// true.
        /// </summary>
        public static OpeTaskTemplate FromDataReaderWithSubTasks(IDataReader reader) {
            if(reader == null) return null;

            return new OpeTaskTemplate() {
                Id = reader.GetSafeInt32("OpZS_OpZSId"),
                Ryczalt = reader.GetSafeInt32("OpZS_DlaEwid"),
                KH = reader.GetSafeInt32("OpZS_DlaKH"),
                KP = reader.GetSafeInt32("OpZS_DlaKP"),
                Opis = reader.GetSafeString("OpZS_Opis"),
				Podzadania = reader.GetSafeInt32("Podzadania")
            };
        }
    }
}
