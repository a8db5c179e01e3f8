/*
 * Loads, merges and writes back most-recently-used lists per operator and firm, stored in the
 * CDN.Statystyki table. LoadItems has to run first: it calls Prepare, which builds an MruStorage
 * and reads the stored rows only when the logged-in operator or firm differs from the cached one,
 * then hands the ranked lists to the view. SaveItems adds the view's current lists as today's
 * counts, and Persist rewrites the rows from m_PersistDate onward and drops rows older than 180
 * days. A missing login or a failed load leaves m_Storage null, which turns SaveItems and Persist
 * into no-ops.
 */
using System;
using System.Collections.Generic;
using Optima.Common.DataAccess;

namespace Optima.Common.View.MRU
{
    /// <summary>
    /// Ranked value lists per context, produced by MruStorage and exchanged with the view.
    /// </summary>
    public class MruDictionary : Dictionary<MruContext, IList<string>>
    {
    }

    public class MruManager
    {
        private readonly IOptimaDataContext m_Context;

        private int m_OperatorID;
        private string m_FirmGuid;
        /// <summary>
        /// Day the current storage was prepared; Persist rewrites rows on or after it and keeps
        /// earlier rows as loaded.
        /// </summary>
        private DateTime m_PersistDate;
        private MruStorage m_Storage;

        public MruManager(IOptimaDataContext optimaContext)
        {
            m_FirmGuid = string.Empty;
            m_PersistDate = DateTime.MinValue;
            m_Context = optimaContext;
        }

        public void LoadItems(IMruPersistView view)
        {
            Prepare();
            if (m_Storage != null)
            {
                view.SetMruItems(m_Storage.Items);
            }
        }

        public void SaveItems(IMruPersistView view)
        {
            // Prepare is not called here, so nothing is recorded without an earlier successful
            // LoadItems.
            if (m_Storage != null)
            {
                foreach (var pair in view.GetMruItems())
                {
                    var context = pair.Key;
                    foreach (string item in pair.Value)
                    {
                        // Every value counts 1 under today's date, so a value listed twice, or
                        // saved twice in one day, adds up to 2.
                        m_Storage.AddItem(context, DateTime.Today, item, 1);
                    }
                }
            }
        }

        public void Persist()
        {
            if (m_Storage != null && m_Context?.Data != null)
            {
                // Delete must come first because the in-memory groups dated on or after
                // m_PersistDate already include the counts loaded from those rows, and inserting
                // without deleting would store them twice.
                DeleteOldStatistics();
                InsertNewStatistics();
            }
        }

        private void PrepareEmpty()
        {
            m_OperatorID = 0;
            m_FirmGuid = string.Empty;
            m_PersistDate = DateTime.MinValue;
            m_Storage = null;
        }

        private void Prepare()
        {
            var login = m_Context.LoginData;
            if (login == null || login.Login == null || login.Login.Firm == null)
            {
                PrepareEmpty();
                return;
            }
            var session = login.Login;
            // The cached storage is reused while the same operator and firm stay logged in, so
            // counts added by SaveItems survive repeated LoadItems calls.
            if (session.OperatorID != m_OperatorID || session.Firm.GUID != m_FirmGuid)
            {
                m_OperatorID = session.OperatorID;
                m_FirmGuid = session.Firm.GUID;
                m_PersistDate = DateTime.Today;
                m_Storage = new MruStorage();
                // Every enum value gets an entry, so Items holds a list (possibly empty) for each
                // context, and GetData in InsertNewStatistics finds every key.
                foreach (MruContext kind in Enum.GetValues(typeof(MruContext)))
                {
                    m_Storage.Initialize(kind);
                }

                try
                {
                    LoadData();
                }
                catch (System.Data.Common.DbException)
                {
                    // Drops the half-filled storage so partial statistics are neither shown nor
                    // written back.
                    PrepareEmpty();
                }
            }
        }

        private void LoadData()
        {
            var sql = "SELECT Stt_Data, Stt_Kontekst, Stt_Wartosc, Stt_Statystyka FROM CDN.Statystyki WHERE Stt_OpeId = @opeID AND Stt_FirmGuid = @FirmGuid";
            var parameters = new[] { new System.Data.SqlClient.SqlParameter("@opeID", System.Data.SqlDbType.Int) { Value = m_OperatorID }, new System.Data.SqlClient.SqlParameter("@FirmGuid", System.Data.SqlDbType.NVarChar) { Value = m_FirmGuid } };
            var dt = m_Context.Data.SqlUtils.GetSqlDataTable(sql, true, parameters);
            foreach (System.Data.DataRow row in dt.Rows)
            {
                // Each row is merged through AddItem, so rows that share a context, date and value
                // sum their counts.
                m_Storage.AddItem((MruContext)row["Stt_Kontekst"], (DateTime)row["Stt_Data"], (string)row["Stt_Wartosc"], (int)row["Stt_Statystyka"]);
            }
        }

        private void DeleteOldStatistics()
        {
            // Removes rows dated before today minus 180 days and all rows from m_PersistDate on;
            // the second range is re-inserted from memory. Example: prepared and persisted on day
            // D, this removes dates before D-180 and dates from D onward.
            var sql = "DELETE FROM CDN.Statystyki WHERE Stt_OpeId = @opeID AND Stt_FirmGuid = @FirmGuid AND (Stt_Data < @DataOd OR Stt_Data >= @DataDo)";
            var parameters = new[] { new System.Data.SqlClient.SqlParameter("@opeID", System.Data.SqlDbType.Int) { Value = m_OperatorID }, new System.Data.SqlClient.SqlParameter("@FirmGuid", System.Data.SqlDbType.NVarChar) { Value = m_FirmGuid }, new System.Data.SqlClient.SqlParameter("@DataOd", System.Data.SqlDbType.DateTime) { Value = DateTime.Today.AddDays(-180) }, new System.Data.SqlClient.SqlParameter("@DataDo", System.Data.SqlDbType.DateTime) { Value = m_PersistDate } };
            m_Context.Data.SqlUtils.ExecuteSqlQuery(sql, true, parameters);
        }

        private void InsertNewStatistics()
        {
            var sql = "INSERT INTO CDN.Statystyki (Stt_OpeId, Stt_FirmGuid, Stt_Kontekst, Stt_Data, Stt_Wartosc, Stt_Statystyka) VALUES (@opeID, @FirmGuid, @Kontekst, @Data, @Wartosc, @Statystyka)";
            foreach (MruContext kind in Enum.GetValues(typeof(MruContext)))
            {
                // Only date groups on or after m_PersistDate are written, matching the range just
                // deleted, and each value in a group becomes one row.
                foreach (MruStorageByDateGroup group in this.m_Storage.GetData(kind, this.m_PersistDate))
                {
                    foreach (var pair in group)
                    {
                        var date = group.Date;
                        var wartosc = pair.Key;
                        var statystyka = pair.Value;
                        var parameters = new[] { new System.Data.SqlClient.SqlParameter("@opeID", System.Data.SqlDbType.Int) { Value = m_OperatorID }, new System.Data.SqlClient.SqlParameter("@FirmGuid", System.Data.SqlDbType.NVarChar) { Value = m_FirmGuid }, new System.Data.SqlClient.SqlParameter("@Kontekst", System.Data.SqlDbType.Int) { Value = (int)kind }, new System.Data.SqlClient.SqlParameter("@Data", System.Data.SqlDbType.DateTime) { Value = date }, new System.Data.SqlClient.SqlParameter("@Wartosc", System.Data.SqlDbType.NVarChar) { Value = (object)wartosc ?? DBNull.Value }, new System.Data.SqlClient.SqlParameter("@Statystyka", System.Data.SqlDbType.Int) { Value = statystyka } };
                        m_Context.Data.SqlUtils.ExecuteSqlQuery(sql, true, parameters);
                    }
                }
            }
        }
    }
}
