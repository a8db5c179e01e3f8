/*
 * Supplies lookup data for CRM screens. It offers a fixed map for the buffer-or-permanent choice,
 * the full number of a contact record by id, mail and SMS templates filtered by type and optional
 * procedure, and print definitions attached to a procedure. Queries are built by concatenating
 * integers or pre-filtered id lists into SQL text. Print lookups read rows directly through a
 * config connection into dictionaries keyed by TypAndId, which pairs the standard flag with the
 * print id.
 */
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Logistyka.Resources;
using Optima.Common.DataAccess.Slowniki;
using Optima.Common.Helpers;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Optima.Common.Logic.Logistyka
{
    public class SlownikiCrm
    {
        /// <summary>
        /// A new dictionary is built on every access, so a caller that changes it does not affect
        /// other callers.
        /// </summary>
        public static IDictionary<int, string> DoBuforaCzyNaStale => new Dictionary<int, string>
        {
            {
                0,
                CrmResources.NaStale
            },
            {
                1,
                CrmResources.DoBufora
            }
        };

        public static string NumerZadaniaGlownego(IDataContext dataContext, int id)
        {
            // Reads the full number of the contact whose id matches, and returns it as text
            // through ToString on the scalar result.
            string sql = "select TOP 1 crk_NumerPelny from cdn.CrmKontakty where crk_crkid=" + id;
            return dataContext.SqlUtils.GetSqlScalar(sql, false).ToString();
        }

        public static IDictionary<int, string> SzablonyZdarzeniaPreliminarzaPlatnosci(IDataContext dataContext, int typ)
        {
            // The procedure is fixed, and typ comes from the caller.
            return LoadSzablony(dataContext, ProcedureId.CrmZadanieCrmWKwocie, typ);
        }

        public static IDictionary<int, string> SzablonySms(IDataContext dataContext, ProcedureId procedureId = ProcedureId.Nieznane, bool addEmptyItem = true)
        {
            // Type 1 is used for SMS templates; SzablonyEmail passes 0.
            return LoadSzablony(dataContext, procedureId, 1, addEmptyItem);
        }

        public static IDictionary<int, string> SzablonyEmail(IDataContext dataContext, ProcedureId procedureId = ProcedureId.Nieznane, bool addEmptyItem = true)
        {
            return LoadSzablony(dataContext, procedureId, 0, addEmptyItem);
        }

        public static IDictionary<int, string> LoadSzablony(IDataContext dataContext, ProcedureId procedureId, int typ, bool addEmptyItem = true)
        {
            // DISTINCT is needed because one template can be attached through several rows in
            // MailSzablonyPodlaczenia. With an inner join, placing the type test in the ON clause
            // filters the same way as WHERE.
            string text = "SELECT DISTINCT MSz_MSzID, MSz_Nazwa FROM cdn.MailSzablony JOIN cdn.MailSzablonyPodlaczenia ON MSz_MSzID=MSzP_MSzID AND Msz_Typ=" + typ;
            // Nieznane means no procedure filter, so templates of the given type attached to any
            // procedure are returned.
            if (procedureId != ProcedureId.Nieznane)
            {
                text += $" AND MSzP_ProcID = {(int)procedureId}";
            }
            // When addEmptyItem is true the lookup type is Empty, otherwise Custom.
            return new SlownikiDataAccess(dataContext).LoadDictionaryFromQuery(text, (!addEmptyItem) ? LookupItemType.Custom : LookupItemType.Empty, true);
        }

        public static IDictionary<TypAndId, string> WydrukiDoPonagleniaZaplaty(IDataContext dataContext)
        {
            return WydrukiDo(dataContext, ProcedureId.CrmPonagleniePonaglenia);
        }

        public static IDictionary<TypAndId, string> WydrukiDo(IDataContext dataContext, ProcedureId procedureId, string wydrukiId = "")
        {
            string text = string.Empty;
            if (!wydrukiId.IsNullOrEmpty())
            {
                // Entries that are not integers are dropped, so "12, x, 7" becomes "12, 7" and
                // only integers reach the SQL text. If nothing parses, no filter is added.
                string ids = string.Join(", ", wydrukiId.Split(',').Select(item => item.Trim()).Where(item => int.TryParse(item, out _)));
                if (!ids.IsNullOrEmpty())
                {
                    // User prints (Wdr_Standardowy=0) are always kept, while standard prints are
                    // limited to the listed ids.
                    text = " AND (Wdr_Standardowy=0 OR (Wdr_Standardowy=1 AND WdR_ID IN (" + ids + ") ))";
                }
            }
            IDictionary<TypAndId, string> dictionary = new Dictionary<TypAndId, string>();
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("SELECT DISTINCT WdR_ID, Wdr_Standardowy, WdZ_Nazwa + ' - ' + Wdr_Nazwa  As Nazwa FROM cdn.Wydruki ");
            stringBuilder.AppendLine(" JOIN cdn.WdrPodlaczeniaWydrukow ON WdR_ID = WdPW_WdrID AND Wdr_Standardowy = WdPW_Standardowy ");
            stringBuilder.AppendLine(" JOIN cdn.WdrPodlaczeniaZestawow ON WDPZ_WDZID= WdPW_WdZID AND WdPZ_Standardowy = WdPW_Standardowy ");
            stringBuilder.AppendLine(" JOIN cdn.WdrZestawy ON  WDZ_ID = WDPZ_WDZID AND WdZ_Standardowy = WdPZ_Standardowy ");
            stringBuilder.AppendFormat(" WHERE  Wdr_Typ IN (1, 2, 3, 4, 7) AND (Wdr_PodTyp = 0 OR Wdr_PodTyp = 2) AND WdPZ_ProcID = {0}{1}  ORDER BY Nazwa", (int)procedureId, text);
            using (IDbConnection dbConnection = dataContext.CreateConfigConnection())
            {
                IDbCommand obj = dbConnection.CreateCommand();
                obj.CommandText = stringBuilder.ToString();
                // CloseConnection closes the connection when the reader closes, and the using
                // block disposes it as well.
                IDataReader dataReader = obj.ExecuteReader(CommandBehavior.CloseConnection);
                while (dataReader.Read())
                {
                    // A repeated TypAndId key overwrites the earlier entry, so the last row read
                    // wins.
                    dictionary[new TypAndId(dataReader.GetByte(1), dataReader.GetInt32(0))] = dataReader.GetString(2);
                }
                dataReader.Close();
            }
            return dictionary;
        }

        /// <summary>
        /// Follows the same query as WydrukiDo, but with a fixed procedure id and a fixed list of
        /// standard print ids. Its type filter keeps types 1, 3, 4 and 7 with any subtype, and type
        /// 2 only with subtype 1.
        /// </summary>
        public static IDictionary<TypAndId, string> WydrukiEsklep(IDataContext dataContext)
        {
            string wydrukiId = "372, 373, 1250, 1251, 1252, 1253, 1254, 1257, 1346, 1382, 1661, 1726, 1732, 1743, 1744, 1834, 1930, 2528, 2545, 2547, 3740, 3059, 4106";
            string text = " AND (Wdr_Standardowy=0 OR (Wdr_Standardowy=1 AND WdR_ID IN (" + wydrukiId + ") ))";
            IDictionary<TypAndId, string> dictionary = new Dictionary<TypAndId, string>();
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("SELECT DISTINCT WdR_ID, Wdr_Standardowy, WdZ_Nazwa + ' - ' + Wdr_Nazwa  As Nazwa FROM cdn.Wydruki ");
            stringBuilder.AppendLine(" JOIN cdn.WdrPodlaczeniaWydrukow ON WdR_ID = WdPW_WdrID AND Wdr_Standardowy = WdPW_Standardowy ");
            stringBuilder.AppendLine(" JOIN cdn.WdrPodlaczeniaZestawow ON WDPZ_WDZID= WdPW_WdZID AND WdPZ_Standardowy = WdPW_Standardowy ");
            stringBuilder.AppendLine(" JOIN cdn.WdrZestawy ON  WDZ_ID = WDPZ_WDZID AND WdZ_Standardowy = WdPZ_Standardowy ");
            stringBuilder.AppendFormat(" where WdPZ_ProcID = 25004 AND (Wdr_Typ IN (1,3,4,7) OR (Wdr_Typ=2 AND WDR_PodTyp=1)) {0}  ORDER BY Nazwa", text);
            using (IDbConnection dbConnection = dataContext.CreateConfigConnection())
            {
                IDbCommand obj = dbConnection.CreateCommand();
                obj.CommandText = stringBuilder.ToString();
                IDataReader dataReader = obj.ExecuteReader(CommandBehavior.CloseConnection);
                while (dataReader.Read())
                {
                    dictionary[new TypAndId(dataReader.GetByte(1), dataReader.GetInt32(0))] = dataReader.GetString(2);
                }
                dataReader.Close();
            }
            return dictionary;
        }
    }
}
