/*
 * Looks up and resolves contractors and other subjects in the company database. Most of it runs
 * single-value SQL queries through a lazily resolved data context; it also creates COM objects
 * through an ISession and runs one ADO recordset query. Duplicate contractors are redirected to
 * their main record: GetPodmiotTypAndId calls GetCurrentCustomerId, which calls
 * GetMainKntIdIfDuplikat for the contractor type. Representatives are mapped to their parent
 * contractor, and buyer/recipient links are followed in both directions. Most lookups take a
 * TypAndId and use its SQL filter properties as the WHERE clause, so that text decides which rows
 * match.
 */
using System.Text;
using CDNBase;
using CDNPrac;
using Optima.Common.DataAccess;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Optima.Common.Logic.Services
{
    public class KontrahentHelper
    {
        private IDataContext _dataContext;

        /// <summary>
        /// Resolved on first use, so an instance built with a null context falls back to the shared
        /// instance's context and then keeps it for later calls.
        /// </summary>
        private IDataContext Data { get { return _dataContext ?? (_dataContext = OptimaContext.Instance.Data); } }

        /// <summary>
        /// Chains with null, which defers the context choice to the Data property.
        /// </summary>
        public KontrahentHelper() : this(null)
        {
        }

        public KontrahentHelper(IDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        public bool Nieokreslony(int podmiotTyp, int podmiotId)
        {
            return podmiotTyp == 1 && podmiotId == 1;
        }

        /// <summary>
        /// DateTime.Now only affects worker subjects, where it selects the history entry; for a
        /// contractor it is passed through unused.
        /// </summary>
        public object CreateKontrahent(ISession session, int id)
        {
            return CreatePodmiot(session, PodmiotType.Kontrahent, id, DateTime.Now);
        }

        public object CreatePodmiot(ISession session, PodmiotType typ, int id, DateTime dateTime)
        {
            return CreatePodmiot(session, typ, id, dateTime, false);
        }

        /// <summary>
        /// Returns null without touching the session for an Unknown type or id 0, and also when the
        /// COM call throws a COMException. For worker types it can return either the worker object
        /// or its current history entry for dateTime. The selector has the form "{column}={id}",
        /// with the column taken from ClassId.PodmiotSelector, so id 42 gives "&lt;column&gt;=42".
        /// </summary>
        public object CreatePodmiot(ISession session, PodmiotType typ, int id, DateTime dateTime, bool returnIHistoria)
        {
            if (typ == PodmiotType.Unknown || id == 0)
            {
                return null;
            }

            object result = null;

            try
            {
                var className = ClassId.Podmiot[typ];
                var selector = string.Format("{0}={1}", ClassId.PodmiotSelector[typ], id);
                if (typ == PodmiotType.Pracownik || typ == PodmiotType.PracownikZLiniiUmow)
                {
                    IPracownik pracownik = (IPracownik)session.CreateObject(className, selector);
                    if (returnIHistoria)
                    {
                        result = pracownik.GetHistoriaAktualna(dateTime);
                    }
                    else
                    {
                        result = pracownik;
                    }
                }
                else
                {
                    result = session.CreateObject(className, selector);
                }
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                result = null;
            }

            return result;
        }

        /// <summary>
        /// The WHERE clause is the subject's own filter text, so its result depends entirely on
        /// PodmiotySqlFilter; the code and the first name part are joined with three spaces.
        /// </summary>
        public string PodmiotDescription(TypAndId podmiot)
        {
            var sql = "SELECT TOP 1 Pod_Kod + SPACE(3) + Pod_Nazwa1 FROM cdn.PodmiotyView WHERE " + podmiot.PodmiotySqlFilter;
            return Data.SqlUtils.GetSqlString(sql, false);
        }

        /// <summary>
        /// Treats the id as a contractor's, wrapping it in a TypAndId of the Kontrahent type.
        /// </summary>
        public string PodmiotKod(int kntId)
        {
            return PodmiotKod(new TypAndId((int)PodmiotType.Kontrahent, kntId));
        }

        public string PodmiotKod(TypAndId podmiot)
        {
            var sql = "SELECT cdn.PodmiotKod(@podmiotTyp, @podmiotId)";
            return Data.SqlUtils.GetSqlString(sql,
                new SqlParameter("@podmiotTyp", SqlDbType.Int) { Value = podmiot.Typ },
                new SqlParameter("@podmiotId", SqlDbType.Int) { Value = podmiot.Id }
                );
        }

        public string PodmiotNazwa(TypAndId podmiot)
        {
            // The first two name parts are right-trimmed so exactly three spaces separate them,
            // while the third is appended as stored. Under SQL Server's default concatenation
            // setting, a NULL part makes the whole result NULL.
            var sql = "SELECT TOP 1 RTRIM(Pod_Nazwa1) + SPACE(3) + RTRIM(Pod_Nazwa2) + SPACE(3) + Pod_Nazwa3  FROM cdn.PodmiotyView WHERE " + podmiot.PodmiotySqlFilter;
            return Data.SqlUtils.GetSqlString(sql,
                new SqlParameter("@podmiotTyp", SqlDbType.Int) { Value = podmiot.Typ },
                new SqlParameter("@podmiotId", SqlDbType.Int) { Value = podmiot.Id }
                );
        }

        /// <summary>
        /// An empty or null code returns an empty TypAndId without a query. A match is passed
        /// through GetCurrentCustomerId, so a duplicate contractor's code yields its main
        /// contractor's id.
        /// </summary>
        public TypAndId GetPodmiotTypAndId(string kod)
        {
            if (kod.IsNullOrEmpty())
            {
                return new TypAndId();
            }

            var sql = "SELECT TOP 1 Pod_PodmiotTyp As Typ, Pod_PodId As Id FROM cdn.PodmiotyView WHERE Pod_Kod=@kod";

            var result = Data.SqlUtils.GetItem(TypAndId.FromDataReader, sql, new SqlParameter("@kod", SqlDbType.VarChar) { Value = kod });

            if (result != null)
            {
                return GetCurrentCustomerId(result);
            }

            return new TypAndId();
        }

        public bool Anonim(int kntId)
        {
            // A row is returned only for an anonymised contractor, so a result above zero is taken
            // as true.
            var sql = "SELECT TOP 1 Knt_KntId FROM cdn.Kontrahenci WHERE Knt_LpAnonimizacji > 0 AND Knt_KntId = @id";
            var result = Data.SqlUtils.GetSqlInt(sql, false, new SqlParameter("@id", SqlDbType.Int) { Value = kntId });

            return result > 0;

        }

        public string AdresatDlaWindykacji(TypAndId podmiot)
        {
            // The dedicated collection e-mail wins unless it is an empty string. A NULL there does
            // not equal '' and so falls to the ELSE branch, returning NULL rather than the general
            // e-mail.
            var sql = "SELECT TOP 1 " +
                       " CASE WHEN Knt_WindykacjaEMail = '' THEN Knt_Email ELSE Knt_WindykacjaEMail END AS email" +
                       " FROM cdn.Kontrahenci WHERE " + podmiot.KntSqlFilter;

            return Data.SqlUtils.GetSqlString(sql, false);
        }

        /// <summary>
        /// Same fallback rule as AdresatDlaWindykacji, applied to the SMS number columns.
        /// </summary>
        public string NumerSmsDlaWindykacji(TypAndId podmiot)
        {
            var sql = "SELECT TOP 1" +
                      " CASE WHEN Knt_WindykacjaTelefonSms = '' THEN Knt_TelefonSms ELSE Knt_WindykacjaTelefonSms END AS NumerDlaSms" +
                      " FROM cdn.Kontrahenci WHERE " + podmiot.KntSqlFilter;
            return Data.SqlUtils.GetSqlString(sql, false);
        }

        public decimal ZaleglosciPoTerminie(TypAndId podmiot, System.DateTime today)
        {
            return ZaleglosciPoTerminie(podmiot, "BzD_DataReal", today);
        }

        /// <summary>
        /// An empty subject returns 0 without querying. Each matching event contributes its
        /// remaining amount, so an event of 100 with 30 settled adds 70. terminColumnName is placed
        /// into the SQL verbatim, so it must be a column of cdn.BnkZdarzenia. The subject filter
        /// spans both the type and id columns via PodSqlFilterAll.
        /// </summary>
        public decimal ZaleglosciPoTerminie(TypAndId podmiot, string terminColumnName, System.DateTime terminValue)
        {
            if (podmiot.IsEmpty)
            {
                return 0;
            }

            StringBuilder sb = new StringBuilder("SELECT Sum(Bzd_KwotaSys-Bzd_KwotaRozSys) FROM cdn.BnkZdarzenia WHERE BzD_Kierunek=1 AND Bzd_Rozliczono=1 ");
            sb.AppendFormat(" AND {0} < {1} ", terminColumnName, terminValue.ToSql(Data.ServerType));
            sb.AppendFormat(" AND {0} ", podmiot.PodSqlFilterAll("BzD_PodmiotTyp", "BzD_PodmiotId"));

            return Data.SqlUtils.GetSqlDecimal(sb.ToString(), false);
        }

        public int ParentIdForKntOsoby(int id)
        {
            var sql = "SELECT TOP 1 KnO_KntId FROM cdn.KntOsoby WHERE KnO_KnOId = @id";

            System.Data.SqlClient.SqlParameter[] parameters = { new System.Data.SqlClient.SqlParameter("@id", System.Data.SqlDbType.Int) { Value = id } };

            return Data.SqlUtils.GetSqlInt(sql, false, parameters);
        }

        /// <summary>
        /// Reads through the session's own ADO connection rather than the data context, so it runs
        /// within that session. No row (EOF), DBNull, or a value TryParse rejects all leave the
        /// result at 0.
        /// </summary>
        public int ParentIdForKntOsoby(IAdoSession session, int id)
        {
            int result = 0;
            var sql = "SELECT TOP 1 KnO_KntId FROM cdn.KntOsoby WHERE KnO_KnOId = " + id.ToString() ;

            object recordsAffected;

            var rs1 = (ADODB._Recordset)session.Connection.Execute(sql, out recordsAffected, (int)ADODB.CommandTypeEnum.adCmdText);

            object val = rs1.EOF ? null : rs1.Fields["KnO_KntId"].Value;

            if (val != null && val != System.DBNull.Value)
            {
                Int32.TryParse(val.ToString(), out result);
            }

            return result;
        }

        /// <summary>
        /// Only a representative (KntOsoba) is converted, into the Kontrahent type with its parent
        /// contractor's id. Any other TypAndId is returned as the same instance.
        /// </summary>
        public TypAndId ConvertPrzedstawicielToKontrahent(TypAndId dokument, IAdoSession session)
        {
            if (dokument.Typ == (int)Optima.Common.Enums.OptimaType.KntOsoba)
            {
                return new TypAndId(Optima.Common.Enums.OptimaType.Kontrahent, ParentIdForKntOsoby(session, dokument.Id));
            }
            return dokument;
        }

        /// <summary>
        /// An empty code returns 0 without querying; otherwise the id comes from the cdn.GetKntId
        /// database function applied to the code literal.
        /// </summary>
        public int UstalKntId(string kod)
        {
            if (kod.IsNullOrEmpty())
            {
                return 0;
            }

            var sql = @"SELECT cdn.GetKntId(" + kod.ToSql() + ")";

            return Data.SqlUtils.GetSqlInt(sql, false);
        }

        /// <summary>
        /// Returns a SQL fragment, not a result. The parentheses keep the OR from binding with the
        /// appended AND, so passing true gives "(Knt_NadID IS NULL OR Knt_NadID=0) AND
        /// Knt_Nieaktywny=0".
        /// </summary>
        public static string KntBezDuplikatowFilter(bool wykluczNieaktywne = false)
        {
            string result = "(Knt_NadID IS NULL OR Knt_NadID=0)";
            if (wykluczNieaktywne)
            {
                result += " AND Knt_Nieaktywny=0";
            }
            return result;
        }

        /// <summary>
        /// A contractor whose Knt_NadID is NULL or 0 maps to itself; otherwise it maps to
        /// Knt_NadID. For example, contractor 15 with Knt_NadID 7 yields 7, and with Knt_NadID 0
        /// yields 15.
        /// </summary>
        public int GetMainKntIdIfDuplikat(int id)
        {
            var sql = string.Format("SELECT CASE WHEN Knt_NadID IS NULL OR Knt_NadID=0 THEN Knt_KntId ELSE Knt_NadID END FROM CDN.Kontrahenci WHERE Knt_KntId={0}", id);
            return Data.SqlUtils.GetSqlInt(sql, false);
        }

        /// <summary>
        /// Only the contractor type is redirected to the main record; every other type keeps its id
        /// unchanged.
        /// </summary>
        public TypAndId GetCurrentCustomerId(int podmiotTyp, int podID)
        {
            int currentKntId = podmiotTyp == (int)PodmiotType.Kontrahent
                ? GetMainKntIdIfDuplikat(podID)
                : podID;

            return new TypAndId(podmiotTyp, currentKntId);
        }

        public TypAndId GetCurrentCustomerId(TypAndId podmiot)
        {
            if (podmiot != null)
            {
                return GetCurrentCustomerId(podmiot.Typ, podmiot.Id);
            }
            else
            {
                return new TypAndId();
            }
        }

        public string KntOsobaNazwisko(int osobaId)
        {
            var sql = "SELECT TOP 1 KnO_Nazwisko FROM cdn.KntOsoby WHERE KnO_KnOId = @id";

            System.Data.SqlClient.SqlParameter[] parameters = { new System.Data.SqlClient.SqlParameter("@id", System.Data.SqlDbType.Int) { Value = osobaId } };

            return Data.SqlUtils.GetSqlString(sql, false, parameters);
        }

        public string PracownikNazwisko(int osobaId)
        {
            // Joins first name and surname with one space, taking only the employment row whose
            // end date equals the literal in the query and whose worker id matches.
            var sql = "SELECT PRE_Imie1 + SPACE(1) +  PrE_Nazwisko AS Nazwisko FROM CDN.PracKod JOIN CDN.PracEtaty ON Pra_PraID=PrE_PraID WHERE PRE_DataDo =  CONVERT(DATETIME, '2999-12-31', 120) AND PrE_PraID = @id";

            System.Data.SqlClient.SqlParameter[] parameters = { new System.Data.SqlClient.SqlParameter("@id", System.Data.SqlDbType.Int) { Value = osobaId } };

            return Data.SqlUtils.GetSqlString(sql, false, parameters);
        }

        public TypAndId OpiekunKontrahenta(int kntId)
        {
            var sql = "SELECT TOP 1 Knt_OpiekunTyp As Typ, Knt_OpiekunId As Id FROM cdn.Kontrahenci WHERE Knt_KntId=@id";

            return Data.SqlUtils.GetItem(TypAndId.FromDataReader, sql, new SqlParameter("@id", SqlDbType.Int) { Value = kntId });
        }

        /// <summary>
        /// Both outputs are set to empty first, so they are non-null even when the method returns
        /// false. The values read are at indexes 1 and 2 of the procedure's result, with index 0
        /// not used. The result is true if either value is non-empty.
        /// </summary>
        public bool DaneOpiekuna(TypAndId opiekun, out string akronim, out string nazwa)
        {
            akronim = String.Empty;
            nazwa = String.Empty;
            var sql = $"exec cdn.GetDaneOpiekuna {opiekun.Typ},{opiekun.Id}";

            var result = Data.SqlUtils.GetSqlValues(sql, false);

            if (result == null)
            {
                return false;
            }

            akronim = ObjectExtensions.ParseToString(result[1]);
            nazwa = ObjectExtensions.ParseToString(result[2]);
            return !akronim.IsNullOrEmpty() || !nazwa.IsNullOrEmpty();
        }

        /// <summary>
        /// Tries only links marked as default first, then any link. In each pass the first column
        /// is the buyer id, and rows are ordered by contractor code, so several buyers resolve to
        /// the one with the lowest code. For example, a recipient linked to buyer 8 (not default)
        /// and buyer 3 (default) gets 3 from the first pass.
        /// </summary>
        public int NabywcaDlaOdbiorcy(int odbiorcaId)
        {
            string sql = @"SELECT  Odb_KntOdbID As Id, Knt_Kod FROM cdn.KntOdbiorcy 
                            JOIN cdn.Kontrahenci ON Odb_KntOdbID = Knt_KntId 
                            WHERE Odb_Domyslny = 1 AND Odb_OdbKntId = @id ORDER BY Knt_Kod";


            int kntId = Data.SqlUtils.GetSqlInt(sql, false,
                new SqlParameter("@id", SqlDbType.Int)
                {
                    Value = odbiorcaId
                });

            if (kntId > 0)
            {
                return kntId;
            }

            sql = @"SELECT  Odb_KntOdbID As Id, Knt_Kod FROM cdn.KntOdbiorcy 
                            JOIN cdn.Kontrahenci ON Odb_KntOdbID = Knt_KntId 
                            WHERE Odb_OdbKntId = @id ORDER BY Knt_Kod";


            kntId = Data.SqlUtils.GetSqlInt(sql, false,
                new SqlParameter("@id", SqlDbType.Int)
                {
                    Value = odbiorcaId
                });

            if (kntId > 0)
            {
                return kntId;
            }

            return 0;
        }

        /// <summary>
        /// Looks up the link in the opposite direction to NabywcaDlaOdbiorcy: given the buyer, it
        /// finds the recipient marked as default.
        /// </summary>
        public int OdbiorcaDomyslnyId(int kntId)
        {
            var sql = "SELECT TOP 1 Odb_OdbKntId FROM cdn.KntOdbiorcy WHERE Odb_Domyslny = 1 AND Odb_KntOdbID = @id";
            return Data.SqlUtils.GetSqlInt(sql,
                false,
                new SqlParameter("@id", SqlDbType.Int) { Value = kntId });
        }

        /// <summary>
        /// Static, and uses the context passed in rather than Data. A configured value of 0 returns
        /// empty without a query. Otherwise the stored procedure receives the server name, the
        /// company id and that value, and only its first output parameter is selected.
        /// </summary>
        public static string KntDalnerixCloudLogin(OptimaContext context)
        {
            int bazaFirmowaBiura = context.ConfigAccess.GetIntValue("BazaFirmowaBiura");
            if (bazaFirmowaBiura == 0)
            {
                return string.Empty;
            }

            var sql = $@"DECLARE @Knt_LoginDalnerixCloud NVARCHAR(256); DECLARE @Knt_Kod NVARCHAR(256);
            EXEC cdn.PobierzLoginDalnerixCloud {context.LoginData.ServerName.ToSqlNVarchar()}, {context.LoginData.CompanyId}, {bazaFirmowaBiura}, @Knt_LoginDalnerixCloud OUTPUT, @Knt_Kod OUTPUT;
            SELECT @Knt_LoginDalnerixCloud";

            return context.Data.SqlUtils.GetSqlString(sql, true);
        }

        /// <summary>
        /// A null or non-contractor type returns 0 without a query, because a lifted comparison
        /// with null counts as not equal. A null id becomes 0 in the query.
        /// </summary>
        public int KntExportMode(int? podmiotTyp, int? podmiotId)
        {
            if (podmiotTyp != (int)PodmiotType.Kontrahent)
            {
                return 0;
            }
            var sql = "SELECT TOP 1 Knt_Export FROM cdn.Kontrahenci WHERE Knt_KntId = " + podmiotId.GetValueOrDefault();
            return Data.SqlUtils.GetSqlInt(sql, false);
        }

        /// <summary>
        /// Same guard as KntExportMode, returning an empty string instead of 0 for a non-contractor
        /// or null type.
        /// </summary>
        public string KntKodKraju(int? podmiotTyp, int? podmiotId)
        {
            if (podmiotTyp != (int)PodmiotType.Kontrahent)
            {
                return string.Empty;
            }
            var sql = "SELECT TOP 1 Knt_NipKraj FROM cdn.Kontrahenci WHERE Knt_KntId = " + podmiotId.GetValueOrDefault();
            return Data.SqlUtils.GetSqlString(sql, false);
        }


        /// <summary>
        /// True only for a contractor whose Knt_Export value equals 10. The early type check
        /// returns false before KntExportMode is called.
        /// </summary>
        public bool OssKlient(int podmiotTyp, int podmiotId)
        {
            if (podmiotTyp != (int)PodmiotType.Kontrahent)
            {
                return false;
            }

            const int TeleSprzedazFlaga = 10;

            return KntExportMode(podmiotTyp, podmiotId) == TeleSprzedazFlaga;
        }

    }
}
